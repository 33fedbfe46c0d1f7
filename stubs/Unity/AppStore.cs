// Stand-in for the app store's in-app purchase: it answers unpaid, unless a test has said otherwise.
public static class AppStore
{
    static bool paid;

    /// <summary>For tests only: the store's answer to the purchases that follow.</summary>
    public static void AnswerPaidForTest(bool answer)
    {
        paid = answer;
    }

    public static bool Purchase(string productId)
    {
        return paid;
    }
}

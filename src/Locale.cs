/// <summary>
/// The game's strings are English and are their own keys.
/// </summary>
public static class Locale
{
    public static string Text(string key)
    {
        return key;
    }
}

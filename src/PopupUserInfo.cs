public class PopupUserInfo : SingletonMono<PopupUserInfo>
{
    public UILabel userName;
    public UILabel power;

    /// <summary>
    /// Asks the server for the player and opens with what it answers; depth is the panel's.
    /// </summary>
    public void Show(string userID, int depth)
    {
        SingletonMono<WWWManager>.Instance.GetUserInfo(userID, this);
    }

    public void SetData(UserData user)
    {
        if (user == null)
        {
            userName.text = Locale.Text("No user information.");
            power.text = string.Empty;
        }
        else
        {
            userName.text = user.userName;
            power.text = string.Format("{0} 3vs3 {1}, 5vs5 {2}, 8vs8 {3}", Locale.Text("Power"), user.PvP3Power, user.PvP5Power, user.PvP8Power);
        }

        SingletonMono<UIManager>.Instance.PopupAnimation(transform.Find("Popup").gameObject, PopupAnimationType.Open);
    }
}

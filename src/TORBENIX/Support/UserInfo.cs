namespace TORBENIX.Support
{
    public static class UserInfo
    {
        /// <summary>The registered user's name (from the licence: none).</summary>
        public static string Username => new DVR.Lizenz.GlobalLizenzMgm().ReadUserName();
    }
}

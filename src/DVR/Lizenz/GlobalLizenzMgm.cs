namespace DVR.Lizenz
{
    /// <summary>
    /// The licence store of the device product. This program holds no licence: there is no user id,
    /// no user name and no device licence.
    /// </summary>
    public class GlobalLizenzMgm
    {
        public object ReadUserID()
        {
            return 0;
        }

        public string ReadUserName()
        {
            return "";
        }

        public static class GlobalVxLizenz
        {
            public static string GetGeraetFindInfo()
            {
                return "not licensed";
            }
        }
    }
}

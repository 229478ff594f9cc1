namespace DVR.Classes
{
    /// <summary>Credentials of the project database share: none are configured.</summary>
    public class DatabaseIni
    {
        public string Username()
        {
            return "";
        }

        public string Password()
        {
            return "";
        }
    }
}

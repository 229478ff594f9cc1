namespace HS.Gui.Wizzard
{
    /// <summary>An error a wizard page shows: its message and details.</summary>
    public class Error
    {
        public string Message { get; set; }

        public string Details { get; set; }
    }
}

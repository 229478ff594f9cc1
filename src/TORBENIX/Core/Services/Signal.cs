namespace TORBENIX.Core.Services
{
    /// <summary>An error reported to a page.</summary>
    public class Signal
    {
        public Signal(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}

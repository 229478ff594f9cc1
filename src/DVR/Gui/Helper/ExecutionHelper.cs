using System.Threading;

namespace DVR.Gui.Helper
{
    /// <summary>The execution (authoring or burning) that runs in the background.</summary>
    public static class ExecutionHelper
    {
        public static ThreadState Thread { get; set; }

        public static bool Cancelled { get; private set; }

        public static void Cancel()
        {
            Cancelled = true;
        }
    }
}

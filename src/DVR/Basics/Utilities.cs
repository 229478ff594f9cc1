/*
 * Small helpers shared by the managers.
 */
using System.Threading;

namespace DVR.Basics
{
    public static class Utilities
    {
        /// <summary>An unstarted background thread in the given apartment.</summary>
        public static Thread GetThread(ParameterizedThreadStart start, ApartmentState state)
        {
            Thread thread = new Thread(start) { IsBackground = true };
            thread.SetApartmentState(state);
            return thread;
        }
    }
}

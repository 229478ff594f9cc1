/*
 * The program's start: runs the main window.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Services;

namespace TORBENIX
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // the device catalogue, beside the start: from the cache, or downloaded on the first run
            ThreadPool.QueueUserWorkItem(delegate
            {
                try { DeviceInfoService.CheckAndUpdateDeviceData(); }
                catch (Exception ex) { Log.Write(ex); }
            });
            Application.Run(new MainWindow());
        }
    }
}

using System;
using System.Windows.Forms;
using TORBENIX.Authoring;
using DVR.Function;

namespace Authoringware
{
    public class AuthoringProgressControl : Control
    {
        /// <summary>
        /// The window is made at once, on the creating thread, whose messages must flow while the
        /// native libraries post to it (AuthoringManager waits so).
        /// </summary>
        public AuthoringProgressControl()
        {
            Instance = this;
            CreateHandle();
        }

        public nint GetHandle
        {
            get { return Handle;}
        }

        public static AuthoringProgressControl Instance;

        // WM_UPDATE_PROGRESS from the native libraries (stubs/AuthoringNative/authoring.h): wParam the
        // percent done of the call, lParam its state (0 working, 1 done, 2 failed, 11 cancelled).
        protected override void WndProc(ref Message m)
        {
            FunctionBase function = AuthoringManager.CurrentFunction;
            if (m.Msg == WM_UPDATE_PROGRESS && function != null)
                function.Progress = (int)m.WParam;
            else
                base.WndProc(ref m);
        }

        internal const Int32 WM_UPDATE_PROGRESS = 0x12D;
    }
}

using System;
using System.Windows.Forms;
using TORBENIX.Authoring;

namespace Authoringware
{
    public class AithoringProgressControl : Control
    {
        public nint GetHandle
        {
            get { return 0;}
        }

        public static AithoringProgressControl Instance;

        protected override void WndProc(ref Message m)
        {
           
        }

        const Int32 WM_UPDATE_PROGRESS = 0x12D;
    }
}

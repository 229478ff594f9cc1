/*
 * One-page variant of the support wizard that opens at the main menu's position with its own icon
 * and shows only SupportRequestStartPageMsg. Its static constructor builds its own SupportInfo and
 * SupportHelper, separate from those of SupportForm, in the same way: the customer number from the
 * hashed user ID, the time's hash as RequestId, and a timestamp text. Asking for help opens the
 * local info page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBTARIX.Gui;
using OBTARIX.Gui.Wizzard;
using HS.Gui.Wizzard;
using DVR.Classes;
using VxAPI;
using TORBENIX.Projects;
using System.Diagnostics;
using DVR.Lizenz;

namespace TORBENIX.Support.SupportRequest2
{
    public class SupportFormMsg : WizzardBaseForm2
    {



        #region Default constructor
        /// <summary>
        /// Runs once per process, so the request data built here stays fixed unless a caller
        /// replaces SupportInfo.
        /// </summary>
        static SupportFormMsg()
        {
            SupportInfo = new SupportInfo
                          {
                              CustomerNumber = new GlobalLizenzMgm().ReadUserID().GetHashCode(),
                              CustomerName = new GlobalLizenzMgm().ReadUserName(),
                              CustomerAddress = "unknown",
                              CustomerCity = "unknown",
                              CustomerEmail = "unknown",
                              RequestId = DateTime.Now.GetHashCode(),
                              TimeStamp = DateTime.Now.ToString("yyMMdd_THHmmss"),
                              InfoDevice = new SupportInfoDevice()
                          };

            SupportHelper = new SupportHelper();
        }

        public SupportFormMsg() {
            // The location and start position are copied from the main menu, so the form appears
            // where the menu is.
            this.Location = new Point(Base.Config.MainMenu.Left, Base.Config.MainMenu.Top);
            this.Icon = Icon.FromHandle(CResources.hUserScreenMerkmal);
            this.StartPosition = Base.Config.MainMenu.StartPosition;
        }

        #endregion Default constructor

        #region SetWizzardPages
        public override void SetupPages() {


            this.BringToFront();

            // Unlike SupportForm, no pending-request check is made here, so the same single page
            // opens every time.
            Handler(new SupportRequestStartPageMsg());
        }
        #endregion

        #region Properties
        public static SupportInfo SupportInfo {
            get;
            set;
        }

        internal static SupportHelper SupportHelper {
            get;
            set;
        }


       #endregion

        #region OnSelectedPageChange
        public override void OnSelectedPageChangeing(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
            base.OnSelectedPageChangeing(lastPage, newPage);
        }


        public override void OnSelectedPageChanged(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
            base.OnSelectedPageChanged(lastPage, newPage);
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            System.Diagnostics.Process.Start(Base.Config.LocalInfoPage);
        }
        #endregion



    }
}

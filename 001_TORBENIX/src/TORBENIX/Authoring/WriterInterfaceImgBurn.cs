using System;
using System.Collections.Generic;
using System.Diagnostics;
using TORBENIX.Projects;
using TORBENIX.Support;

namespace TORBENIX.Authoring
{
    public class WriterInterfaceImgBurn : WriterInterfaceGeneric
    {
        #region Settings
        public string ImgBurnExe { get { return null; } }

        private string lastFolder;
        List<string> imagesToDelete;

        private string devices;

        static List<int> IgnorableErrors;
        #endregion Settings

        #region  Contructor

        public WriterInterfaceImgBurn()
        {
        }
        #endregion  Contructor

        #region Public Methods

        public override bool Setup()
        {
            return false;
        }

        public override List<string> Devices
        {
            get
            {
                return null;
            }
        }

        //get the selected device.
        public override string SelectedDevice
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override MediaInfo GetMediaInfo()
        {
            return null; 
        }

        public override void Abort()
        {
        }

        public override bool EraseDisk()
        {
            return false; 
        }

        public override bool EraseDisk(IntPtr progressHandle)
        {
            return false; 
        }

        public override bool EraseDiskFull(IntPtr progressHandle)
        {
            return false; 
        }

        public override bool Write(string folder, IntPtr progressHandle)
        {
            return false; 
        }

        public override bool WriteImage(string isoName, IntPtr progressHandle)
        {
            return false; 
        }

        public override bool WriteDVD(string folder, IntPtr progressHandle)
        {
            return false; 
        }

        public override bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle)
        {
            return false; 
        }

        public bool CreateBdImage(string folder, string imagePath, IntPtr progressHandle)
        {
            return false; 
        }

        #endregion Public Methods

        #region Process Events
        private void process_Exited(IntPtr progressHandle)
        {         
        }

        private void MonitorProgress(IntPtr progressHandle)
        {
        }
        
        #endregion Process Events
        public static List<int> WriterErrorList()
        {
            return null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TORBENIX.Projects;
using DVR.Function;
using Authoringware;

namespace TORBENIX.Authoring
{
    public static class AuthoringManager
    {
        public static bool AuthoringDeadLock = false; 
        private static EventHandler Open;
        public delegate void ProgressHandler(Object sender, int progress);
        public static event ProgressHandler Progress
        {
            add
            {
            }
            remove
            {
            }
        }
        private static ProgressHandler HandleProgress;
        private static EventHandler Full;
        private static bool burning;

        public static event EventHandler OpenProgress
        {
            add
            {
            }
            remove
            {
            }
        }

        public static event EventHandler OutOfDiskspace
        {
            add
            {
            }
            remove
            {

            }
        }

        //raise event for montoring progress while creating discmenu vob.
        public static void RaiseOpenProgress( FunctionBase function)
        {
        }

        //raised once we start to run out of disk space
        public static void RaiseOutOfDiskspace(VideoTrackList tracks)
        {
        }
        #region Properties

        // we need to see if should start the authoring of disk - see authorbutton.cs
        private static bool Init()
        {
            return false;
        }

        private static bool CancelAction(AuthoringBase author, Steps step)
        {
            return false; 
        }

        private static bool DeleteItem(AuthoringBase author, Steps step)
        {
            return false; 
        }

        private static bool CheckDiskSpace(VideoTrackList tracks)
        {
            return false;
        }

        private static List<int> ignorableList;

        public static void AuthorBD(Project project, Steps steps)
        {

        }
        private static bool cancelled = false;

        public static bool Cancelled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        
        private static Timer mTimer;

        private static int doneProgress;

        private static bool progressDone = false;

        public static FunctionBase CurrentFunction
        {
            get
            {
                return null;
            }
            set
            {

            }
        }
        // main program for authoring and burning process
        public static void AuthorDVD(Project project, Steps steps, int compressSize)
        {
            
        }
        // we need to make sure we don't try to write things to the dvd if we are still 
        // burning.  This method is called whenever we try to write something or execute a burn.
        private static void WaitForCompletion(Object sender, Int32 step)
        {

        }
        // pulse timer ticked, send value to listening subscribers
        private static void OnPulse(Object sender, EventArgs e)
        {
        }
        // generate thumbnails and save in project folder
        private static void GenerateThumbs(Object sender, Int32 progress, Int32 count)
        {

        }
        // send progress to listening subscribers
        private static void PulseControl(Object sender, EventArgs e)
        {
        
        }
        #endregion properties
    }
}

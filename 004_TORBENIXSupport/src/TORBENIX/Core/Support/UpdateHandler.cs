using System.Data;

namespace TORBENIX.Core.Support
{
    /// <summary>
    /// The check for updates of the program. Loading the update information from the update service
    /// is P11's (UpdateHelper, UpdateForm): until then no update information is loaded.
    /// </summary>
    public class UpdateHandler
    {
        public enum UpdateAction
        {
            FreeUpdateCheck,
            TrialUpdateCheck
        }

        public UpdateAction action;

        /// <summary>The update information loaded (null while none is).</summary>
        public DataTable UpdateTable { get; set; }

        public bool LoadUpdateInfo()
        {
            return UpdateTable != null;
        }

        public void CheckFreeUpdateInfo(DataTable messages, TableBuilder updates)
        {
        }

        public void CheckTrialUpdateInfo(DataTable messages, TableBuilder updates)
        {
        }

        /// <summary>Worker step: gets the download id of the free update.</summary>
        public void GetFreeDownloadID()
        {
        }

        /// <summary>Worker step: starts the search for free updates.</summary>
        public void StartFreeUpdateSearchAsync()
        {
        }
    }
}

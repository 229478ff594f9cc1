using System;
using System.Data;
using System.IO;
using DVR.Basics;
using TORBENIX.Services.SupportV04;

namespace TORBENIX.Core.Support
{
    /// <summary>
    /// The check for updates of the program: the support service's GetUpdateInfo answers the updates
    /// of the product in the user's language; the first check of a session loads them.
    /// </summary>
    public class UpdateHandler
    {
        public enum UpdateAction
        {
            FreeUpdateCheck,
            TrialUpdateCheck
        }

        public UpdateAction action;

        /// <summary>The updates found (the "UpdateInfo" rows); null while no check has answered.</summary>
        public DataTable UpdateTable { get; set; }

        /// <summary>Whether the update information is loaded.</summary>
        public bool LoadUpdateInfo()
        {
            return UpdateTable != null;
        }

        /// <summary>
        /// Asks the service for the updates: its text messages go into messages, its updates into a
        /// table of the builder's columns, which becomes UpdateTable. Columns the tables lack are dropped.
        /// </summary>
        public void CheckFreeUpdateInfo(DataTable messages, TableBuilder updates)
        {
            DataSet set = new DataSet("SetDownload");
            set.Tables.Add(messages.Clone());
            set.Tables.Add(updates.Build());
            using (SupportV05Service service = new SupportV05Service())
                set.ReadXml(new StringReader(service.GetUpdateInfo(TORBENIX.Services.Properties.Settings.Default.Guid, (int)Product.PRODUCT_ID.CurrentProduct,
                    Enum.TryParse(DVR.i18N.Language.CurrentCulture.Iso3Lang, out LanguageCode language) ? language : LanguageCode.eng, 0).Xml), XmlReadMode.IgnoreSchema);
            messages.Merge(set.Tables[0]);
            UpdateTable = set.Tables[1];
        }

        /// <summary>A trial version asks the same service: it answers by product and language, not by licence.</summary>
        public void CheckTrialUpdateInfo(DataTable messages, TableBuilder updates)
        {
            CheckFreeUpdateInfo(messages, updates);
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

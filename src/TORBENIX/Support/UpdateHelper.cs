/*
 * Supplies update details such as file name, size, info and links, taking them from the update
 * handler in Application.Core.UpdateCheck. The UpdateTable property caches the result in a static
 * field and calls GetUpdateInfo only while that field is null. The shortcut properties read single
 * columns of the first row through that property. GetUpdateInfo first tries to load stored update
 * info. Only when that load fails does it prepare two table layouts and loop over free or trial
 * checks until a load succeeds or searching is cancelled. In both cases the handler's own
 * UpdateTable is what gets cached.
 */
using System;
using System.Data;
using TORBENIX.Core;
using TORBENIX.Core.Support;

namespace TORBENIX.Support
{
    /// <summary>
    /// Lazily builds and caches the update table. The shortcut properties read only the first row.
    /// </summary>
    public static class UpdateHelper
    {
        /// <summary>
        /// Backing store for UpdateTable; null means nothing is loaded yet, and a null load result
        /// is not kept.
        /// </summary>
        private static DataTable _updateTable;

        public static DataTable GetUpdateInfo()
        {
            // Receives the two tables built in the fallback path below.
            DataSet set = new DataSet("SetDownload");
            TableBuilder builder;
            DataTable table;
            UpdateHandler updateCheck = Application.Core.UpdateCheck;

            // The tables are built only if loading the update info fails.
            if (!updateCheck.LoadUpdateInfo())
            {
                builder = new TableBuilder("TextMessages");
                builder.AddColumn("ID", typeof(int));
                builder.AddColumn("Type", typeof(string));
                builder.AddColumn("UpdateMessage", typeof(string));
                builder.AddColumn("UpdateLink", typeof(string));
                builder.AddColumn("Info", typeof(string));
                builder.AddColumn("Language", typeof(string));
                // table keeps the text messages layout, while builder is reused for the update
                // info layout so both can be passed to the checks.
                table = builder.Build();

                builder = new TableBuilder("UpdateInfo");
                builder.AddColumn("ID", typeof(int));
                builder.AddColumn("Type", typeof(string));
                builder.AddColumn("Filename", typeof(string));
                builder.AddColumn("Size", typeof(string));
                builder.AddColumn("Language", typeof(string));
                builder.AddColumn("Info", typeof(string));
                builder.AddColumn("DownloadLink", typeof(string));
                builder.AddColumn("CounterLink", typeof(string));
                if (!table.Columns.Contains("ID"))
                    table.Columns.Add("ID", typeof(int));

                // This loop runs until a check has loaded the update info or Application.SearchingCancelled
                // becomes true.
                while (Application.SearchingCancelled == false)
                {
                    // Both checks are tested on every pass; when action matches neither, the pass
                    // only retries LoadUpdateInfo.
                    if (updateCheck.action == UpdateHandler.UpdateAction.FreeUpdateCheck)
                        updateCheck.CheckFreeUpdateInfo(table, builder);

                    if (updateCheck.action == UpdateHandler.UpdateAction.TrialUpdateCheck)
                        updateCheck.CheckTrialUpdateInfo(table, builder);

                    // A successful load ends the loop; apart from an exception, cancellation is
                    // the only other exit.
                    if (updateCheck.LoadUpdateInfo())
                        break;
                }

                set.Tables.Add(table);
                // A second Build on the update info builder gives the set its second table.
                set.Tables.Add(builder.Build());
            }

            // The return value is always updateCheck.UpdateTable. The local DataSet is never
            // returned.
            return updateCheck.UpdateTable;
        }

        #region ' shortcuts '
        public static string Version
        {
            get
            {
                // Each shortcut returns an empty string when there is no table or no row.
                if (UpdateTable == null)
                    return "";

                if (UpdateTable.Rows.Count == 0)
                    return "";

                // Version comes from the Filename column, and a DBNull there becomes an empty
                // string through ToString.
                return UpdateTable.Rows[0]["Filename"].ToString();
            }
        }

        /// <summary>
        /// Size, Info, DownloadLink and CounterLink follow the same pattern, each reading its own
        /// column from row 0.
        /// </summary>
        public static string Size
        {
            get
            {
                if (UpdateTable == null)
                    return "";

                if (UpdateTable.Rows.Count == 0)
                    return "";

                return UpdateTable.Rows[0]["Size"].ToString();
            }
        }

        public static string Info
        {
            get
            {
                if (UpdateTable == null)
                    return "";

                if (UpdateTable.Rows.Count == 0)
                    return "";

                return UpdateTable.Rows[0]["Info"].ToString();
            }
        }

        public static string DownloadLink
        {
            get
            {
                if (UpdateTable == null)
                    return "";

                if (UpdateTable.Rows.Count == 0)
                    return "";

                return UpdateTable.Rows[0]["DownloadLink"].ToString();
            }
        }

        public static string CounterLink
        {
            get
            {
                if (UpdateTable == null)
                    return "";

                if (UpdateTable.Rows.Count == 0)
                    return "";

                return UpdateTable.Rows[0]["CounterLink"].ToString();
            }
        }

        /// <summary>
        /// While GetUpdateInfo returns null nothing is cached, so every shortcut call runs a new
        /// load before returning an empty string.
        /// </summary>
        public static DataTable UpdateTable
        {
            get
            {
                // The first read triggers GetUpdateInfo, which may block. Assigning null makes the
                // next read reload it.
                if (_updateTable == null)
                    _updateTable = GetUpdateInfo();

                return _updateTable;
            }
            set
            {
                // Assigning a table lets the shortcuts read it without any load.
                _updateTable = value;
            }
        }
        #endregion
    }
}

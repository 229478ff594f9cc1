// Stand-in for the native optical-disc writing SDK (the av* C API) that src/Writer calls through the
// namespace WriterNative. It simulates one drive, "the stand-in drive", whose whole state lives in a folder
// that other programs (the ImgBurn.exe stand-in) read and change as well.
//
// Drive folder: $TORBENIX_DRIVE, else <LocalApplicationData>/TORBENIX/Drive (~/.local/share/TORBENIX/Drive).
//   state.txt  UTF-8 text, one Key=Value a line; a missing key has the default shown, other keys are kept.
//              The file is replaced whole (written to state.<pid>.tmp, then renamed over it).
//     Name=TORBENIX Stand-in Writer   the drive's name
//     Tray=Closed                     Closed or Open
//     Medium=DvdPlusRW                the medium in the drive: an avMediaType name (CdR, CdRW, DvdR, DvdRW,
//                                     DvdPlusR, DvdPlusRW, DvdPlusRDL, BdRSR, BdRam, ...) or None; its name,
//                                     capacity, speeds and rewritability follow from the type
//     Sessions=0                      sessions written on the medium
//     Finalized=0                     1 once the disc is closed (a written disc with 0 is appendable)
//     Bookmark=                       the disc's bookmark text (empty: none)
//     BookType=avDBT_Default          book type that DVD+R/+RW media get (an avDiscBookType name)
//     WriteSpeed=0                    write speed (x) of the next write; 0: the medium's highest
//     Operation=avSTO_NotSpecified    running operation: avSTO_ScanningFile (building the image of a disc write),
//                                     avSTO_Writing (writing the disc, or an image file), avSTO_Finalising,
//                                     avSTO_Verifying, avSTO_Erasing; avSTO_NotSpecified: idle
//     Progress=0                      progress of that operation in percent, 0 to 100
//     Setting.<name>=<value>          the global settings: the fields of avGlobalSettings, and
//                                     OnTheFlyVerifyingResultsGood, UseFsDefectMngmt, UseSoftDefectMngmt
//   disc.iso   the data written on the medium; while it is absent the medium is blank.
//
// Writing copies an image to disc.iso at the set speed (1x: CD 0.15, DVD 1.32, BD 4.29, HD DVD 4.36 MB/s),
// then closes the disc (Sessions=1, Finalized=1) and, with Setting.VerifyAfterWriting=1, compares it.
// VIDEO_TS and BDMV folders become images through Debian's genisoimage. Erasing deletes disc.iso.
// Another program writing a disc does likewise: with Tray=Closed, a Medium and no disc.iso, it writes disc.iso,
// sets Sessions=1 and Finalized=1, and reports Operation/Progress while it works.
// avAbort stops the image build or disc write running (a disc write left unfinished stays, Finalized=0).
// avInitLibraryC initialises the library for this process and drive folder; until then calls give avNoInit.
// Every call checks this state and answers with the avErr that says what is wrong; avGetErrMsgW gives the
// error's text with the reason of its last occurrence.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace WriterNative
{
    /// <summary>The stand-in drive: the state file and disc image of the drive folder.</summary>
    internal class Drive
    {
        public static readonly object Sync = new object();
        static readonly HashSet<string> initialised = new HashSet<string>();
        static readonly Dictionary<avErr, string> reasons = new Dictionary<avErr, string>();
        static Process building;
        /// <summary>Set by avAbort; the write or build running stops.</summary>
        public static volatile bool Aborted;
        static readonly double[] rate1x = { 0.15, 1.32, 4.29, 4.36 };   // MB/s: CD, DVD, BD, HD DVD
        static readonly int[] maxSpeed = { 48, 16, 12, 2 };
        static readonly int[] capacity = { 700, 4482, 23866, 14305 };
        static readonly avMediaType[] rewritable = { avMediaType.CdRW, avMediaType.DvdRW, avMediaType.DvdRam,
            avMediaType.DvdPlusRW, avMediaType.BdRam, avMediaType.HdDvdRam };
        static readonly avMediaType[] doubleLayer = { avMediaType.DvdPlusRDL, avMediaType.DvdRDLSR, avMediaType.DvdRDLJR };
        static readonly avMediaType[] plusTypes = { avMediaType.DvdPlusR, avMediaType.DvdPlusRW, avMediaType.DvdPlusRDL };

        readonly Dictionary<string, string> values = new Dictionary<string, string>
        {
            ["Name"] = "TORBENIX Stand-in Writer", ["Tray"] = "Closed", ["Medium"] = "DvdPlusRW", ["Sessions"] = "0",
            ["Finalized"] = "0", ["Bookmark"] = "", ["BookType"] = "avDBT_Default", ["WriteSpeed"] = "0",
            ["Operation"] = "avSTO_NotSpecified", ["Progress"] = "0",
        };
        public readonly string Folder;

        Drive(string folder)
        {
            Folder = Path.GetFullPath(folder);
            if (File.Exists(StateFile))
                foreach (var line in File.ReadAllLines(StateFile, Encoding.UTF8))
                {
                    var i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
        }

        /// <summary>Reads the drive folder named by TORBENIX_DRIVE (made with the defaults on first use).</summary>
        public static Drive Open()
        {
            var folder = Environment.GetEnvironmentVariable("TORBENIX_DRIVE");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TORBENIX", "Drive");
            lock (Sync)
            {
                var drive = new Drive(folder);
                if (!File.Exists(drive.StateFile)) drive.Save();
                return drive;
            }
        }

        public string StateFile => Path.Combine(Folder, "state.txt");
        public string DiscFile => Path.Combine(Folder, "disc.iso");
        public string this[string key] { get => values.TryGetValue(key, out var v) ? v : ""; set => values[key] = value; }
        public int Int(string key) => int.TryParse(this[key], out var v) ? v : 0;
        public bool Initialised { get { lock (Sync) return initialised.Contains(Folder); } }
        public string Name => this["Name"];
        public avMediaType? Medium => Enum.TryParse(this["Medium"], out avMediaType t) && Enum.IsDefined(typeof(avMediaType), t) ? t : (avMediaType?)null;
        public bool Blank => !File.Exists(DiscFile);
        public int UsedMB => Blank ? 0 : MB(new FileInfo(DiscFile).Length);
        public string Holding => string.Format("{0} holds {1} session(s), {2} MB", TypeName(Medium.Value), Int("Sessions"), UsedMB);

        public void Save()
        {
            lock (Sync)
            {
                Directory.CreateDirectory(Folder);
                var tmp = Path.Combine(Folder, "state." + Process.GetCurrentProcess().Id + ".tmp");
                File.WriteAllLines(tmp, values.Select(kv => kv.Key + "=" + kv.Value), new UTF8Encoding(false));
                if (File.Exists(StateFile)) File.Replace(tmp, StateFile, null); else File.Move(tmp, StateFile);
            }
        }

        public void Initialise() { lock (Sync) initialised.Add(Folder); }

        /// <summary>Stores the operation and its progress in the drive folder.</summary>
        public static void Report(avOperation op, double percent)
        {
            lock (Sync)
            {
                var drive = Open();
                drive["Operation"] = op.ToString();
                drive["Progress"] = percent.ToString("0.##", CultureInfo.InvariantCulture);
                drive.Save();
            }
        }

        /// <summary>Ends the running operation; its progress stays.</summary>
        public static void Idle()
        {
            lock (Sync) { var drive = Open(); drive["Operation"] = avOperation.avSTO_NotSpecified.ToString(); drive.Save(); }
        }

        public avGlobalSettings Settings
        {
            get
            {
                object s = new avGlobalSettings();
                foreach (var f in typeof(avGlobalSettings).GetFields())
                {
                    var v = this["Setting." + f.Name];
                    if (v != "") f.SetValue(s, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v) : Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
                }
                return (avGlobalSettings)s;
            }
            set
            {
                foreach (var f in typeof(avGlobalSettings).GetFields())
                    this["Setting." + f.Name] = Convert.ToString(f.GetValue(value), CultureInfo.InvariantCulture);
            }
        }

        public static avErr Fail(avErr e, string reason)
        {
            lock (Sync) reasons[e] = reason;
            return e;
        }

        public static void Abort()
        {
            lock (Sync)
            {
                Aborted = true;
                try { building?.Kill(); }
                catch (SystemException) { } // it ended meanwhile
            }
        }

        public static string Reason(avErr e) { lock (Sync) return reasons.TryGetValue(e, out var r) ? r : null; }

        // ---- checks ----

        /// <summary>Opens the drive folder; avNoInit until avInitLibraryC ran for it in this process.</summary>
        public static avErr Ready(out Drive drive)
        {
            drive = Open();
            return drive.Initialised ? avErr.avNoErr : Fail(avErr.avNoInit, "call avInitLibraryC first");
        }

        public avErr Device(int deviceNo) => deviceNo == 0 ? avErr.avNoErr
            : Fail(avErr.avUnknownDevice, "drive number " + deviceNo + "; the only drive is number 0, " + Name);

        /// <summary>avNoErr when the tray is closed on a medium.</summary>
        public avErr MediumReady()
        {
            if (this["Tray"] != "Closed") return Fail(avErr.avTrayOpen, Name + " (Tray=" + this["Tray"] + ")");
            return Medium == null ? Fail(avErr.avNoMedium, "no medium in " + Name + " (Medium=" + this["Medium"] + ")") : avErr.avNoErr;
        }

        public avErr MediumIs(avMediaType type) => type == Medium ? avErr.avNoErr
            : Fail(avErr.avInvalidParameter, "media type " + type + " given, " + Name + " holds " + Medium);

        // ---- media types ----

        static int Family(avMediaType t) => (int)t < 4 ? 0 : (int)t < 30 ? 1 : (int)t < 40 ? 2 : 3;
        public static bool IsRewritable(avMediaType t) => rewritable.Contains(t);
        public static int CapacityMB(avMediaType t) => t == avMediaType.Unknown ? 0 : doubleLayer.Contains(t) ? 8152 : capacity[Family(t)];
        public static int MaxReadSpeed(avMediaType t) => maxSpeed[Family(t)];
        public static int MaxWriteSpeed(avMediaType t) => IsRewritable(t) ? Math.Max(1, maxSpeed[Family(t)] / 2) : maxSpeed[Family(t)];
        public static double Rate1x(avMediaType t) => rate1x[Family(t)];
        public static bool HasBookType(avMediaType t) => plusTypes.Contains(t);
        public static int MB(long bytes) => (int)((bytes + (1 << 20) - 1) >> 20);

        public static string TypeName(avMediaType t) => names[t];

        static readonly Dictionary<avMediaType, string> names = new Dictionary<avMediaType, string>
        {
            [avMediaType.Unknown] = "Unknown", [avMediaType.CdRom] = "CD-ROM", [avMediaType.CdR] = "CD-R", [avMediaType.CdRW] = "CD-RW",
            [avMediaType.DvdRom] = "DVD-ROM", [avMediaType.DvdR] = "DVD-R", [avMediaType.DvdRW] = "DVD-RW", [avMediaType.DvdRam] = "DVD-RAM",
            [avMediaType.DvdPlusR] = "DVD+R", [avMediaType.DvdPlusRW] = "DVD+RW", [avMediaType.DvdROW] = "DVD-R (overwrite)",
            [avMediaType.DvdPlusRDL] = "DVD+R DL", [avMediaType.DvdRDLSR] = "DVD-R DL", [avMediaType.DvdRDLJR] = "DVD-R DL (layer jump)",
            [avMediaType.BdRom] = "BD-ROM", [avMediaType.BdRSR] = "BD-R", [avMediaType.BdRam] = "BD-RE",
            [avMediaType.HdDvdRom] = "HD DVD-ROM", [avMediaType.HdDvdR] = "HD DVD-R", [avMediaType.HdDvdRam] = "HD DVD-RAM",
        };

        /// <summary>The volume label of an ISO 9660 image, or null.</summary>
        public static string VolumeLabel(string iso)
        {
            var pvd = new byte[72];
            using (var f = File.OpenRead(iso))
            {
                f.Position = 32768;
                if (f.Read(pvd, 0, 72) < 72 || Encoding.ASCII.GetString(pvd, 1, 5) != "CD001") return null;
            }
            var label = Encoding.ASCII.GetString(pvd, 40, 32).Trim();
            return label == "" ? null : label;
        }

        // ---- work ----

        /// <summary>Finds the VIDEO_TS or BDMV folder: the folder given or the one in it.</summary>
        public static avErr SourceFolder(bool bd, string source, out string folder)
        {
            var want = bd ? "BDMV" : "VIDEO_TS";
            folder = source == null ? null : Path.GetFileName(source.TrimEnd('/', '\\')).Equals(want, StringComparison.OrdinalIgnoreCase) ? source : Path.Combine(source, want);
            return folder != null && Directory.Exists(folder) ? avErr.avNoErr
                : Fail(avErr.avFolderNotFound, "no " + want + " folder " + (source == null ? "given" : "in " + source));
        }

        /// <summary>Builds an ISO image of a VIDEO_TS or BDMV folder with genisoimage, reporting its progress.</summary>
        public static avErr BuildImage(bool bd, string folder, string label, string iso, avOperation op)
        {
            var args = new List<string> { "-input-charset", "utf-8", "-o", iso };
            if (label != null) args.InsertRange(0, new[] { "-V", label });
            if (bd) args.AddRange(new[] { "-udf", "-iso-level", "3", "-allow-limited-size", "-graft-points", "BDMV/=" + folder.Replace("=", "\\=") });
            else args.AddRange(new[] { "-dvd-video", Path.GetDirectoryName(Path.GetFullPath(folder)) });
            var start = new ProcessStartInfo("genisoimage", string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, CreateNoWindow = true };
            var said = new List<string>();
            Report(op, 0);
            try
            {
                using (var p = Process.Start(start))
                {
                    lock (Sync) building = p;
                    if (Aborted) Abort();
                    p.OutputDataReceived += (s, e) => { };
                    p.BeginOutputReadLine();
                    string line;
                    while ((line = p.StandardError.ReadLine()) != null)
                    {
                        var m = Regex.Match(line, @"^\s*([\d.]+)% done");
                        if (m.Success) Report(op, double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
                        else said.Add(line);
                    }
                    p.WaitForExit();
                    lock (Sync) building = null;
                    if (Aborted || p.ExitCode != 0)
                    {
                        File.Delete(iso);
                        if (Aborted) return Fail(avErr.avAborted, "avAbort was called while building " + iso);
                        return Fail(avErr.avAuthoringFailed, string.Join(" ", said.Where(l => l.StartsWith("genisoimage:")).DefaultIfEmpty(said.LastOrDefault()).Take(3)));
                    }
                    Report(op, 100);
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                return Fail(avErr.avAuthoringFailed, "genisoimage could not be started (" + e.Message + "); install Debian's genisoimage");
            }
            finally { Idle(); }
            return avErr.avNoErr;
        }

        public avErr Writable() => Blank ? avErr.avNoErr
            : Fail(avErr.avMediumNotBlank, Holding + (IsRewritable(Medium.Value) ? "; erase it first" : "; insert a blank medium"));

        /// <summary>Writes an image onto the blank medium at the set speed, closes the disc and verifies it.</summary>
        public avErr Burn(string image)
        {
            var type = Medium.Value;
            var e = Writable();
            if (e != avErr.avNoErr) return e;
            if (!File.Exists(image)) return Fail(avErr.avFileNotFound, "image " + image + " not found");
            long length = new FileInfo(image).Length;
            if (MB(length) > CapacityMB(type))
                return Fail(avErr.avNotEnoughSpace, MB(length) + " MB image, " + CapacityMB(type) + " MB " + TypeName(type));
            var speed = Int("WriteSpeed") > 0 ? Math.Min(Int("WriteSpeed"), MaxWriteSpeed(type)) : MaxWriteSpeed(type);
            var bytesPerMs = speed * Rate1x(type) * 1048.576;
            var buffer = new byte[1 << 20];
            var clock = Stopwatch.StartNew();
            try
            {
                lock (Sync) { var d = Open(); d["Sessions"] = "1"; d["Finalized"] = "0"; d.Save(); }
                using (var source = File.OpenRead(image))
                using (var disc = File.Create(DiscFile))
                {
                    long done = 0;
                    int n;
                    while ((n = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        disc.Write(buffer, 0, n);
                        done += n;
                        var wait = (int)(done / bytesPerMs - clock.ElapsedMilliseconds);
                        if (wait > 0) Thread.Sleep(wait);
                        if (Aborted) return Fail(avErr.avAborted, "avAbort was called; " + MB(done) + " MB written, the disc is not closed");
                        Report(avOperation.avSTO_Writing, 100.0 * done / length);
                    }
                }
                Report(avOperation.avSTO_Finalising, 100);
                lock (Sync) { var d = Open(); d["Finalized"] = "1"; d.Save(); }
                if (Settings.VerifyAfterWriting != 0 && !SameContent(image, DiscFile))
                    return Fail(avErr.avVerifyFailed, "the disc differs from " + image);
            }
            catch (IOException ex) { return Fail(avErr.avWriteFailed, ex.Message); }
            finally { Idle(); }
            return avErr.avNoErr;
        }

        static bool SameContent(string a, string b)
        {
            Report(avOperation.avSTO_Verifying, 0);
            using (var x = File.OpenRead(a))
            using (var y = File.OpenRead(b))
            {
                if (x.Length != y.Length) return false;
                var bx = new byte[1 << 20];
                var by = new byte[1 << 20];
                int n;
                while ((n = x.Read(bx, 0, bx.Length)) > 0)
                {
                    if (y.Read(by, 0, n) != n) return false;
                    for (var i = 0; i < n; i++) if (bx[i] != by[i]) return false;
                    Report(avOperation.avSTO_Verifying, 100.0 * x.Position / x.Length);
                }
            }
            return true;
        }

        /// <summary>Blanks the medium: its data, sessions and bookmark go.</summary>
        public void Erase()
        {
            Report(avOperation.avSTO_Erasing, 0);
            lock (Sync)
            {
                var d = Open();
                File.Delete(DiscFile);
                d["Sessions"] = "0";
                d["Finalized"] = "0";
                d["Bookmark"] = "";
                d["Operation"] = avOperation.avSTO_NotSpecified.ToString();
                d["Progress"] = "100";
                d.Save();
            }
        }
    }
}

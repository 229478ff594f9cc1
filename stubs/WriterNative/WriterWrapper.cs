// Stand-in for the native optical-disc writing SDK: the av* functions, working on the stand-in drive of
// Drive.cs (its folder format is described there).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace WriterNative
{
    public static unsafe class WriterWrapper
    {
        static readonly avDevHandleStruct* handle = (avDevHandleStruct*)Marshal.AllocHGlobal(sizeof(avDevHandleStruct));
        static avGlobalSettings* live;
        static Job queued;
        static avEraseMode? eraseMode;
        static avDiscBookType requestedBookType;

        class Job { public bool Bd; public string Folder, Iso, Label; }

        /// <summary>Opens the drive behind a handle after the checks that every device call makes.</summary>
        static avErr Use(avDevHandleStruct* dh, bool needsMedium, out Drive drive)
        {
            var e = Drive.Ready(out drive);
            if (e != avErr.avNoErr) return e;
            if (dh == null) return Drive.Fail(avErr.avInvalidHandle, "no device handle given");
            if ((e = drive.Device(dh->DeviceNo)) != avErr.avNoErr) return e;
            return needsMedium ? drive.MediumReady() : avErr.avNoErr;
        }

        static avErr Done(Drive drive) { drive.Save(); return avErr.avNoErr; }

        static string Str(sbyte* s) => WriterMarshalling.MarshalAsString(s);

        // ---- errors and media types ----

        public static char* avGetErrMsgW(avErr e)
        {
            string text;
            switch (e)
            {
                case avErr.avNoErr: text = "No error"; break;
                case avErr.avNothingToDo: text = "Nothing to do"; break;
                case avErr.avNoInit: text = "The library is not initialised"; break;
                case avErr.avInvalidParameter: text = "Invalid parameter"; break;
                case avErr.avInvalidHandle: text = "Invalid device handle"; break;
                case avErr.avUnknownDevice: text = "Unknown drive"; break;
                case avErr.avTrayOpen: text = "The tray is open"; break;
                case avErr.avNoMedium: text = "No medium in the drive"; break;
                case avErr.avMediumNotBlank: text = "The medium is not blank"; break;
                case avErr.avMediumNotRewritable: text = "The medium is not rewritable"; break;
                case avErr.avNotEnoughSpace: text = "The data does not fit on the medium"; break;
                case avErr.avFolderNotFound: text = "Folder not found"; break;
                case avErr.avFileNotFound: text = "File not found"; break;
                case avErr.avAuthoringFailed: text = "Building the image failed"; break;
                case avErr.avNotPrepared: text = "The operation was not prepared"; break;
                case avErr.avAuthorizationDenied: text = "Authorisation refused"; break;
                case avErr.avVerifyFailed: text = "Verifying the disc failed"; break;
                case avErr.avWriteFailed: text = "Writing failed"; break;
                case avErr.avAborted: text = "The operation was aborted"; break;
                default: text = "Unknown error " + (int)e; break;
            }
            var reason = Drive.Reason(e);
            return WriterMarshalling.Wide(reason == null ? text : text + ": " + reason);
        }

        public static char* avGetMediaTypeNameW(avMediaType type) => WriterMarshalling.Wide(Drive.TypeName(type));

        public static bool avMediaTypeIsRewritable(avMediaType type) => Drive.IsRewritable(type);

        public static avErr avGetDiscBookType(avMediaType type, avDiscBookType* bookType)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            Enum.TryParse(drive["BookType"], out avDiscBookType current);
            *bookType = Drive.HasBookType(type) ? current : avDiscBookType.avDBT_DontCare;
            return avErr.avNoErr;
        }

        public static avErr avGetMaxSpeeds(avMediaType type, avMediaState state, int* maxRead, int* maxWrite)
        {
            var e = Drive.Ready(out _);
            if (e != avErr.avNoErr) return e;
            if (type == avMediaType.Unknown) return Drive.Fail(avErr.avInvalidParameter, "no speeds for an unknown media type");
            *maxRead = Drive.MaxReadSpeed(type);
            *maxWrite = Drive.MaxWriteSpeed(type);
            return avErr.avNoErr;
        }

        // ---- global settings and initialisation ----

        public static avErr avGetAllGlobalSettings(avGlobalSettings** settings)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            if (live == null) live = (avGlobalSettings*)Marshal.AllocHGlobal(sizeof(avGlobalSettings));
            *live = drive.Settings;
            *settings = live;
            return avErr.avNoErr;
        }

        public static avErr avNewGlobalSettings(avGlobalSettings** settings)
        {
            *settings = (avGlobalSettings*)Marshal.AllocHGlobal(sizeof(avGlobalSettings));
            **settings = default(avGlobalSettings);
            return avErr.avNoErr;
        }

        public static avErr avFreeGlobalSettings(avGlobalSettings* settings)
        {
            if (settings == null || settings == live) return Drive.Fail(avErr.avInvalidParameter, "only settings made by avNewGlobalSettings can be freed");
            Marshal.FreeHGlobal((IntPtr)settings);
            return avErr.avNoErr;
        }

        /// <summary>Changes to the library's own settings (from avGetAllGlobalSettings) take effect at once.</summary>
        static avErr Changed(avGlobalSettings* settings)
        {
            if (settings == null) return Drive.Fail(avErr.avInvalidParameter, "no settings given");
            return settings == live ? avSetAllGlobalSettings(settings) : avErr.avNoErr;
        }

        public static avErr avDataSettingsSetVerifyAfterWritingC(avGlobalSettings* s, int verify)
        { if (s != null) s->VerifyAfterWriting = verify; return Changed(s); }

        public static avErr avDataSettingsSetCDCommonSubHeaderChannelNumbers(avGlobalSettings* s, int a, int b, int c)
        { if (s != null) { s->CDCommonSubHeaderChannel1 = a; s->CDCommonSubHeaderChannel2 = b; s->CDCommonSubHeaderChannel3 = c; } return Changed(s); }

        public static avErr avDataSettingsSetCDImagesSubHeaderChannelNumbers(avGlobalSettings* s, int a, int b, int c)
        { if (s != null) { s->CDImagesSubHeaderChannel1 = a; s->CDImagesSubHeaderChannel2 = b; s->CDImagesSubHeaderChannel3 = c; } return Changed(s); }

        public static avErr avDataSettingsSetRedumpChecksumC(avGlobalSettings* s, long checksum)
        { if (s != null) s->RedumpChecksum = checksum; return Changed(s); }

        public static avErr avDataSettingsSetMaxVideoCDBitRate(avGlobalSettings* s, int bitrate)
        { if (s != null) s->MaxVideoCDBitRate = bitrate; return Changed(s); }

        public static avErr avDataSettingsSetDVDVideoMaxBitrate(avGlobalSettings* s, int bitrate)
        { if (s != null) s->DVDVideoMaxBitrate = bitrate; return Changed(s); }

        public static avErr avDataSettingsSetUseIsoModeForBdDvdCd(avGlobalSettings* s, int mode)
        { if (s != null) s->UseIsoModeForBdDvdCd = mode; return Changed(s); }

        public static avErr avFsSetDefectMngmt(avGlobalSettings* s, avFsDefectMngmt mode)
        { if (s != null) s->FsDefectMngmt = mode; return Changed(s); }

        public static avErr avSoftDefectMngmtSetSla1PctRatio(avGlobalSettings* s, int pct)
        { if (s != null) s->SoftDefectSla1PctRatio = pct; return Changed(s); }

        public static avErr avSoftDefectMngmtSetThresholdCounter(avGlobalSettings* s, int count)
        { if (s != null) s->SoftDefectThresholdCounter = count; return Changed(s); }

        public static avErr avSoftDefectMngmtSetThresholdPctRatio(avGlobalSettings* s, int pct)
        { if (s != null) s->SoftDefectThresholdPctRatio = pct; return Changed(s); }

        public static avErr avInitLibraryC(avGlobalSettings* settings)
        {
            if (settings == null) return Drive.Fail(avErr.avInvalidParameter, "no settings given");
            var drive = Drive.Open();
            drive.Settings = *settings;
            drive.Initialise();
            return Done(drive);
        }

        public static avErr avSetAllGlobalSettings(avGlobalSettings* settings)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            if (settings == null) return Drive.Fail(avErr.avInvalidParameter, "no settings given");
            drive.Settings = *settings;
            return Done(drive);
        }

        public static avErr avWrSetisOnTheFlyVerifingResultsGood(int good)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            drive["Setting.OnTheFlyVerifyingResultsGood"] = good.ToString();
            return Done(drive);
        }

        public static avErr avSetUseDefectMngmtC(avFsDefectMngmt fs, avSoftDefectMngmt soft)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            drive["Setting.UseFsDefectMngmt"] = fs.ToString();
            drive["Setting.UseSoftDefectMngmt"] = soft.ToString();
            return Done(drive);
        }

        // ---- drives ----

        public static avErr avGetNumberOfDevices(avDeviceGroup group, int* number)
        {
            var e = Drive.Ready(out _);
            if (e == avErr.avNoErr) *number = 1;
            return e;
        }

        public static avErr avGetDeviceInformationNameC(int idType, int length, int* deviceNo, void** name)
        {
            var e = Drive.Ready(out var drive);
            if (e == avErr.avNoErr && (e = drive.Device(*deviceNo)) == avErr.avNoErr) *name = WriterMarshalling.Ansi(drive.Name);
            return e;
        }

        public static avErr avGetDeviceHandle(int idType, int length, int* deviceNo, avDevHandleStruct** dh)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr || (e = drive.Device(*deviceNo)) != avErr.avNoErr) return e;
            handle->DeviceNo = *deviceNo;
            *dh = handle;
            return avErr.avNoErr;
        }

        public static avErr avControlDeviceTray(avDevHandleStruct* dh, avCtrlCmd cmd)
        {
            var e = Use(dh, false, out var drive);
            if (e != avErr.avNoErr) return e;
            switch (cmd)
            {
                case avCtrlCmd.avCC_OpenTray: drive["Tray"] = "Open"; break;
                case avCtrlCmd.avCC_CloseTray:
                case avCtrlCmd.avCC_CloseTrayQuick: drive["Tray"] = "Closed"; break;
                case avCtrlCmd.avCC_ResetLockCounter: break;
                default: return Drive.Fail(avErr.avInvalidParameter, "unknown tray command " + (int)cmd);
            }
            return Done(drive);
        }

        public static avErr avControlDeviceTrayCheckDisc(avDevHandleStruct* dh) => Use(dh, true, out _);

        // ---- the medium ----

        public static avErr avGetMediaType(avDevHandleStruct* dh, avMediaType* type)
        {
            var e = Use(dh, true, out var drive);
            if (e == avErr.avNoErr) *type = drive.Medium.Value;
            return e;
        }

        public static avErr avCheckMedia(avDevHandleStruct* dh, int* mediaEmpty, int* a, int* b, int* c, int* d, avMediaType type, byte* unformatted)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr || (e = drive.MediumIs(type)) != avErr.avNoErr) return e;
            if (mediaEmpty != null) *mediaEmpty = drive.Blank ? 1 : 0;
            if (unformatted != null) *unformatted = 0;
            return avErr.avNoErr;
        }

        public static avErr avGetTotalSize(avDevHandleStruct* dh, avMediaType type, int* sizeMB)
        {
            var e = Use(dh, true, out var drive);
            if (e == avErr.avNoErr) *sizeMB = Drive.CapacityMB(drive.Medium.Value);
            return e;
        }

        public static avErr avGetMediaState(avDevHandleStruct* dh, avMediaState* state)
        {
            var e = Use(dh, true, out var drive);
            if (e == avErr.avNoErr)
                *state = drive.Blank ? avMediaState.avMS_Empty : drive.Int("Finalized") != 0 ? avMediaState.avMS_Complete : avMediaState.avMS_AppendableNotEmpty;
            return e;
        }

        /// <summary>Disc status 0: the disc is not finalized; 1: it is.</summary>
        public static avErr avIsDiscUnFinalized(avDevHandleStruct* dh, int* discStatus)
        {
            var e = Use(dh, true, out var drive);
            if (e == avErr.avNoErr) *discStatus = drive.Int("Finalized") != 0 ? 1 : 0;
            return e;
        }

        public static avErr avGetBookmark(avDevHandleStruct* dh, int* hasBookmark, sbyte** bookmark, sbyte** bookmarkInfo)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            *hasBookmark = drive["Bookmark"] != "" ? 1 : 0;
            *bookmark = *hasBookmark != 0 ? WriterMarshalling.Ansi(drive["Bookmark"]) : null;
            *bookmarkInfo = null;
            return avErr.avNoErr;
        }

        public static avErr avGetDiscInformationC(int idType, int length, int* deviceNo, int* mediaEmpty, int* numSessions
            , int* usedSizeCurSession, int* availSizeCurSession, sbyte** title, sbyte** artist)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr || (e = drive.Device(*deviceNo)) != avErr.avNoErr || (e = drive.MediumReady()) != avErr.avNoErr) return e;
            var capacity = Drive.CapacityMB(drive.Medium.Value);
            *mediaEmpty = drive.Blank ? 1 : 0;
            *numSessions = drive.Int("Sessions");
            *usedSizeCurSession = drive.UsedMB;
            *availSizeCurSession = drive.Blank ? capacity : drive.Int("Finalized") != 0 ? 0 : Math.Max(0, capacity - drive.UsedMB);
            var label = drive.Blank ? null : Drive.VolumeLabel(drive.DiscFile);
            *title = label == null ? null : WriterMarshalling.Ansi(label);
            *artist = null;
            return avErr.avNoErr;
        }

        // ---- writing ----

        public static avErr avWriteMethodForDisc(avDevHandleStruct* dh, avMediaType type, bool mediaEmpty, sbyte* title, sbyte* artist
            , int a, int b, int noLayerOptim, avDiscBookType bookType)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr || (e = drive.MediumIs(type)) != avErr.avNoErr) return e;
            requestedBookType = bookType;
            return avErr.avNoErr;
        }

        /// <summary>Gives a DVD+R/+RW medium the book type asked for by avWriteMethodForDisc.</summary>
        public static avErr avDiscApplyChanges(avDevHandleStruct* dh, avMediaType type, int mediaEmpty, int apply)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            if (!Drive.HasBookType(drive.Medium.Value) || requestedBookType == avDiscBookType.avDBT_DontCare
                || drive["BookType"] == requestedBookType.ToString())
                return avErr.avNothingToDo;
            drive["BookType"] = requestedBookType.ToString();
            return Done(drive);
        }

        public static avErr avSetMaxWriteSpeedEx(avDevHandleStruct* dh, int unit, int speed)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            if (speed <= 0) return Drive.Fail(avErr.avInvalidParameter, "write speed " + speed);
            drive["WriteSpeed"] = Math.Min(speed, Drive.MaxWriteSpeed(drive.Medium.Value)).ToString();
            return Done(drive);
        }

        public static avErr avWrEnqC_DvdVideoSimpleAuthoring(avDevHandleStruct* dh, avMediaType type, bool mediaEmpty
            , sbyte* videoTsFolder, sbyte* isoFile, sbyte* volLabel, int flags, avAuthorizationRoutine authorize)
            => Enqueue(false, dh, videoTsFolder, isoFile, volLabel, authorize);

        public static avErr avWrEnqC_BdSimpleAuthoring(avDevHandleStruct* dh, avMediaType type, bool mediaEmpty
            , sbyte* bdmvFolder, sbyte* certFolder, sbyte* isoFile, sbyte* volLabel, int flags, avAuthorizationRoutine authorize)
            => Enqueue(true, dh, bdmvFolder, isoFile, volLabel, authorize);

        /// <summary>Without a device handle the image is built at once; with one, avActiveDriveWrite builds and writes it.</summary>
        static avErr Enqueue(bool bd, avDevHandleStruct* dh, sbyte* folder, sbyte* isoFile, sbyte* volLabel, avAuthorizationRoutine authorize)
        {
            var e = dh == null ? Drive.Ready(out _) : Use(dh, true, out _);
            if (e != avErr.avNoErr) return e;
            var job = new Job { Bd = bd, Folder = Str(folder), Iso = Str(isoFile), Label = Str(volLabel) };
            if (dh == null && job.Iso == null) return Drive.Fail(avErr.avInvalidParameter, "neither a device handle nor an image file given");
            if ((e = Drive.SourceFolder(bd, job.Folder, out job.Folder)) != avErr.avNoErr) return e;
            var answer = authorize == null ? 0 : authorize();
            if (answer != 0) return Drive.Fail(avErr.avAuthorizationDenied, "the authorisation routine answered " + answer);
            if (dh != null) { queued = job; return avErr.avNoErr; }
            Drive.Aborted = false;
            return Drive.BuildImage(bd, job.Folder, job.Label, job.Iso, avOperation.avSTO_Writing);
        }

        public static avErr avActiveDriveWrite(avDevHandleStruct* dh, avMediaType type, int mediaEmpty)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            var job = queued;
            if (job == null) return Drive.Fail(avErr.avNotPrepared, "nothing queued; call avWrEnqC_DvdVideoSimpleAuthoring or avWrEnqC_BdSimpleAuthoring first");
            if ((e = drive.Writable()) != avErr.avNoErr) return e;
            queued = null;
            Drive.Aborted = false;
            var image = job.Iso ?? Path.Combine(drive.Folder, "authoring.iso");
            e = Drive.BuildImage(job.Bd, job.Folder, job.Label, image, avOperation.avSTO_ScanningFile);
            if (e == avErr.avNoErr) e = drive.Burn(image);
            if (job.Iso == null) File.Delete(image);
            return e;
        }

        public static avErr avActiveDriveWriteImage(avDevHandleStruct* dh, avMediaType type, sbyte* isoFile, int flags)
        {
            var e = Use(dh, true, out var drive);
            Drive.Aborted = false;
            return e != avErr.avNoErr ? e : drive.Burn(Str(isoFile) ?? "(none)");
        }

        /// <summary>Stops the image build or disc write running; the call doing it returns avAborted.</summary>
        public static void avAbort() => Drive.Abort();

        // ---- erasing ----

        public static avErr avEraseDiskStepOne(avDevHandleStruct* dh, avEraseMode mode, int* maxEraseTime)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            var type = drive.Medium.Value;
            if (!Drive.IsRewritable(type)) return Drive.Fail(avErr.avMediumNotRewritable, Drive.TypeName(type) + " in " + drive.Name + " cannot be erased");
            var megabytes = mode == avEraseMode.avEM_Disc ? Drive.CapacityMB(type) : Math.Min(drive.UsedMB + 64, Drive.CapacityMB(type));
            *maxEraseTime = (int)Math.Ceiling(megabytes / (Drive.MaxWriteSpeed(type) * Drive.Rate1x(type))) + 1;
            eraseMode = mode;
            return avErr.avNoErr;
        }

        public static avErr avEraseDiskStepTwo(avDevHandleStruct* dh, int maxEraseTime)
        {
            var e = Use(dh, true, out var drive);
            if (e != avErr.avNoErr) return e;
            if (eraseMode == null) return Drive.Fail(avErr.avNotPrepared, "call avEraseDiskStepOne first");
            if (maxEraseTime <= 0) return Drive.Fail(avErr.avInvalidParameter, "erase time " + maxEraseTime);
            eraseMode = null;
            drive.Erase();
            return avErr.avNoErr;
        }

        // ---- progress ----

        public static avErr avCurrentOperationProgressC(double* progress, void* state)
        {
            var e = Drive.Ready(out var drive);
            if (e != avErr.avNoErr) return e;
            double.TryParse(drive["Progress"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out *progress);
            Enum.TryParse(drive["Operation"], out avOperation op);
            *(int*)state = (int)op;
            return avErr.avNoErr;
        }
    }
}

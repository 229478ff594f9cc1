/*
 * Wraps a native disc-writing library behind managed calls that return 0 on success or the
 * library's error code, recording each failure in lastErr for GetLastError. Writing to a disc
 * follows a fixed path: Init sets the library's global settings, PrepareForWriting opens the drive
 * and readies the medium, an authoring job for a DVD-Video or BDMV folder is queued, and
 * avActiveDriveWrite runs it. Building an image queues the same job without a drive handle. The
 * interface region on top runs these calls on a worker thread, polls progress every 100 ms into a
 * window, and erases rewritable discs holding data before writing. C strings passed to the library
 * stay in held until Dispose frees them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using WriterNative;

namespace Writer
{
    /// <summary>
    /// The native progress call writes straight into a variable of this type, so its values are
    /// those the library reports; Run treats avSTO_ScanningFile as the first half of a build and
    /// avSTO_NotSpecified as nothing to post.
    /// </summary>
    public enum avProgressState
    {
        avSTO_NotSpecified = 0,
        avSTO_Writing,
        avSTO_ScanningFile,
        avSTO_Finalising,
        avSTO_Formatting,
        avSTO_Erasing,
        avSTO_Verifying,
        avSTO_Reading,
    }
    /// <summary>
    /// Run reads Progress as a percentage and splits it into halves when an image is built first;
    /// the all-zero default (NotSpecified, 0) is what GetCurrentProgress returns on failure.
    /// </summary>
    public struct avProgress
    {
        public avProgressState State;
        public double Progress;
    }
    /// <summary>
    /// Size is in MB. Status is the text GetMediaInfo builds; Blank searches it for "avMS_Empty"
    /// and "None Rewritable", so changing its wording changes which discs get erased. A null Status
    /// marks a failed query.
    /// </summary>
    public struct MediaInfo
    {
        public int Size;
        public string Status;
        public string Bookmark;
        public int Speed;
        public override string ToString()
        {
            // Size line, then status line, then a blank line and the bookmark only when Bookmark
            // differs from the empty string.
            return "Size: " + Size.ToString() + " MB" + Environment.NewLine
                + Status + Environment.NewLine
                + ((Bookmark != String.Empty) ? Environment.NewLine + Bookmark : String.Empty);
        }
    }
    /// <summary>
    /// Filled by MapErr: Function holds the name of the failing native entry point, Code the raw
    /// error value, Msg the library's text for it.
    /// </summary>
    public struct ErrAvWriter
    {
        public string Function;
        public int Code;
        public string Msg;
        public override string ToString()
        {
            return "Function: " + Function + ", Code: " + Code
                + ", Msg: " + Msg;
        }
    }
    /// <summary>
    /// DeviceControl casts 1 to 4 straight to the native tray command type, so these values must
    /// match it; CheckDisc goes to a separate native call instead.
    /// </summary>
    public enum DeviceControlCommand
    {
        CheckDisc = 0,
        OpenTray = 1,
        CloseTray = 2,
        ResetLockCounter = 3,
        CloseTrayQuick = 4,
    }
    /// <summary>
    /// Cast directly to the native erase mode; the interface's plain erase and Blank use
    /// DiscMinimally, EraseDiskFull uses Disc.
    /// </summary>
    public enum avEraseModeM
    {
        Disc = 0,
        DiscMinimally = 1, //(already formatted discs)
    }
    /// <summary>
    /// The values are not sequential because each is cast directly to the native media type in the
    /// image methods, so every number must equal the library's value for that medium.
    /// </summary>
    public enum avMediaTypeM
    {
        Unknown = 0,
        CdRom = 1,
        CdR = 2,
        CdRW = 3,
        DvdRam = 7,
        DvdRom = 4,
        DvdR = 5,
        DvdRW = 6,
        DvdPlusRW = 12,
        DvdPlusRDL = 18,
        DvdPlusR = 11,
        DvdROW = 13,
        DvdRDLSR = 20,
        DvdRDLJR = 21,
        HdDvdRom = 40,
        HdDvdR = 41,
        HdDvdRam = 44,
        BdRom = 30,
        BdRSR = 31,
        BdRam = 33
    }
    /// <summary>
    /// Cast directly to the native book type in the write methods; the interface always passes
    /// avDBT_Default.
    /// </summary>
    public enum avDiscBookTypeM
    {
        avDBT_DontCare = 0,
        avDBT_Default = 1,
        Rom = 2,
        avDBT_Genuine = 3,
    }
    public class Writer : TORBENIX.Authoring.WriterInterfaceGeneric, IDisposable
    {
        /// <summary>
        /// Overwritten by every MapErr and never cleared on success, so GetLastError reports the
        /// most recent failure even after later calls succeed.
        /// </summary>
        ErrAvWriter lastErr = new ErrAvWriter();
        /// <summary>
        /// Looks up the library's message for the code and turns fname, a C string naming the
        /// failing function, into text; it returns the code unchanged so callers can write "return
        /// MapErr(...)".
        /// </summary>
        private unsafe int MapErr(avErr e, sbyte* fname)
        {
            lastErr.Code = (int)e;
            lastErr.Msg = WriterMarshalling.MarshalAsString(WriterWrapper.avGetErrMsgW(e));
            lastErr.Function = WriterMarshalling.MarshalAsString(fname);
            return (int)e;
        }
        // C strings handed to the library; queued authoring jobs read them until they are written.
        readonly List<IntPtr> held = new List<IntPtr>();
        /// <summary>
        /// Non-null pointers go into held and are released only in Dispose with
        /// Marshal.FreeHGlobal, so each string stays readable for as long as a queued job may use
        /// it.
        /// </summary>
        private unsafe sbyte* Hold(string s)
        {
            var p = WriterMarshalling.MarshalAsCChar(s);
            if (p != null) held.Add((IntPtr)p);
            return p;
        }
        /// <summary>
        /// Queues the library's BDMV authoring job. With a null isoFilename the job targets the
        /// drive behind dh; with a file name it builds an image. A null label passes a null
        /// pointer. MediaEmpty is turned into a bool for the native call.
        /// </summary>
        private unsafe int CreateBdVol(string bdmvFolder, string certFolder, string isoFilename, avDevHandleStruct* dh
            , avMediaType MediaType, int MediaEmpty, string validLabel)
        {
            // MyAuthorizationRoutine is handed to the library as a callback for the job.
            var err = WriterWrapper.avWrEnqC_BdSimpleAuthoring(dh, MediaType, MediaEmpty != 0
              , Hold(bdmvFolder), Hold(certFolder)
              , isoFilename == null ? default(sbyte*) : Hold(isoFilename)
              , validLabel == null ? default(sbyte*) : Hold(validLabel)
              , 0, MyAuthorizationRoutine);
            return (err != avErr.avNoErr) ? MapErr(err, WriterPInvoke.avWrEnqC_BdSimpleAuthoring) : 0;
        }
        /// <summary>
        /// Same as CreateBdVol for a VIDEO_TS folder, with no certificate folder.
        /// </summary>
        private unsafe int CreateDvdVideoVol(string video_tsFolder, string isoFilename, avDevHandleStruct* dh
            , avMediaType MediaType, int MediaEmpty, string validLabel)
        {
            var err = WriterWrapper.avWrEnqC_DvdVideoSimpleAuthoring(dh, MediaType, MediaEmpty != 0
              , Hold(video_tsFolder)
              , isoFilename == null ? default(sbyte*) : Hold(isoFilename)
              , validLabel == null ? default(sbyte*) : Hold(validLabel)
              , 0, MyAuthorizationRoutine);
            return (err != avErr.avNoErr) ? MapErr(err, WriterPInvoke.avWrEnqC_DvdVideoSimpleAuthoring) : 0;
        }
        /// <summary>
        /// Leaves the drive handle, media type and empty flag in the caller's variables, and each
        /// step needs the previous ones: the handle is used to read the type, type and handle are
        /// used to check emptiness, and all three pick the write method and apply pending disc
        /// changes before the speed cap is set. The first failing step's code is returned, and the
        /// later steps are skipped.
        /// </summary>
        private unsafe int PrepareForWriting(int deviceNo, avDevHandleStruct** dh, avMediaType* MediaType
            , int* MediaEmpty, bool fullspeed, int noLayerOptim, avDiscBookType discBookType, bool useDefectMngmt)
        {
            if (useDefectMngmt)
            {
                var err0 = WriterWrapper.avSetUseDefectMngmtC(avFsDefectMngmt.avUseFsDefectMngmt, avSoftDefectMngmt.avUseSoftDefectMngmt);
                if (err0 != avErr.avNoErr) return MapErr(err0, WriterPInvoke.avSetUseDefectMngmtC);
            }

            var err = WriterWrapper.avGetDeviceHandle(0xC808, 64, &deviceNo, dh);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetDeviceHandle);

            err = WriterWrapper.avGetMediaType(*dh, MediaType);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetMediaType);

            byte unformatted;
            // Only the empty flag and the unformatted byte are requested; the other outputs are
            // passed as null pointers.
            err = WriterWrapper.avCheckMedia(*dh, MediaEmpty, default(int*),default(int*), default(int*),default(int*), *MediaType, &unformatted);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avCheckMedia);

            err = WriterWrapper.avWriteMethodForDisc(*dh, *MediaType, *MediaEmpty != 0
                , default(sbyte*)/*title*/, default(sbyte*)/*artist*/, 0, 0, noLayerOptim, discBookType);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avWriteMethodForDisc);

            // avNothingToDo counts as success, since a disc may have no changes pending.
            err = WriterWrapper.avDiscApplyChanges(*dh, *MediaType, *MediaEmpty, 1);
            if (err != avErr.avNoErr && err != avErr.avNothingToDo)
                return MapErr(err, WriterPInvoke.avDiscApplyChanges);

            // 0xFFFF asks GetWriteSpeed for the drive's maximum; otherwise the request is 8 and
            // gets lowered to the maximum when that is smaller.
            var speed = GetWriteSpeed(*MediaType, fullspeed ? 0xFFFF : 8);

            err = WriterWrapper.avSetMaxWriteSpeedEx(*dh, 0, speed);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avSetMaxWriteSpeedEx);

            return 0;
        }
        /// <summary>
        /// Returns the book type's enum name, or an empty string on failure (the failure stays in
        /// lastErr), so the status texts are still built.
        /// </summary>
        private unsafe string GetBookType(avMediaType MediaType)
        {
            avDiscBookType bookType;
            var err = WriterWrapper.avGetDiscBookType(MediaType, &bookType);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetDiscBookType); return string.Empty; }
            else return bookType.ToString();
        }
        /// <summary>
        /// Answers 0 to every request from a queued authoring job.
        /// </summary>
        private int MyAuthorizationRoutine()
        {
            return 0;
        }
        /// <summary>
        /// The maxima are looked up for an empty medium of this type, whatever the disc's real
        /// state. Examples: speed 8 with a maximum of 24 gives 8; speed 8 with a maximum of 6 gives
        /// 6; 0xFFFF with a maximum of 24 gives 24. If the lookup fails, the requested value comes
        /// back, which is 0xFFFF itself for the full-speed request.
        /// </summary>
        private unsafe int GetWriteSpeed(avMediaType MediaType, int speed)
        {
            var maxReadSpeed = 0;
            var maxWriteSpeed = 0;
            var err = WriterWrapper.avGetMaxSpeeds(MediaType, avMediaState.avMS_Empty
                , &maxReadSpeed, &maxWriteSpeed);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetMaxSpeeds); return speed; }
            else if (speed != 0xFFFF && maxWriteSpeed > speed) return speed;
            else return maxWriteSpeed;
        }
        /// <summary>
        /// On the first call, while the library reports avNoInit, this builds a settings object,
        /// sets it up, initialises the library with it, optionally tunes defect management, enables
        /// the on-the-fly verify flag, and frees the object. On later calls only the verify flag
        /// and checksum are changed on the current settings. Defect management is therefore set
        /// only by the first call.
        /// </summary>
        unsafe public int Init(bool verifyResult, long discChecksum, bool useDefectMngmt)
        {
            avGlobalSettings* probe;
            // probe is used only to detect avNoInit; any other result leads to the else branch,
            // where the settings are fetched again and errors are checked.
            if (WriterWrapper.avGetAllGlobalSettings(&probe) == avErr.avNoInit)
            {
                avGlobalSettings* settings;
                var err = WriterWrapper.avNewGlobalSettings(&settings);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avNewGlobalSettings);

                err = WriterWrapper.avDataSettingsSetVerifyAfterWritingC(settings, verifyResult ? 1 : 0);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetVerifyAfterWritingC);

                err = WriterWrapper.avDataSettingsSetCDCommonSubHeaderChannelNumbers(settings, 15, 15, 15);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetCDCommonSubHeaderChannelNumbers);

                err = WriterWrapper.avDataSettingsSetCDImagesSubHeaderChannelNumbers(settings, 15, 15, 15);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetCDImagesSubHeaderChannelNumbers);

                err = WriterWrapper.avDataSettingsSetRedumpChecksumC(settings, discChecksum);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetRedumpChecksumC);

                err = WriterWrapper.avDataSettingsSetMaxVideoCDBitRate(settings, 0);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetMaxVideoCDBitRate);

                err = WriterWrapper.avDataSettingsSetDVDVideoMaxBitrate(settings, 9000000);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetDVDVideoMaxBitrate);

                err = WriterWrapper.avDataSettingsSetUseIsoModeForBdDvdCd(settings, 2);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetUseIsoModeForBdDvdCd);

                err = WriterWrapper.avInitLibraryC(settings);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avInitLibraryC);

                // The live settings can only be fetched after avInitLibraryC, so they are read,
                // changed and written back with avSetAllGlobalSettings here rather than set on the
                // object used for init.
                if (useDefectMngmt)
                {
                    avGlobalSettings* current;
                    err = WriterWrapper.avGetAllGlobalSettings(&current);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetAllGlobalSettings);

                    err = WriterWrapper.avFsSetDefectMngmt(current, avFsDefectMngmt.avUseFsDefectMngmt);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avFsSetDefectMngmt);

                    err = WriterWrapper.avSoftDefectMngmtSetSla1PctRatio(current, 70);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avSoftDefectMngmtSetSla1PctRatio);

                    err = WriterWrapper.avSoftDefectMngmtSetThresholdCounter(current, 32);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avSoftDefectMngmtSetThresholdCounter);

                    err = WriterWrapper.avSoftDefectMngmtSetThresholdPctRatio(current, 1);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avSoftDefectMngmtSetThresholdPctRatio);

                    err = WriterWrapper.avSetAllGlobalSettings(current);
                    if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avSetAllGlobalSettings);
                }

                err = WriterWrapper.avWrSetisOnTheFlyVerifingResultsGood(1);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avWrSetisOnTheFlyVerifingResultsGood);

                // Reached only when every earlier step succeeded; an early return leaves this step
                // out.
                err = WriterWrapper.avFreeGlobalSettings(settings);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avFreeGlobalSettings);
            }
            else
            {
                avGlobalSettings* current;
                var err = WriterWrapper.avGetAllGlobalSettings(&current);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetAllGlobalSettings);

                err = WriterWrapper.avDataSettingsSetVerifyAfterWritingC(current, verifyResult ? 1 : 0);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetVerifyAfterWritingC);

                err = WriterWrapper.avDataSettingsSetRedumpChecksumC(current, discChecksum);
                if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avDataSettingsSetRedumpChecksumC);
            }
            return 0;
        }

        /// <summary>
        /// Returns the number of active drives, or the error code when counting fails; Setup clamps
        /// a negative result to zero drives.
        /// </summary>
        unsafe public int GetDevices()
        {
            int number;
            var err = WriterWrapper.avGetNumberOfDevices(avDeviceGroup.avDgg_Active, &number);
            return (err != avErr.avNoErr) ? MapErr(err, WriterPInvoke.avGetNumberOfDevices) : number;
        }
        /// <summary>
        /// The drive is selected by its index (deviceNo), with the same two leading arguments used
        /// when opening a handle; an empty name means failure, recorded in lastErr.
        /// </summary>
        unsafe public string GetDeviceName(int deviceNo)
        {
            void* name;
            var err = WriterWrapper.avGetDeviceInformationNameC(0xC808, 64, &deviceNo, &name);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetDeviceInformationNameC); return string.Empty; }
            return WriterMarshalling.MarshalAsString((sbyte*)name);
        }
        /// <summary>
        /// Returns a boxed MediaInfo, so callers cast it back. Status takes the form "&lt;type
        /// name&gt; Rewritable|None Rewritable, &lt;book type&gt; &lt;media state name&gt;",
        /// optionally followed by ", Unfinalized". A failed handle, type, state or finalisation
        /// query returns default, with a null Status. A failed size or bookmark query is recorded,
        /// but the method continues.
        /// </summary>
        unsafe public ValueType GetMediaInfo(int deviceNo)
        {
            avDevHandleStruct* dh;
            var err = WriterWrapper.avGetDeviceHandle(0xC808, 64, &deviceNo, &dh);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetDeviceHandle); return default(MediaInfo); }

            avMediaType MediaType;
            err = WriterWrapper.avGetMediaType(dh, &MediaType);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetMediaType); return default(MediaInfo); }
            var result = default(MediaInfo);
            result.Status = string.Concat(
                WriterMarshalling.MarshalAsString(WriterWrapper.avGetMediaTypeNameW(MediaType)), " "
              , WriterWrapper.avMediaTypeIsRewritable(MediaType) ? "Rewritable" : "None Rewritable", ", "
              , GetBookType(MediaType));

            int size;
            err = WriterWrapper.avGetTotalSize(dh, MediaType, &size);
            if (err != avErr.avNoErr) MapErr(err, WriterPInvoke.avGetTotalSize);
            result.Size = size;

            avMediaState mediaState;
            err = WriterWrapper.avGetMediaState(dh, &mediaState);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetMediaState); return default(MediaInfo); }
            // The state's enum name is appended as it stands; Blank matches "avMS_Empty" here,
            // which "avMS_AppendableEmpty" does not contain.
            result.Status += " " + mediaState.ToString();

            int discStatus;
            err = WriterWrapper.avIsDiscUnFinalized(dh, &discStatus);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avIsDiscUnFinalized); return default(MediaInfo); }
            // ", Unfinalized" is added only for appendable or undetermined media when
            // avIsDiscUnFinalized reports 0.
            if ((mediaState == avMediaState.avMS_AppendableNotEmpty
                 || mediaState == avMediaState.avMS_AppendableEmpty
                 || mediaState == avMediaState.avMS_NotDetermined)
                && discStatus == 0)
                result.Status += ", " + "Unfinalized";

            int hasBookmark;
            sbyte* bookmark = null;
            sbyte* bookmarkInfo = null;
            err = WriterWrapper.avGetBookmark(dh, &hasBookmark, &bookmark, &bookmarkInfo);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avGetBookmark); result.Bookmark = string.Empty; }
            else result.Bookmark = (bookmark != null) ? WriterMarshalling.MarshalAsString(bookmark) : string.Empty;
            return result;
        }
        /// <summary>
        /// On failure the error code is returned as decimal text instead of a description. An empty
        /// medium gives the same type, rewritability and book type text as GetMediaInfo; a used one
        /// gives optional title and artist, the current session's used size and the session count.
        /// </summary>
        unsafe public string GetDiscInfo(int deviceNo)
        {
            avDevHandleStruct* dh;
            var err = WriterWrapper.avGetDeviceHandle(0xC808, 64, &deviceNo, &dh);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetDeviceHandle).ToString();

            avMediaType MediaType;
            err = WriterWrapper.avGetMediaType(dh, &MediaType);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetMediaType).ToString();

            int MediaEmpty;
            int numSessions;
            int usedSizeCurrentSession;
            int availableSizeCurrentSession;
            sbyte* title;
            sbyte* artist;
            err = WriterWrapper.avGetDiscInformationC(0xC808, 64, &deviceNo, &MediaEmpty
                  , &numSessions, &usedSizeCurrentSession, &availableSizeCurrentSession, &title, &artist);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetDiscInformationC).ToString();

            if (MediaEmpty != 0)
            {
                return WriterMarshalling.MarshalAsString(WriterWrapper.avGetMediaTypeNameW(MediaType)) + " "
                    + (WriterWrapper.avMediaTypeIsRewritable(MediaType) ? "Rewritable" : "None Rewritable")
                    + ", " + GetBookType(MediaType);
            }
            else
            {
                return
                    (title != null ? "Title: " + WriterMarshalling.MarshalAsString(title) + ", " : String.Empty)
                  + (artist != null ? "Artist: " + WriterMarshalling.MarshalAsString(artist) + ", " : String.Empty)
                  + String.Format("Used size current session: {0} MB", usedSizeCurrentSession)
                  + String.Format(", Sessions: {0}", numSessions);
            }
        }
        /// <summary>
        /// The query is global, not tied to a drive; on failure the all-zero avProgress comes back,
        /// which Run ignores because its state is NotSpecified.
        /// </summary>
        unsafe public avProgress GetCurrentProgress()
        {
            double progress;
            avProgressState state;
            var err = WriterWrapper.avCurrentOperationProgressC(&progress, &state);
            if (err != avErr.avNoErr) { MapErr(err, WriterPInvoke.avCurrentOperationProgressC); return default(avProgress); }
            else return new avProgress() { Progress = progress, State = state };
        }
        /// <summary>
        /// Returns a copy of the struct, so later failures do not change a value already fetched.
        /// </summary>
        public ErrAvWriter GetLastError()
        {
            return lastErr;
        }
        /// <summary>
        /// A command outside the switch leaves err as the handle call's avNoErr and returns 0. The
        /// function name recorded on failure follows the same CheckDisc / other split as the
        /// switch.
        /// </summary>
        unsafe public int DeviceControl(int deviceNo, DeviceControlCommand cmd)
        {
            avDevHandleStruct* dh;
            var err = WriterWrapper.avGetDeviceHandle(0xC808, 64, &deviceNo, &dh);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetDeviceHandle);

            switch (cmd)
            {
                case DeviceControlCommand.CheckDisc:
                    err = WriterWrapper.avControlDeviceTrayCheckDisc(dh);
                    break;
                case DeviceControlCommand.OpenTray:
                case DeviceControlCommand.CloseTray:
                case DeviceControlCommand.ResetLockCounter:
                case DeviceControlCommand.CloseTrayQuick:
                    err = WriterWrapper.avControlDeviceTray(dh, (avCtrlCmd)cmd);
                    break;
            }
            return (err != avErr.avNoErr) ? MapErr(err, cmd == DeviceControlCommand.CheckDisc
                ? WriterPInvoke.avControlDeviceTrayCheckDisc : WriterPInvoke.avControlDeviceTray) : 0;
        }
        /// <summary>
        /// Step one reports a maximum erase time for the chosen mode, and step two is given that
        /// time; the interface runs this on a worker thread and polls progress while it works.
        /// </summary>
        unsafe public int EraseDisk(int deviceNo, avEraseModeM mode)
        {
            avDevHandleStruct* dh;
            var err = WriterWrapper.avGetDeviceHandle(0xC808, 64, &deviceNo, &dh);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avGetDeviceHandle);

            int maxEraseTime;
            err = WriterWrapper.avEraseDiskStepOne(dh, (avEraseMode)mode, &maxEraseTime);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avEraseDiskStepOne);

            err = WriterWrapper.avEraseDiskStepTwo(dh, maxEraseTime);
            if (err != avErr.avNoErr) return MapErr(err, WriterPInvoke.avEraseDiskStepTwo);

            return 0;
        }
        /// <summary>
        /// The authoring job must be queued on the prepared handle before avActiveDriveWrite, which
        /// writes it. The total-size query's value is discarded, and only its failure stops the
        /// write.
        /// </summary>
        unsafe public int WriteDvdVideoToDisc(int deviceNo, string path, bool fullspeed
            , string validLabel, bool noLayerOptim, avDiscBookTypeM discBookType)
        {
            avDevHandleStruct* dh;
            avMediaType MediaType;
            int MediaEmpty;
            var err = PrepareForWriting(deviceNo, &dh, &MediaType, &MediaEmpty
                , fullspeed, noLayerOptim ? 1 : 0, (avDiscBookType)discBookType, false);
            if (err != 0) return err;

            err = CreateDvdVideoVol(path, null, dh, MediaType, MediaEmpty, validLabel);
            if (err != 0) return err;

            int dummy;
            var wrErr = WriterWrapper.avGetTotalSize(dh, MediaType, &dummy);
            if (wrErr != avErr.avNoErr) return MapErr(wrErr, WriterPInvoke.avGetTotalSize);

            wrErr = WriterWrapper.avActiveDriveWrite(dh, MediaType, MediaEmpty);
            if (wrErr != avErr.avNoErr) return MapErr(wrErr, WriterPInvoke.avActiveDriveWrite);

            return 0;
        }
        /// <summary>
        /// Builds an image only: no drive is prepared, the handle is null, the medium is treated as
        /// empty (1), and the caller's target type decides the image's format.
        /// </summary>
        unsafe public int WriteDvdVideoToImage(string path, string isoFilename, avMediaTypeM targetMedia, string validLabel)
        {
            return CreateDvdVideoVol(path, isoFilename, default(avDevHandleStruct*),
                (avMediaType)targetMedia, 1, validLabel);
        }
        /// <summary>
        /// Same sequence as WriteDvdVideoToDisc for a BDMV folder, with no certificate folder and
        /// no image file.
        /// </summary>
        unsafe public int WriteBdToDisc(int deviceNo, string path, bool fullspeed
            , string validLabel, bool noLayerOptim, avDiscBookTypeM discBookType)
        {
            avDevHandleStruct* dh;
            avMediaType MediaType;
            int MediaEmpty;
            var err = PrepareForWriting(deviceNo, &dh, &MediaType, &MediaEmpty
                , fullspeed, noLayerOptim ? 1 : 0, (avDiscBookType)discBookType, false);
            if (err != 0) return err;

            err = CreateBdVol(path, null, null, dh, MediaType, MediaEmpty, validLabel);
            if (err != 0) return err;

            int dummy;
            var wrErr = WriterWrapper.avGetTotalSize(dh, MediaType, &dummy);
            if (wrErr != avErr.avNoErr) return MapErr(wrErr, WriterPInvoke.avGetTotalSize);

            wrErr = WriterWrapper.avActiveDriveWrite(dh, MediaType, MediaEmpty);
            if (wrErr != avErr.avNoErr) return MapErr(wrErr, WriterPInvoke.avActiveDriveWrite);

            return 0;
        }
        /// <summary>
        /// Image-only counterpart of WriteBdToDisc, with the same null-handle, empty-medium
        /// convention as WriteDvdVideoToImage.
        /// </summary>
        unsafe public int WriteBdToImage(string path, string isoFilename, avMediaTypeM targetMedia, string validLabel)
        {
            return CreateBdVol(path, null, isoFilename, default(avDevHandleStruct*),
                (avMediaType)targetMedia, 1, validLabel);
        }
        /// <summary>
        /// Writes an existing image file directly, with no authoring job; the path is held because
        /// the library receives it as a C string.
        /// </summary>
        unsafe public int WriteIsoImage(int deviceNo, string isoFilename, bool fullspeed
            , bool noLayerOptim, avDiscBookTypeM discBookType)
        {
            avDevHandleStruct* dh;
            avMediaType MediaType;
            int MediaEmpty;
            var err = PrepareForWriting(deviceNo, &dh, &MediaType, &MediaEmpty
                , fullspeed, noLayerOptim ? 1 : 0, (avDiscBookType)discBookType, false);
            if (err != 0) return err;

            var wrErr = WriterWrapper.avActiveDriveWriteImage(dh, MediaType, Hold(isoFilename), 0);
            if (wrErr != avErr.avNoErr) return MapErr(wrErr, WriterPInvoke.avActiveDriveWriteImage);

            return 0;
        }
        #region WriterInterfaceGeneric
        // The burn dialog's native writer: its drives, the medium, erasing and writing run through the
        // methods above (discs written at up to 8x, not full speed); GetCurrentProgress goes to the window
        // while a call runs; Abort is the SDK's avAbort.
        List<string> devices;
        /// <summary>
        /// A drive name from devices; Device maps it back to the library's index.
        /// </summary>
        string selectedDevice;
        /// <summary>
        /// Set by Abort, which may come from another thread while Run waits; Run reads it after the
        /// worker ends.
        /// </summary>
        volatile bool aborted;

        /// <summary>
        /// Used as the prefix of the IOException messages thrown by Blank and Run.
        /// </summary>
        public override string Name => "Writer";

        /// <summary>
        /// Initialises with verify on, checksum 0 and no defect management, names every drive by
        /// index and selects the first. It returns false when Init fails or no drive is found.
        /// </summary>
        public override bool Setup()
        {
            if (Init(true, 0, false) != 0)
                return false;
            devices = Enumerable.Range(0, Math.Max(0, GetDevices())).Select(GetDeviceName).ToList();
            selectedDevice = devices.FirstOrDefault();
            return devices.Count > 0;
        }

        /// <summary>
        /// Empty until Setup has filled the list.
        /// </summary>
        public override List<string> Devices => devices ?? new List<string>();

        public override string SelectedDevice { get => selectedDevice; set => selectedDevice = value; }

        /// <summary>
        /// An unknown or null selection makes IndexOf return -1, clamped to 0, the first drive;
        /// with duplicate names the first match wins.
        /// </summary>
        int Device => Math.Max(0, Devices.IndexOf(SelectedDevice));

        /// <summary>The open project's media info on the medium's capacity; null without a project or medium.</summary>
        public override TORBENIX.Authoring.MediaInfo GetMediaInfo()
        {
            // With no open project, or a failed query (null Status), there is no media info;
            // otherwise the medium's size in MB is passed on.
            MediaInfo medium = TORBENIX.Projects.ProjectManager.Current == null ? default(MediaInfo) : (MediaInfo)GetMediaInfo(Device);
            return medium.Status == null ? null : ProjectMediaInfo(medium.Size);
        }

        public override void Abort()
        {
            // The flag is set before the native abort so that Run, once the worker returns,
            // reports Cancelled instead of treating the returned code as a failure.
            aborted = true;
            WriterWrapper.avAbort();
        }

        /// <summary>
        /// IntPtr.Zero is passed as the progress window handle.
        /// </summary>
        public override bool EraseDisk() => EraseDisk(IntPtr.Zero);

        /// <summary>
        /// Minimal erase, as for discs already formatted; EraseDiskFull below erases the whole
        /// disc.
        /// </summary>
        public override bool EraseDisk(IntPtr progressHandle) => Start() && Run(progressHandle, false, () => EraseDisk(Device, avEraseModeM.DiscMinimally));

        public override bool EraseDiskFull(IntPtr progressHandle) => Start() && Run(progressHandle, false, () => EraseDisk(Device, avEraseModeM.Disc));

        /// <summary>Writes the disc folder (VIDEO_TS or BDMV inside) to the disc.</summary>
        public override bool Write(string folder, IntPtr progressHandle)
        {
            // A BDMV subfolder selects Blu-ray authoring, otherwise DVD-Video. Run is told an
            // image is built first, so scanning fills 0 to 50 percent and writing fills 50 to 100.
            // Speed is capped at 8x or the drive's maximum, whichever is lower.
            bool bd = Directory.Exists(Path.Combine(folder, "BDMV"));
            return Blank() && Run(progressHandle, true, () => bd ? WriteBdToDisc(Device, folder, false, Label(folder), false, avDiscBookTypeM.avDBT_Default)
                : WriteDvdVideoToDisc(Device, folder, false, Label(folder), false, avDiscBookTypeM.avDBT_Default));
        }

        public override bool WriteImage(string isoName, IntPtr progressHandle)
        {
            // No authoring step, so progress is posted as a single phase.
            return Blank() && Run(progressHandle, false, () => WriteIsoImage(Device, isoName, false, false, avDiscBookTypeM.avDBT_Default));
        }

        public override bool WriteDVD(string folder, IntPtr progressHandle) => Write(folder, progressHandle);

        /// <summary>Makes the ISO image of the disc folder (VIDEO_TS or BDMV inside).</summary>
        public override bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle)
        {
            // Only resets the abort flag, since no disc is involved; BDMV content targets BD-R and
            // anything else DVD+R.
            bool bd = Directory.Exists(Path.Combine(videoTsFolder, "BDMV"));
            return Start() && Run(progressHandle, false, () => bd ? WriteBdToImage(videoTsFolder, imagePath, avMediaTypeM.BdRSR, Label(videoTsFolder))
                : WriteDvdVideoToImage(videoTsFolder, imagePath, avMediaTypeM.DvdPlusR, Label(videoTsFolder)));
        }

        static string Label(string folder)
        {
            // Example: "D:\\Movies\\Holiday\\" becomes "Holiday" once trailing separators are
            // trimmed; a name of 40 characters keeps its first 32.
            string name = Path.GetFileName(folder.TrimEnd('/', '\\'));
            return name.Substring(0, Math.Min(32, name.Length));
        }

        // a call starts unaborted
        bool Start() => !(aborted = false);

        // a rewritable disc holding data is erased first; false when aborted
        bool Blank()
        {
            // Resets the abort flag before the media check, so a previous Abort does not carry
            // over.
            Start();
            // A failed media query leaves Status null; that failure is thrown with the library's
            // message.
            MediaInfo medium = (MediaInfo)GetMediaInfo(Device);
            if (medium.Status == null)
                throw new IOException(Name + ": " + GetLastError().Msg);
            // Empty media and non-rewritable discs return true at once. Any other disc is
            // minimally erased without a progress window, and the write goes on only if that erase
            // returned 0 and was not aborted.
            return medium.Status.Contains("avMS_Empty") || medium.Status.Contains("None Rewritable") || Run(IntPtr.Zero, false, () => EraseDisk(Device, avEraseModeM.DiscMinimally));
        }

        // Runs a Writer call on a thread of its own, posting the progress to the window meanwhile (where
        // an image is built first, that is the first half); false when aborted, a failure thrown.
        bool Run(IntPtr progressHandle, bool built, Func<int> call)
        {
            // result is written by the worker and read only after Join has returned true. posted
            // is the highest percent already sent, so progress never goes backwards and the same
            // value is not sent twice.
            int result = 0, posted = 0;
            Thread worker = new Thread(() => result = call());
            worker.Start();
            while (!worker.Join(100))
            {
                avProgress now = GetCurrentProgress();
                // The cast applies before the division. Examples: a build writing at 41.7 gives 50
                // + 41/2 = 70; scanning at 60 gives 30; a plain write at 41.7 gives 41.
                int percent = now.State == avProgressState.avSTO_ScanningFile ? (int)now.Progress / 2 : built ? 50 + (int)now.Progress / 2 : (int)now.Progress;
                // Capped at 99, so 100 is posted only after the call succeeds.
                if (now.State != avProgressState.avSTO_NotSpecified && Math.Min(99, percent) > posted)
                    PostProgress(progressHandle, posted = Math.Min(99, percent), Working);
            }
            // The abort flag is checked before the result, so an aborted call returns false with
            // Cancelled even if the library returned an error code.
            if (aborted)
                PostProgress(progressHandle, posted, Cancelled);
            else if (result != 0)
            {
                PostProgress(progressHandle, posted, Failed);
                // Failed is posted first so the window shows the outcome, then the library's last
                // message is thrown.
                throw new IOException(Name + ": " + GetLastError().Msg);
            }
            else
                PostProgress(progressHandle, 100, Done);
            return !aborted;
        }
        #endregion WriterInterfaceGeneric

        /// <summary>
        /// Runs the marshalling helper's initialisation before any other call on this instance.
        /// </summary>
        public Writer() { WriterMarshalling.WriterInitialize(false); }
        protected virtual void Dispose(bool disposing)
        {
            // Frees every string Hold kept and clears the list, so a second Dispose frees nothing
            // twice.
            foreach (var p in held) Marshal.FreeHGlobal(p);
            held.Clear();
        }
        /// <summary>
        /// Frees the held strings and suppresses finalization.
        /// </summary>
        public override void Dispose()// Implement IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

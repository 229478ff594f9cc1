// Stand-in for the native optical-disc writing SDK: its enums, structs and callback (see Drive.cs).
namespace WriterNative
{
    /// <summary>Result of every av* call: 0 is success, 1 a harmless "nothing to do", errors are negative.</summary>
    public enum avErr
    {
        avNoErr = 0, avNothingToDo = 1,
        avNoInit = -1, avInvalidParameter = -2, avInvalidHandle = -3, avUnknownDevice = -4, avTrayOpen = -5,
        avNoMedium = -6, avMediumNotBlank = -7, avMediumNotRewritable = -8, avNotEnoughSpace = -9,
        avFolderNotFound = -10, avFileNotFound = -11, avAuthoringFailed = -12, avNotPrepared = -13,
        avAuthorizationDenied = -14, avVerifyFailed = -15, avWriteFailed = -16, avAborted = -17,
    }

    /// <summary>Media types, numbered as Writer.avMediaTypeM.</summary>
    public enum avMediaType
    {
        Unknown = 0, CdRom = 1, CdR = 2, CdRW = 3, DvdRom = 4, DvdR = 5, DvdRW = 6, DvdRam = 7, DvdPlusR = 11,
        DvdPlusRW = 12, DvdROW = 13, DvdPlusRDL = 18, DvdRDLSR = 20, DvdRDLJR = 21, BdRom = 30, BdRSR = 31, BdRam = 33,
        HdDvdRom = 40, HdDvdR = 41, HdDvdRam = 44,
    }

    public enum avDiscBookType { avDBT_DontCare = 0, avDBT_Default = 1, avDBT_Rom = 2, avDBT_Genuine = 3 }

    public enum avMediaState { avMS_Empty, avMS_AppendableEmpty, avMS_AppendableNotEmpty, avMS_Complete, avMS_NotDetermined }

    public enum avFsDefectMngmt { avNoFsDefectMngmt, avUseFsDefectMngmt }

    public enum avSoftDefectMngmt { avNoSoftDefectMngmt, avUseSoftDefectMngmt }

    public enum avDeviceGroup { avDgg_All, avDgg_Active }

    public enum avCtrlCmd { avCC_OpenTray = 1, avCC_CloseTray = 2, avCC_ResetLockCounter = 3, avCC_CloseTrayQuick = 4 }

    public enum avEraseMode { avEM_Disc = 0, avEM_DiscMinimally = 1 }

    /// <summary>The running operation, numbered as Writer.avProgressState (avCurrentOperationProgressC writes it as an int).</summary>
    internal enum avOperation
    {
        avSTO_NotSpecified, avSTO_Writing, avSTO_ScanningFile, avSTO_Finalising, avSTO_Formatting, avSTO_Erasing,
        avSTO_Verifying, avSTO_Reading,
    }

    /// <summary>Handle of a drive, handed out by avGetDeviceHandle.</summary>
    public struct avDevHandleStruct { public int DeviceNo; }

    /// <summary>The library's global settings; each field is kept in the drive folder as Setting.&lt;name&gt;.</summary>
    public struct avGlobalSettings
    {
        public int VerifyAfterWriting;
        public int CDCommonSubHeaderChannel1, CDCommonSubHeaderChannel2, CDCommonSubHeaderChannel3;
        public int CDImagesSubHeaderChannel1, CDImagesSubHeaderChannel2, CDImagesSubHeaderChannel3;
        public long RedumpChecksum;
        public int MaxVideoCDBitRate, DVDVideoMaxBitrate, UseIsoModeForBdDvdCd;
        public avFsDefectMngmt FsDefectMngmt;
        public int SoftDefectSla1PctRatio, SoftDefectThresholdCounter, SoftDefectThresholdPctRatio;
    }

    /// <summary>Called once by each authoring job before it is queued; any answer but 0 refuses the job.</summary>
    public delegate int avAuthorizationRoutine();
}

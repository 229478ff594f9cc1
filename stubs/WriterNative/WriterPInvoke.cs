// Stand-in for the native optical-disc writing SDK: the names of its functions as C strings, for error reports.
using System.Runtime.InteropServices;

namespace WriterNative
{
    public static unsafe class WriterPInvoke
    {
        static sbyte* N(string name) => (sbyte*)Marshal.StringToHGlobalAnsi(name);

        public static readonly sbyte* avWrEnqC_BdSimpleAuthoring = N(nameof(avWrEnqC_BdSimpleAuthoring));
        public static readonly sbyte* avWrEnqC_DvdVideoSimpleAuthoring = N(nameof(avWrEnqC_DvdVideoSimpleAuthoring));
        public static readonly sbyte* avSetUseDefectMngmtC = N(nameof(avSetUseDefectMngmtC));
        public static readonly sbyte* avGetDeviceHandle = N(nameof(avGetDeviceHandle));
        public static readonly sbyte* avGetMediaType = N(nameof(avGetMediaType));
        public static readonly sbyte* avCheckMedia = N(nameof(avCheckMedia));
        public static readonly sbyte* avWriteMethodForDisc = N(nameof(avWriteMethodForDisc));
        public static readonly sbyte* avDiscApplyChanges = N(nameof(avDiscApplyChanges));
        public static readonly sbyte* avSetMaxWriteSpeedEx = N(nameof(avSetMaxWriteSpeedEx));
        public static readonly sbyte* avGetDiscBookType = N(nameof(avGetDiscBookType));
        public static readonly sbyte* avGetMaxSpeeds = N(nameof(avGetMaxSpeeds));
        public static readonly sbyte* avNewGlobalSettings = N(nameof(avNewGlobalSettings));
        public static readonly sbyte* avDataSettingsSetVerifyAfterWritingC = N(nameof(avDataSettingsSetVerifyAfterWritingC));
        public static readonly sbyte* avDataSettingsSetCDCommonSubHeaderChannelNumbers = N(nameof(avDataSettingsSetCDCommonSubHeaderChannelNumbers));
        public static readonly sbyte* avDataSettingsSetCDImagesSubHeaderChannelNumbers = N(nameof(avDataSettingsSetCDImagesSubHeaderChannelNumbers));
        public static readonly sbyte* avDataSettingsSetRedumpChecksumC = N(nameof(avDataSettingsSetRedumpChecksumC));
        public static readonly sbyte* avDataSettingsSetMaxVideoCDBitRate = N(nameof(avDataSettingsSetMaxVideoCDBitRate));
        public static readonly sbyte* avDataSettingsSetDVDVideoMaxBitrate = N(nameof(avDataSettingsSetDVDVideoMaxBitrate));
        public static readonly sbyte* avDataSettingsSetUseIsoModeForBdDvdCd = N(nameof(avDataSettingsSetUseIsoModeForBdDvdCd));
        public static readonly sbyte* avInitLibraryC = N(nameof(avInitLibraryC));
        public static readonly sbyte* avGetAllGlobalSettings = N(nameof(avGetAllGlobalSettings));
        public static readonly sbyte* avFsSetDefectMngmt = N(nameof(avFsSetDefectMngmt));
        public static readonly sbyte* avSoftDefectMngmtSetSla1PctRatio = N(nameof(avSoftDefectMngmtSetSla1PctRatio));
        public static readonly sbyte* avSoftDefectMngmtSetThresholdCounter = N(nameof(avSoftDefectMngmtSetThresholdCounter));
        public static readonly sbyte* avSoftDefectMngmtSetThresholdPctRatio = N(nameof(avSoftDefectMngmtSetThresholdPctRatio));
        public static readonly sbyte* avSetAllGlobalSettings = N(nameof(avSetAllGlobalSettings));
        public static readonly sbyte* avWrSetisOnTheFlyVerifingResultsGood = N(nameof(avWrSetisOnTheFlyVerifingResultsGood));
        public static readonly sbyte* avFreeGlobalSettings = N(nameof(avFreeGlobalSettings));
        public static readonly sbyte* avGetNumberOfDevices = N(nameof(avGetNumberOfDevices));
        public static readonly sbyte* avGetDeviceInformationNameC = N(nameof(avGetDeviceInformationNameC));
        public static readonly sbyte* avGetTotalSize = N(nameof(avGetTotalSize));
        public static readonly sbyte* avGetMediaState = N(nameof(avGetMediaState));
        public static readonly sbyte* avIsDiscUnFinalized = N(nameof(avIsDiscUnFinalized));
        public static readonly sbyte* avGetBookmark = N(nameof(avGetBookmark));
        public static readonly sbyte* avGetDiscInformationC = N(nameof(avGetDiscInformationC));
        public static readonly sbyte* avCurrentOperationProgressC = N(nameof(avCurrentOperationProgressC));
        public static readonly sbyte* avControlDeviceTrayCheckDisc = N(nameof(avControlDeviceTrayCheckDisc));
        public static readonly sbyte* avControlDeviceTray = N(nameof(avControlDeviceTray));
        public static readonly sbyte* avEraseDiskStepOne = N(nameof(avEraseDiskStepOne));
        public static readonly sbyte* avEraseDiskStepTwo = N(nameof(avEraseDiskStepTwo));
        public static readonly sbyte* avActiveDriveWrite = N(nameof(avActiveDriveWrite));
        public static readonly sbyte* avActiveDriveWriteImage = N(nameof(avActiveDriveWriteImage));
    }
}

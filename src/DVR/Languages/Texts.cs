/*
 * Supplies the localized texts shown when a support request fails: headlines, message,
 * cancellation notice and hint. Each property is looked up through Language.GetString anew on
 * every read, with a key identical to the property's name.
 */
using HS.Services;

namespace DVR.Languages
{
    public static class Texts
    {
        public static string ErrorUploadSupportRequest => Language.GetString("ErrorUploadSupportRequest");
        public static string SupportRequestErrorHeadlineHuman => Language.GetString("SupportRequestErrorHeadlineHuman");
        public static string SupportRequestErrorHeadlineDevice => Language.GetString("SupportRequestErrorHeadlineDevice");
        public static string SupportRequestErrorMessage => Language.GetString("SupportRequestErrorMessage");
        public static string SupportRequestHumanErrorCancelled => Language.GetString("SupportRequestHumanErrorCancelled");
        public static string SupportRequestHumanErrorCancelledHint => Language.GetString("SupportRequestHumanErrorCancelledHint");
    }
}

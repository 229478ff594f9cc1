namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public class GetLicenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetLicenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public LicenceResponse[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenceResponse[])(this.results[0]));
            }
        }
    }
}

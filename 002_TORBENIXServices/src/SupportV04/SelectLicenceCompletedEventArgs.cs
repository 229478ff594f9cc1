namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public class SelectLicenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal SelectLicenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public ResponseInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResponseInfo)(this.results[0]));
            }
        }
    }
}

namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public class SendUserSetUpCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal SendUserSetUpCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public StringResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StringResponse)(this.results[0]));
            }
        }
    }
}

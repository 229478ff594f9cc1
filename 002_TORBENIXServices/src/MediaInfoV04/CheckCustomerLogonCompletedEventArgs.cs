namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public class CheckCustomerLogonCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal CheckCustomerLogonCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public UserResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserResponse)(this.results[0]));
            }
        }
    }
}

namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public class GetAuthoringResponseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal GetAuthoringResponseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public MediaResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MediaResponse)(this.results[0]));
            }
        }
    }
}

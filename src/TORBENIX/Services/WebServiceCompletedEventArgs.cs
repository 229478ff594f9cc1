namespace TORBENIX.Services
{
	/// <summary>
	/// The end of an asynchronous web service call: its result, error or cancellation
	/// </summary>
	/// <typeparam name="T">Type of the call's result</typeparam>
	public class WebServiceCompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs
	{
		private readonly object[] results;

		internal WebServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <summary>
		/// The result; throws the call's error when it failed or was cancelled
		/// </summary>
		public T Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return (T)results[0];
			}
		}
	}
}

/// <summary>
/// Binds a REST request of type T and an error of type E to the task lifecycle. doTask creates a
/// new request and error on each run. setupRequest sends a transport failure to setFatalError with
/// the request's first error, and a request failure to onRequestFail. A success goes to
/// onRequestSuccess, which records the first error's name as a minor error and then reports
/// success.
/// </summary>
public class TaskRequest<T, E> : Task where T : RestRequest, new() where E : ErrorRequest, new()
	{
		public T request;

		// Error management :
		protected E error;

		public TaskRequest()
		{
			request = new T();
			error = new E();
		}

		protected override void doTask()
		{
			base.doTask();

			request = new T();
			error = new E();
		}


		protected virtual void setupRequest()
		{
			request.onWWWFail += ( (o) => {
				setFatalError(request.getFirstError());
			});

			request.onRequestFail += ( (o) => {
				onRequestFail();
			});


			request.onRequestSuccess += ((o) => {
				onRequestSuccess();
			});
		}

		protected virtual void onRequestFail()
		{
			setFatalError(error.setName(request.getFirstError().name));
		}

		protected virtual void onRequestSuccess()
		{
			setMinorError(error.setName(request.getFirstError().name));
			taskSucceeded();
		}

		void handleWWWFail(RestRequest obj)
		{
			setFatalError(request.getFirstError());
		}

		private void handleRequestFail(RestRequest obj)
		{
			onRequestFail();
		}

		private void handleRequestSuccess(RestRequest obj)
		{
			onRequestSuccess();
		}
	}

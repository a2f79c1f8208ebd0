/// <summary>
/// Base of the tasks an AuthEngine holds as taskLogin (login by mail or Facebook, account creation).
/// </summary>
public abstract class TaskAccountLogin : Task
{
	public AuthEngine service;
	public DataObject args;
	public RestRequestAccount request;

	// Error management :
	protected ErrorRequest error;

	/// <summary>
	/// Call once per run: each run sends a new request, wired as TaskRequest.setupRequest does.
	/// </summary>
	protected void setupRequest(RestRequestAccount _request, ErrorRequest _error)
	{
		request = _request;
		error = _error;
		request.onWWWFail += (o) => setFatalError(request.getFirstError());
		request.onRequestFail += (o) => setFatalError(error.setName(request.getFirstError().name));
		request.onRequestSuccess += (o) =>
		{
			setMinorError(error.setName(request.getFirstError().name));
			taskSucceeded();
		};
	}
}

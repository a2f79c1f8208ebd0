/// <summary>
/// Sends an account refresh request; it adds no fields of its own.
/// </summary>
public class TaskAccountRefresh : TaskSecure<RestRequestAccountRefresh, ErrorRequestAccountRefresh>
{
	protected override void doTask()
	{
		base.doTask();

		setupRequest();
		request.execute();
	}
}

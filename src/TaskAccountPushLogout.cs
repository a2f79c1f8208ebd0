/// <summary>
/// Sends a push logout request; it adds no fields of its own.
/// </summary>
public class TaskAccountPushLogout : TaskSecure<RestRequestAccountPushLogout, ErrorRequestAccountPush>
{
	protected override void doTask()
	{
		base.doTask();

		setupRequest();
		request.execute();
	}
}

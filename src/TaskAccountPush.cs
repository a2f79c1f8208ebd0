/// <summary>
/// Sends the push id given to SetPushId, which must be called before the task runs, as doTask reads
/// it then.
/// </summary>
public class TaskAccountPush : TaskSecure<RestRequestAccountPush, ErrorRequestAccountPush>
{
	private string pushId;

	public void SetPushId(string _pushId)
	{
		pushId = _pushId;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("pushID", pushId);
		setupRequest();
		request.execute();
	}
}

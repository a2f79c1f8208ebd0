/// <summary>
/// Sends the given email as the email field of one request; built on TaskRequest rather than
/// TaskSecure.
/// </summary>
public class TaskPwRecovery : TaskRequest<RestRequestAccountPwRecovery, ErrorRequestAccountPwRecovery>
{
	private string email;

	public TaskPwRecovery(string _email)
	{
		email = _email;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("email", email);
		setupRequest();
		request.execute();
	}
}

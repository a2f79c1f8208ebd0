using System.Collections.Generic;

public class TaskAccountCreateEmail : TaskAccountLogin
{
	private Dictionary<string, string> data;

	public TaskAccountCreateEmail(Dictionary<string, string> _data)
	{
		data = _data;
	}

	protected override void doTask()
	{
		base.doTask();

		// The keys are the field names: email, password, nickname and data[...].
		setupRequest(new RestRequestAccountCreateEmail(), new ErrorRequestAccountCreateEmail());
		request.addFields(data);
		request.execute();
	}
}

/*
 * Sends account changes from a key-value dictionary as one update request; a nickname that already
 * exists comes back as a minor error, not a failure.
 */
using System.Collections.Generic;

public class TaskAccountUpdate : TaskSecure<RestRequestAccountUpdate, ErrorRequestAccountUpdate>
{
	private Dictionary<string, string> data;

	public TaskAccountUpdate(Dictionary<string, string> _data)
	{
		data = _data;
	}

	protected override void doTask()
	{
		base.doTask();

		// Sent as data[key] fields.
		request.addField("data", data);
		setupRequest();
		request.execute();
	}
}

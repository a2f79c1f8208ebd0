/*
 * Sends the ids in fbIds as the fbIDs field of one request; fields are added first, then
 * setupRequest wires it and execute sends it.
 */
using System.Collections.Generic;

public class TaskAccountFriendGet : TaskSecure<RestRequestAccountFriendGet, ErrorRequestAccountFriendGet>
{
	private List<long> fbIds;

	public TaskAccountFriendGet(List<long> _fbIds)
	{
		fbIds = _fbIds;
	}

	protected override void doTask()
	{
		base.doTask();

		// Sent as fbIDs[0], fbIDs[1], ...
		request.addField("fbIDs", fbIds);
		setupRequest();
		request.execute();
	}
}

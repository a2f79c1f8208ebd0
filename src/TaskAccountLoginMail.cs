/*
 * Logs in by mail: sets up a new request, then adds email, password and the args' data dictionary,
 * and sends it.
 */
using System.Collections.Generic;

public class TaskAccountLoginMail : TaskAccountLogin
{
	protected override void doTask()
	{
		base.doTask();

		// Must come before addField, since here setupRequest creates the request the fields go to.
		setupRequest(new RestRequestAccountLoginEmail(), new ErrorRequestAccountLoginEmail());
		request.addField("email", args.getString("email"));
		request.addField("password", args.getString("password"));
		request.addField("data", args.data["data"] as Dictionary<string, string>);
		request.execute();
	}
}

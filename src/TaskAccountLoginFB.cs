using System.Collections.Generic;

public class TaskAccountLoginFB : TaskAccountLogin
{
	protected override void doTask()
	{
		base.doTask();

		// The Facebook login comes first: it gives the token and the "me" data sent here.
		service.connectService((err) =>
		{
			if (err.name != "none")
			{
				setFatalError(err);
				return;
			}

			setupRequest(new RestRequestAccountLoginFB(), new ErrorRequestAccountLoginFB());
			request.addField("fbToken", service.getCognitoToken());
			foreach (string key in new[] { "id", "first_name", "name", "email" })
				request.addField("data[" + key + "]", service.data.getString(key));
			request.addField("data", args.data["data"] as Dictionary<string, string>);
			request.execute();
		});
	}
}

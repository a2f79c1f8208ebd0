/*
 * Sends a token with extra fields in one request: the token goes in fbToken and each dataParams
 * entry is added under its own key, then setupRequest wires the request and execute sends it.
 */
using System.Collections.Generic;

public class TaskAccountsLoginAssociateFB : TaskSecure<RestRequestAccountLoginAssociateFB, ErrorRequestAccountAssociateFB>
{
	private string fbToken;
	private Dictionary<string, string> dataParams;

	public TaskAccountsLoginAssociateFB(string _fbToken, Dictionary<string, string> _dataParams)
	{
		fbToken = _fbToken;
		dataParams = _dataParams;
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("fbToken", fbToken);
		// The keys are already field names, e.g. data[facebook_id].
		request.addFields(dataParams);
		setupRequest();
		request.execute();
	}
}

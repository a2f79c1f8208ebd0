/*
 * Adds authentication to requests by sending the current access token and identity ID on every
 * run. If a request fails with INVALID_TOKEN, the stored token is emptied and one token refresh is
 * tried. If the refresh succeeds, doTask runs again from the start with a fresh request.
 */
using UnityEngine;
using QuadaTix.Framework;

public class TaskSecure<T, E> : TaskRequest<T, E> where T : RestRequest, new() where E : ErrorRequest, new()
{
	private int nbTryRefreshToken;

	public TaskSecure()
	{
		nbTryRefreshToken = 0;

		request.minorErrors.Add("INVALID_TOKEN");
	}

	protected override void doTask()
	{
		base.doTask();

		request.addField("accessToken", MonoSingleton<AuthManager>.Instance.engine.getToken());
		request.addField("cognitoID", MonoSingleton<CognitoManager>.Instance.CognitoId.getIdentityID());
	}

	bool checkToken()
	{
		if (request.getFirstError().name == "INVALID_TOKEN")
		{
			return false;
		}
		return true;
	}

	protected override void onRequestFail()
	{
		if (!checkToken())
		{
			MonoSingleton<CognitoManager>.Instance.CognitoId.MakeTokenEmpty();
			// After one refresh, a second INVALID_TOKEN falls through to the normal failure, and
			// so does a failed refresh, which re-enters this method.
			if (nbTryRefreshToken >=1)
			{
				base.onRequestFail();
			}
			else
			{
				refreshToken();
			}
		}
		else
		{
			base.onRequestFail();
		}
	}

	void refreshToken()
	{
		nbTryRefreshToken++;

		MonoSingleton<AuthManager>.Instance.refreshToken((error) =>
		{
			if (error.name == "none")
			{
				// doTask is virtual, so the subclass override re-adds its fields, wires handlers
				// and executes again.
				doTask();
			}
			else
			{
				onRequestFail();
			}
		});
	}
}

/*
 * Base for the platform achievement back ends. Every operation is a virtual no-op and isSignedIn
 * reports false. Subclasses report sign-in results through the two protected helpers, which raise
 * the matching event only when a handler is attached.
 */
using System;

public class AchievementEngine
{
	public event Action onAuthenticateSucceded;
	public event Action onAuthenticateFailed;

	public AchievementEngine()
	{
	}

	public virtual void authenticate()
	{
	}

	protected virtual void authenticateSucceeded()
	{
		if (this.onAuthenticateSucceded != null)
		{
			this.onAuthenticateSucceded();
		}
	}

	protected virtual void authenticateFailed()
	{
		if (this.onAuthenticateFailed != null)
		{
			this.onAuthenticateFailed();
		}
	}

	public virtual void unlock(AchievementObject achievement)
	{
	}

	public virtual void reset(string achievement)
	{
	}

	public virtual void reset()
	{
	}

	public virtual void showAchievementUI()
	{
	}

	public virtual void showLeaderboardUI(string id)
	{
	}

	public virtual bool isSignedIn()
	{
		return false;
	}

	public virtual void signOut()
	{
	}

	public virtual void SetLeaderboardScore(string id, int value)
	{
	}
}

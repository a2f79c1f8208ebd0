/*
 * Declares the login and account contract; the login, registration and recovery methods return
 * task objects rather than direct results.
 */
using System.Collections.Generic;

public interface IAuthService
{
	void Init();
	TaskAccountLogin TryAutoLogin();
	TaskAccountLogin LoginFacebook();
	/// <summary>
	/// The optional parameters default to -1 and true when a caller omits them.
	/// </summary>
	void AssociateFacebook( long facebookIdBeforeLogin = -1, bool doAssociateRequest = true );
	TaskAccountLogin LoginMail( string email, string password );
	TaskAccountCreateEmail Register( Dictionary<string, string> data, bool silent = false );
	TaskPwRecovery RecoveryPw( string email );
	void Logout();
	void ResetTutorials();
}

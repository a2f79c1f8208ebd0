/*
 * Exposes the current user's data through ICurrentUserModel by reading it live from
 * UserService.CurrentUser on every access, so it never holds its own copy. The setters of the
 * object properties do nothing, so assigning to them is ignored. Nickname, Email and Password pass
 * writes on to the user's setter methods. Any access while CurrentUser is null fails.
 */
using UnityEngine;

public class CurrentUserModel : ICurrentUserModel
{
    #region Injections

    [Inject]
    public IUserService UserService { get; set; }		

    #endregion

    #region User Stuff				

    public UserAchievements	Achievements {
        get{
            return this.UserService.CurrentUser.achievements;
        }
        // An empty setter: an assigned value is dropped, and the getter keeps returning the user's
        // own object.
        set{}
    }

    public UserCurrency currency{
        get{
            return this.UserService.CurrentUser.currency;
        }
        set{}
    }

    public UserChallenges challenges{
        get{
            return this.UserService.CurrentUser.challenges;
        }
        set{}
    }

    public UserProfile profile{
        get{
            return this.UserService.CurrentUser.profile;
        }
        set{}
    }

    public UserInApp	InApp {
        get{
            return this.UserService.CurrentUser.inApp;
        }
        set{}
    }

    public string	Nickname{
		get{
			return	this.UserService.CurrentUser.getNickname();
		}set{
			this.UserService.CurrentUser.setNickname(value);
		}
	}

	public string	Email			{
		get{
			return	this.UserService.CurrentUser.getEmail();
		}set{
			this.UserService.CurrentUser.setEmail(value);
		}
	}

	public string	Password		{
		get{
			return	this.UserService.CurrentUser.getPassword();
		}set{
			this.UserService.CurrentUser.setPassword(value);
		}
	}

    /// <summary>
    /// Reads the Facebook id from the user; assigning a value has no effect.
    /// </summary>
    public long 	FacebookID		{
        get{
            return	this.UserService.CurrentUser.GetFacebookId();
        }set{
            //Not used
        }
    }

	#endregion
}

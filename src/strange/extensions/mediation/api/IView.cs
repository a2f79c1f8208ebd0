using UnityEngine;

namespace strange.extensions.mediation.api
{
	/// <summary>
	/// requiresContext and registeredWithContext are settable, while autoRegisterWithContext is
	/// get-only on this interface.
	/// </summary>
	public interface IView
	{
		// Since views are auto-instantiated, there is no way to inject into their constructor.
		// Allowing the view to be instantiated before injection resulted in a transient unsafe state, because
		// values were not yet filled. For this reason, IView instances are paused briefly until their
		// context is set.
		bool requiresContext { get; set;}

		// This flag says that the view has been alerted to registration with contextView.
		bool registeredWithContext { get; set;}

		// If this flag is false, the view won't attempt to auto-register itself during the GameObject Awake/Destroy
		bool autoRegisterWithContext { get;}
	}
}

/*
 * Base for joker commands. It checks whether the signalled joker type is this command's own. It
 * charges one unit of the joker resource unless the user has premium. It reports the change in
 * resources and then runs the subclass's Activate.
 */
using strange.extensions.command.impl;

namespace QuadaTix.Framework
{
	public abstract class UseJokerCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// Subclass constructors set the resource that is charged, together with the joker type
		/// this command answers to.
		/// </summary>
		public ResourceType JokerResource;

		[Inject]
		public UserUpdatedResourcesSignal UserUpdatedResources { get; set; }

		public JokerType MyJokerType {get;set;}

		protected Game Game
		{
			get 
			{
				return CurrentGameModel.Instance.GetGame();
			}
		}

		/// <summary>
		/// A command whose own type differs from the passed type does nothing and charges nothing.
		/// </summary>
		public void Check(JokerType curJokerType)
		{
			if(curJokerType != MyJokerType) return;
			// For users without premium, decrease is tried; when it reports failure, the joker is
			// not used and no signals fire. Premium users are never charged.
			if(!MonoSingleton<UserManager>.Instance.currentUser.profile.HasPremium() && !MonoSingleton<UserManager>.Instance.currentUser.currency.decrease(JokerResource, 1)) return;

			UserUpdatedResources.Dispatch();
			Activate();			
		}

		public abstract void Activate();
	}
}

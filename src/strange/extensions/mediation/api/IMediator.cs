using UnityEngine;

namespace strange.extensions.mediation.api
{
	/// <summary>
	/// PreRegister runs before OnRegister, so dependencies it guards are ready when the mediator
	/// activates.
	/// </summary>
	public interface IMediator
	{
		// A Unity GameObject containing the view.
		GameObject contextView { get; set;}

		/// <summary>
		/// Called before a mediator is registered to safe-guard any dependencies
		/// </summary>
		void PreRegister();

		/// <summary>
		/// Called when the view is registered and the mediator is activated
		/// </summary>
		void OnRegister();

		/// <summary>
		/// Called when the mediator is removed from the view registry
		/// </summary>
		void OnRemove();
	}
}

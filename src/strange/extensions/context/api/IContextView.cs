using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.api;

namespace strange.extensions.context.api
{
	/// <summary>
	/// The ContextView is the root object mediating an entire context.
	/// </summary>
	public interface IContextView: IView
	{
		/// <summary>
		/// The context contained within the associated IContextView instance
		/// </summary>
		IContext context { get; set; }
	}
}

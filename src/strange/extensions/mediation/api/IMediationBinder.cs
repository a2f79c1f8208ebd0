using UnityEngine;
using strange.framework.api;

namespace strange.extensions.mediation.api
{
	/// <summary>
	/// Views bound here must be MonoBehaviours because of the BindView&lt;T&gt; constraint; Trigger
	/// is usually left to the framework.
	/// </summary>
	public interface IMediationBinder: IBinder
	{
		/// <summary>
		/// Trigger a mediation event.
		/// It's not recommended to invoke Trigger directly.
		/// </summary>
		/// <param name="evt">The MediationEvent being triggered</param>
		/// <param name="view">The view that was hooked and triggered the MediationEvent.</param>
		void Trigger(MediationEvent evt, IView view);

		/// <summary>
		/// Bind a view explicitly
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		IMediationBinding BindView<T>() where T:MonoBehaviour;
	}
}

using strange.framework.api;

namespace strange.extensions.mediation.api
{
	/// <summary>
	/// ToMediator returns IMediationBinding, so binding calls can be chained.
	/// </summary>
	public interface IMediationBinding:IBinding
	{
		/// <summary>
		/// The mediator to instantiate.
		/// </summary>
		/// <returns>The mediator class to instantiate.</returns>
		IMediationBinding ToMediator<T>();
	}
}

/*
 * View lifecycle events numbered 0 to 3: awake, destroyed, enabled, disabled.
 */
namespace strange.extensions.mediation.api
{
	public enum MediationEvent
	{
		AWAKE,
		DESTROYED,
		ENABLED,
		DISABLED
	}
}

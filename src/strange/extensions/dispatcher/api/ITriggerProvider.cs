/*
 * Declares adding and removing triggerables, plus a read-only int Triggerables property.
 */
namespace strange.extensions.dispatcher.api
{
	public interface ITriggerProvider
	{
		void AddTriggerable(ITriggerable target);
		void RemoveTriggerable(ITriggerable target);
		int Triggerables{
			get;
		}
	}
}

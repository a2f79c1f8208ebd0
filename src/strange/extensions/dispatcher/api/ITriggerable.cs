/*
 * Declares two trigger forms, generic or keyed, each returning a bool.
 */
namespace strange.extensions.dispatcher.api
{
	public interface ITriggerable
	{
		bool Trigger<T>(object data);
		bool Trigger(object key, object data);
	}
}

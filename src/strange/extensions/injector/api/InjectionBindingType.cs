/*
 * Binding kinds DEFAULT, SINGLETON and VALUE, numbered 0 to 2.
 */
namespace strange.extensions.injector.api
{
	public enum InjectionBindingType {
		DEFAULT,
		SINGLETON,
		VALUE
	}
}

/*
 * Binding scope: SINGLE_CONTEXT (0) or CROSS_CONTEXT (1).
 */
namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope {
		SINGLE_CONTEXT,
		CROSS_CONTEXT
	}
}

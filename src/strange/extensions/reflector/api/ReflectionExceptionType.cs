/*
 * Two reflection error kinds: reflecting an interface and injecting into a nonpublic setter.
 */
namespace strange.extensions.reflector.api
{
	public enum ReflectionExceptionType
	{
		CANNOT_REFLECT_INTERFACE,
		CANNOT_INJECT_INTO_NONPUBLIC_SETTER
	}
}

// Stand-in for StrangeIoC's implementation: the api types the project's strange/**/api files refer to.
using strange.extensions.command.api;

namespace strange.framework.api
{
	/// <summary>
	/// Like most interfaces in this stub, these declare no members, whereas StrangeIoC's IBinder,
	/// for one, declares Bind, GetBinding and Unbind.
	/// </summary>
	public interface IBinder {}
	public interface IBinding {}
	public interface IManagedList {}

	public interface IInstanceProvider {}
}

namespace strange.extensions.injector.api
{
	public interface IInjectionBinder : strange.framework.api.IInstanceProvider {}

	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();
		IInjectionBinding ToSingleton();
	}
}

namespace strange.extensions.command.api
{
	public interface ICommandBinder
	{
		ICommandBinding Bind<T>();
	}

	public interface ICommandBinding
	{
		ICommandBinding To<T>();
		ICommandBinding Once();
		ICommandBinding Pooled();
	}
}

namespace strange.extensions.sequencer.api
{
	public interface ISequenceCommand {}
	public interface ISequenceBinding : ICommandBinding {}
}

namespace strange.extensions.pool.api
{
	public interface IPool {}
}

namespace strange.extensions.pool.impl
{
	public class Pool<T> {}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEventDispatcher {}
}

namespace strange.extensions.context.api
{
	public interface IContext
	{
		void Launch();
		void AddView(object view);
		void RemoveView(object view);
	}
}

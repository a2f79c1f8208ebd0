using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;

/// <summary>
/// Base context binding commands to signals. Launch dispatches StartSignal.
/// </summary>
public class SignalContext : MVCSContext
{
	public SignalContext (MonoBehaviour contextView)
	: base(contextView)
	{
	}

	public SignalContext (MonoBehaviour contextView, ContextStartupFlags flags)
	: base(contextView, flags)
	{
	}

	/// <summary>
	/// Sets up the signal command binder the subclass binds its commands with.
	/// </summary>
	protected override void mapBindings()
	{
		base.mapBindings();
		commandBinder = new SignalCommandBinder(injectionBinder);
	}

	public override void Launch()
	{
		base.Launch();
		injectionBinder.GetInstance<StartSignal>().Dispatch();
	}
}

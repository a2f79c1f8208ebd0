// Stand-in for StrangeIoC's implementation: contexts and the context view.
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.impl
{
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }
	}

	/// <summary>
	/// Runs mapBindings when made, then Launch unless MANUAL_LAUNCH is set. The latest context made is firstContext.
	/// </summary>
	public class Context : IContext
	{
		public static IContext firstContext;

		public Context(MonoBehaviour contextView, ContextStartupFlags flags)
		{
			firstContext = this;
			mapBindings();
			if ((flags & ContextStartupFlags.MANUAL_LAUNCH) == 0)
				Launch();
		}

		protected virtual void mapBindings() {}
		public virtual void Launch() {}
		public virtual void AddView(object view) {}
		public virtual void RemoveView(object view) {}
	}

	/// <summary>
	/// Context with the injection, command and mediation binders; registering views are mediated.
	/// </summary>
	public class MVCSContext : Context
	{
		public InjectionBinder injectionBinder { get; } = new InjectionBinder();
		public ICommandBinder commandBinder { get; protected set; }
		public MediationBinder mediationBinder { get; } = new MediationBinder();

		public MVCSContext(MonoBehaviour contextView) : base(contextView, ContextStartupFlags.AUTOMATIC) {}

		public MVCSContext(MonoBehaviour contextView, ContextStartupFlags flags) : base(contextView, flags) {}

		public override void AddView(object view) { mediationBinder.Mediate((View)view, injectionBinder); }
		public override void RemoveView(object view) { mediationBinder.Unmediate((View)view); }
	}
}

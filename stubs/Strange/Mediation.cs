// Stand-in for StrangeIoC's implementation: views, mediators and the mediation binder.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.impl
{
	/// <summary>
	/// Registers with its context in Start (after a subclass's Awake has bound its mediator) and leaves it on destroy.
	/// The context is the nearest ContextView's up the parents, else the latest context made.
	/// </summary>
	public class View : MonoBehaviour
	{
		private IContext registeredContext;

		protected virtual void Awake() {}

		/// <summary>A view registers once, as in StrangeIoC, however often Start is called.</summary>
		protected virtual void Start()
		{
			if (registeredContext != null)
				return;
			registeredContext = Context.firstContext;
			for (Transform t = transform; t != null; t = t.parent)
			{
				ContextView contextView = t.GetComponent<ContextView>();
				if (contextView != null && contextView.context != null)
				{
					registeredContext = contextView.context;
					break;
				}
			}
			if (registeredContext != null)
				registeredContext.AddView(this);
		}

		protected virtual void OnDestroy()
		{
			if (registeredContext != null)
				registeredContext.RemoveView(this);
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() {}
		public virtual void OnRemove() {}
	}

	public class MediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();

		public MediationBinding To(Type mediatorType) { mediators.Add(mediatorType); return this; }
	}

	/// <summary>
	/// Maps view types to mediator types and mediates the views that register.
	/// </summary>
	public class MediationBinder
	{
		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		private readonly Dictionary<View, List<Mediator>> mediated = new Dictionary<View, List<Mediator>>();

		public MediationBinding Bind(Type viewType)
		{
			return bindings[viewType] = new MediationBinding();
		}

		/// <summary>
		/// Injects the view, then adds each bound mediator to its object, injects it (its view too) and registers it.
		/// </summary>
		public void Mediate(View view, InjectionBinder injectionBinder)
		{
			injectionBinder.Inject(view);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
				return;
			List<Mediator> mediators = mediated[view] = new List<Mediator>();
			foreach (Type type in binding.mediators)
			{
				var mediator = (Mediator)view.gameObject.AddComponent(type);
				injectionBinder.Inject(mediator, new[] { view.GetType() }, new object[] { view });
				mediators.Add(mediator);
				mediator.OnRegister();
			}
		}

		public void Unmediate(View view)
		{
			List<Mediator> mediators;
			if (mediated.Remove(view, out mediators))
				foreach (Mediator mediator in mediators)
					mediator.OnRemove();
		}
	}
}

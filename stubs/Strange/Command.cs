// Stand-in for StrangeIoC's implementation: commands and the signal command binder.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.api;

namespace strange.extensions.command.impl
{
	public class Command
	{
		public virtual void Execute() {}
	}

	/// <summary>
	/// Binds a signal to commands. Binding a signal makes it an injectable singleton.
	/// </summary>
	public class SignalCommandBinder : ICommandBinder
	{
		private readonly InjectionBinder injectionBinder;

		public SignalCommandBinder(InjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public ICommandBinding Bind<T>()
		{
			injectionBinder.Bind<T>().ToSingleton();
			var binding = new SignalCommandBinding(injectionBinder);
			((IBaseSignal)injectionBinder.GetInstance(typeof(T))).AddListener(binding.React);
			return binding;
		}
	}

	/// <summary>
	/// On each dispatch runs its commands in binding order, with the signal's values injected by type.
	/// </summary>
	public class SignalCommandBinding : ICommandBinding
	{
		private readonly InjectionBinder injectionBinder;
		private readonly List<Type> commands = new List<Type>();
		private readonly Dictionary<Type, Command> pool = new Dictionary<Type, Command>();
		private bool once, pooled;

		public SignalCommandBinding(InjectionBinder injectionBinder) { this.injectionBinder = injectionBinder; }

		public ICommandBinding To<T>() { commands.Add(typeof(T)); return this; }
		public ICommandBinding Once() { once = true; return this; }
		public ICommandBinding Pooled() { pooled = true; return this; }

		internal void React(IBaseSignal signal, object[] args)
		{
			if (once)
				signal.RemoveListener(React);
			Type[] types = signal.GetTypes().ToArray();
			foreach (Type type in commands)
			{
				Command command;
				if (!pooled || !pool.TryGetValue(type, out command))
					command = (Command)Activator.CreateInstance(type);
				if (pooled)
					pool[type] = command;
				injectionBinder.Inject(command, types, args);
				command.Execute();
			}
		}
	}
}

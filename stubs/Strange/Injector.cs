// Stand-in for StrangeIoC's implementation: [Inject] and the injection binder.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

/// <summary>
/// Marks a property the context fills: commands, mediators, views and bound instances.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute {}

namespace strange.extensions.injector.impl
{
	/// <summary>
	/// Maps a type to the type it builds; a singleton binding keeps its first, lazily made instance.
	/// </summary>
	public class InjectionBinding : IInjectionBinding
	{
		internal Type type;
		internal bool singleton;
		internal object instance;

		public InjectionBinding(Type type) { this.type = type; }

		public IInjectionBinding To<T>() { type = typeof(T); return this; }

		public IInjectionBinding ToSingleton() { singleton = true; return this; }
	}

	/// <summary>
	/// Builds bound instances and fills [Inject] properties, by type.
	/// </summary>
	public class InjectionBinder : IInjectionBinder
	{
		private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

		public IInjectionBinding Bind<T>()
		{
			return bindings[typeof(T)] = new InjectionBinding(typeof(T));
		}

		public T GetInstance<T>() { return (T)GetInstance(typeof(T)); }

		public object GetInstance(Type key)
		{
			InjectionBinding binding;
			if (!bindings.TryGetValue(key, out binding))
				throw new InvalidOperationException("InjectionBinder has no binding for " + key);
			if (binding.instance != null)
				return binding.instance;
			object instance = Activator.CreateInstance(binding.type);
			// Kept before injecting, so singletons that inject each other resolve.
			if (binding.singleton)
				binding.instance = instance;
			Inject(instance);
			return instance;
		}

		/// <summary>
		/// Fills every [Inject] property of target. A property whose type fits one of types takes the
		/// value at the same index in values; any other comes from the bindings.
		/// </summary>
		public void Inject(object target, Type[] types = null, object[] values = null)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!p.IsDefined(typeof(InjectAttribute), false))
						continue;
					int i = types == null ? -1 : Array.FindIndex(types, v => p.PropertyType.IsAssignableFrom(v));
					p.SetValue(target, i < 0 ? GetInstance(p.PropertyType) : values[i]);
				}
		}
	}
}

// Stand-in for StrangeIoC's implementation: signals.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
	/// <summary>
	/// Holds a signal's listeners. A listener is added once; each dispatch calls a snapshot, so a listener
	/// may remove itself. Typed listeners run first, then the base listeners (the bound commands).
	/// </summary>
	public class BaseSignal : IBaseSignal
	{
		protected readonly List<Delegate> listeners = new List<Delegate>();
		private readonly List<Delegate> baseListeners = new List<Delegate>();

		protected static void Add(List<Delegate> list, Delegate callback)
		{
			if (!list.Contains(callback))
				list.Add(callback);
		}

		public void Dispatch(object[] args)
		{
			foreach (Action<IBaseSignal, object[]> callback in baseListeners.ToArray())
				callback(this, args);
		}

		public void AddListener(Action<IBaseSignal, object[]> callback) { Add(baseListeners, callback); }

		public void AddOnce(Action<IBaseSignal, object[]> callback)
		{
			Action<IBaseSignal, object[]> once = null;
			once = (signal, args) => { RemoveListener(once); callback(signal, args); };
			AddListener(once);
		}

		public void RemoveListener(Action<IBaseSignal, object[]> callback) { baseListeners.Remove(callback); }

		public virtual List<Type> GetTypes() { return new List<Type>(); }
	}

	public class Signal : BaseSignal
	{
		public void AddListener(Action callback) { Add(listeners, callback); }
		public void RemoveListener(Action callback) { listeners.Remove(callback); }

		public void Dispatch()
		{
			foreach (Action callback in listeners.ToArray())
				callback();
			Dispatch(new object[0]);
		}
	}

	public class Signal<T> : BaseSignal
	{
		public void AddListener(Action<T> callback) { Add(listeners, callback); }
		public void RemoveListener(Action<T> callback) { listeners.Remove(callback); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T) }; }

		public void Dispatch(T a)
		{
			foreach (Action<T> callback in listeners.ToArray())
				callback(a);
			base.Dispatch(new object[] { a });
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		public void AddListener(Action<T, U> callback) { Add(listeners, callback); }
		public void RemoveListener(Action<T, U> callback) { listeners.Remove(callback); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U) }; }

		public void Dispatch(T a, U b)
		{
			foreach (Action<T, U> callback in listeners.ToArray())
				callback(a, b);
			base.Dispatch(new object[] { a, b });
		}
	}

	/// <summary>
	/// StrangeIoC also has a three-type Signal&lt;T, U, V&gt;, which this stub leaves out.
	/// </summary>
	public class Signal<T, U, V, W> : BaseSignal
	{
		public void AddListener(Action<T, U, V, W> callback) { Add(listeners, callback); }
		public void RemoveListener(Action<T, U, V, W> callback) { listeners.Remove(callback); }
		public override List<Type> GetTypes() { return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) }; }

		public void Dispatch(T a, U b, V c, W d)
		{
			foreach (Action<T, U, V, W> callback in listeners.ToArray())
				callback(a, b, c, d);
			base.Dispatch(new object[] { a, b, c, d });
		}
	}
}

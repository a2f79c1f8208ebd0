/*
 * Declares untyped signal dispatch over an object array, with lasting or one-time listeners and a
 * list of parameter types.
 */
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api
{
	public interface IBaseSignal
	{
		void Dispatch(object[] args);
		/// <summary>
		/// Each callback receives the signal itself together with the dispatched argument array.
		/// </summary>
		void AddListener(Action<IBaseSignal, object[]> callback);
		void AddOnce(Action<IBaseSignal, object[]> callback);
		void RemoveListener(Action<IBaseSignal, object[]> callback);
		List<Type> GetTypes();
	}
}

using UnityEngine;
using strange.framework.api;
using strange.extensions.command.api;

namespace strange.extensions.sequencer.api
{
	/// <summary>
	/// A command binder that specifically understands sequences.
	/// </summary>
	public interface ISequencer: ICommandBinder, IBinder
	{
		void ReleaseCommand(ISequenceCommand command);

		/// <summary>
		/// Both Bind overloads return ISequenceBinding rather than a plain command binding.
		/// </summary>
		ISequenceBinding Bind<T>();

		ISequenceBinding Bind(object value);
	}
}

/*
 * Holds game-wide events and the current gameplay status, which starts at the enum's default
 * value. The Raise methods are internal, so only code in this assembly fires the layer and
 * environment events. Each raise, like the status setter, checks for listeners first, since
 * invoking a null event throws.
 */
using System;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Game-wide UI and gameplay notifications.
	/// </summary>
	public class Events : Singleton<Events>
	{
		public event Action<Layer, UIAction> OnLayerChange;
		public event Action<GameEnvironment> OnEnvironmentChange;
		public event Action<GameplayStatus, GameplayStatus> OnGameplayStatusChange;

		private GameplayStatus _gameplayStatus;

		/// <summary>
		/// Setting a different value raises OnGameplayStatusChange(old, new).
		/// </summary>
		public GameplayStatus GameplayStatus
		{
			get { return _gameplayStatus; }
			set
			{
				if (value == _gameplayStatus)
				{
					return;
				}
				// The old value is saved before the overwrite so handlers receive both statuses.
				GameplayStatus old = _gameplayStatus;
				_gameplayStatus = value;
				if (OnGameplayStatusChange != null)
				{
					OnGameplayStatusChange(old, value);
				}
			}
		}

		internal void RaiseLayerChange(Layer layer, UIAction action)
		{
			if (OnLayerChange != null)
			{
				OnLayerChange(layer, action);
			}
		}

		internal void RaiseEnvironmentChange(GameEnvironment environment)
		{
			if (OnEnvironmentChange != null)
			{
				OnEnvironmentChange(environment);
			}
		}
	}
}

namespace QuadaTix.Framework
{
	/// <summary>
	/// Shows and hides layers and switches the environment, after a delay in seconds if one is
	/// given; views follow through Events.
	/// </summary>
	public class UIManager : MonoSingleton<UIManager>
	{
		public GameEnvironment ActiveEnvironment { get; private set; }

		/// <summary>
		/// Toggle hides a shown layer and shows any other; listeners get the resolved action. Hiding a
		/// hidden layer changes nothing.
		/// </summary>
		public void Switch(Layer layer, UIAction action, float delay = 0f)
		{
			if (delay > 0f)
			{
				Singleton<Timer>.Instance.Add(delay, () => Switch(layer, action));
				return;
			}
			LayerManager.LayerEntry entry = Singleton<LayerManager>.Instance.GetLayerEntry(layer);
			if (action == UIAction.Toggle)
			{
				action = entry.Action == UIAction.Show ? UIAction.Hide : UIAction.Show;
			}
			if (action == UIAction.Hide && entry.Action == UIAction.Hide)
			{
				return;
			}
			entry.Action = action;
			Singleton<Events>.Instance.RaiseLayerChange(layer, action);
		}

		/// <summary>
		/// A delay of 0 or less (callers pass -1) switches at once.
		/// </summary>
		public void Switch(GameEnvironment environment, float delay = 0f)
		{
			if (delay > 0f)
			{
				Singleton<Timer>.Instance.Add(delay, () => Switch(environment));
				return;
			}
			ActiveEnvironment = environment;
			Singleton<Events>.Instance.RaiseEnvironmentChange(environment);
		}
	}
}

using System.Collections.Generic;

namespace QuadaTix.Framework
{
	/// <summary>
	/// The last action UIManager applied to each layer; a layer never switched counts as hidden.
	/// </summary>
	public class LayerManager : Singleton<LayerManager>
	{
		public class LayerEntry
		{
			public UIAction Action = UIAction.Hide;
		}

		private readonly Dictionary<Layer, LayerEntry> _entries = new Dictionary<Layer, LayerEntry>();

		public LayerEntry GetLayerEntry(Layer layer)
		{
			LayerEntry entry;
			if (!_entries.TryGetValue(layer, out entry))
			{
				entry = _entries[layer] = new LayerEntry();
			}
			return entry;
		}

		public UIAction GetAction(Layer layer)
		{
			return GetLayerEntry(layer).Action;
		}
	}
}

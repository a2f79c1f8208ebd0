using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Runs an action once after a delay in seconds of scaled time, counted on Updater frames.
	/// </summary>
	public class Timer : Singleton<Timer>
	{
		private class Entry
		{
			public int Id;
			public float Seconds;
			public Action Action;
		}

		private readonly List<Entry> _entries = new List<Entry>();
		private int _lastId;

		/// <summary>
		/// Returns the id for Stop. Timers due in the same frame run in the order they were added.
		/// </summary>
		public int Add(float seconds, Action action)
		{
			// Re-subscribing keeps the tick on a newly created Updater and never doubles it.
			MonoSingleton<Updater>.Instance.OnUpdate -= Tick;
			MonoSingleton<Updater>.Instance.OnUpdate += Tick;
			_entries.Add(new Entry { Id = ++_lastId, Seconds = seconds, Action = action });
			return _lastId;
		}

		public void Stop(int id)
		{
			_entries.RemoveAll(e => e.Id == id);
		}

		private void Tick()
		{
			foreach (Entry entry in _entries.ToArray())
			{
				// Skips a timer stopped by an action that ran earlier in this tick.
				if (!_entries.Contains(entry))
				{
					continue;
				}
				entry.Seconds -= Time.deltaTime;
				if (entry.Seconds <= 0f)
				{
					_entries.Remove(entry);
					entry.Action();
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Plays clips on child sources named "Audio: " + clip and keeps the music and sound-effect
	/// switches in DataManagement. A disabled type still plays, muted, so music can resume.
	/// </summary>
	public class SoundManager : MonoSingleton<SoundManager>
	{
		public enum SoundType
		{
			Music,
			Soundeffect
		}

		/// <summary>
		/// Raised when music is switched back on.
		/// </summary>
		public event Action OnMusicPlay;

		private readonly Dictionary<AudioSource, SoundType> _sources = new Dictionary<AudioSource, SoundType>();

		public bool AllowMusic { get { return GetStatus(SoundType.Music); } }

		public bool AllowSoundeffect { get { return GetStatus(SoundType.Soundeffect); } }

		/// <summary>
		/// The clip's source is reused if it exists. Delay is in seconds of scaled time; startTime
		/// is not used.
		/// </summary>
		public AudioSource Play(string clip, SoundType type = SoundType.Soundeffect, bool loop = false, float volume = 1f, float delay = 0f, float startTime = 0f)
		{
			string sourceName = "Audio: " + clip;
			Transform child = transform.Find(sourceName);
			AudioSource source = child != null ? child.GetComponent<AudioSource>() : null;
			if (source == null)
			{
				source = new GameObject(sourceName).AddComponent<AudioSource>();
				source.transform.SetParent(transform, false);
			}
			_sources[source] = type;
			source.loop = loop;
			source.volume = volume;
			source.mute = !GetStatus(type);
			if (delay > 0f)
			{
				Singleton<Timer>.Instance.Add(delay, () => source.Play());
			}
			else
			{
				source.Play();
			}
			return source;
		}

		public void Stop(AudioSource source)
		{
			source.Stop();
		}

		/// <summary>
		/// Mutes or unmutes every audio source in the scene that is not one of this manager's.
		/// </summary>
		public void MuteExternalAudioSource(bool mute)
		{
			foreach (AudioSource source in FindObjectsOfType<AudioSource>())
			{
				if (!_sources.ContainsKey(source))
				{
					source.mute = mute;
				}
			}
		}

		/// <summary>
		/// Switches the type on or off, saves the switch and mutes or unmutes its sources.
		/// </summary>
		public void EnableDisableSound(SoundType type)
		{
			bool enable = !GetStatus(type);
			Singleton<DataManagement>.Instance.Set(MuteKey(type), !enable);
			foreach (KeyValuePair<AudioSource, SoundType> pair in _sources)
			{
				if (pair.Value == type)
				{
					pair.Key.mute = !enable;
				}
			}
			if (enable && type == SoundType.Music && OnMusicPlay != null)
			{
				OnMusicPlay();
			}
		}

		/// <summary>
		/// True when the type is switched on (the default).
		/// </summary>
		public bool GetStatus(SoundType type)
		{
			return !Singleton<DataManagement>.Instance.Get(MuteKey(type)).Bool;
		}

		private static string MuteKey(SoundType type)
		{
			return "Mute" + type;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Loads a language's texts into TextManager. The start language is the device's if the game
	/// ships it, else GeneralConfig.DEFAULT_LANGUAGE.
	/// </summary>
	public class LanguageManager : MonoSingleton<LanguageManager>
	{
		private DataLanguage _current;

		private void Start()
		{
			loadLanguage(getCurrentDataLanguage().getLanguageCode());
		}

		/// <summary>
		/// Reads Resources/Languages/{code}; an unknown code keeps the current data language.
		/// </summary>
		public void loadLanguage(string code)
		{
			_current = GeneralConfig.AVAILABLE_LANGUAGES.Find(l => l.getLanguageCode() == code) ?? getCurrentDataLanguage();
			code = _current.getLanguageCode();
			TextManager.Instance.loadLanguage(code, new List<string> { "Languages/" + code });
		}

		public DataLanguage getCurrentDataLanguage()
		{
			if (_current == null)
			{
				_current = Find(Application.systemLanguage) ?? Find(GeneralConfig.DEFAULT_LANGUAGE);
			}
			return _current;
		}

		private static DataLanguage Find(SystemLanguage language)
		{
			return GeneralConfig.AVAILABLE_LANGUAGES.Find(l => l.getSystemLanguage() == language);
		}
	}
}

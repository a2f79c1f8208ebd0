using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// A language the game ships: the device language it stands for, its code (the text file's
	/// name) and the text key of its name.
	/// </summary>
	public class DataLanguage
	{
		private readonly SystemLanguage _systemLanguage;
		private readonly string _languageCode;
		private readonly string _locaKey;

		public DataLanguage(SystemLanguage systemLanguage, string languageCode, string locaKey)
		{
			_systemLanguage = systemLanguage;
			_languageCode = languageCode;
			_locaKey = locaKey;
		}

		public SystemLanguage getSystemLanguage()
		{
			return _systemLanguage;
		}

		public string getLanguageCode()
		{
			return _languageCode;
		}
	}
}

using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// A language the game ships: the device language it stands for and its code (the text file's name).
	/// </summary>
	public class DataLanguage
	{
		private readonly SystemLanguage _systemLanguage;
		private readonly string _languageCode;

		public DataLanguage(SystemLanguage systemLanguage, string languageCode, string locaKey)
		{
			_systemLanguage = systemLanguage;
			_languageCode = languageCode;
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

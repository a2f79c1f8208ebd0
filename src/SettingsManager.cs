using QuadaTix.Framework;

/// <summary>
/// Keeps the app settings the server sends with a login or a new account.
/// </summary>
public class SettingsManager : MonoSingleton<SettingsManager>
{
	private AppSettings _appSettings;

	public void SetAppSettings(AppSettings appSettings)
	{
		_appSettings = appSettings;
	}
}

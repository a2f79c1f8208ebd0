/*
 * Show brings up its layer after ShowDelay and disables the camera through CamConfig. Once shown,
 * the UI manager switches to the default environment.
 */
using QuadaTix.Framework;

public class TutorialComic01View : BaseView<TutorialComic01View>
{
	// Fields
	public float ShowDelay;

	// Methods
	public override void Show ()
	{
		MonoSingleton<UIManager>.Instance.Switch(layer, UIAction.Show, ShowDelay);
		CamConfig.SetEnable(false);
	}

	public override void OnShow ()
	{
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.Default, -1f);
	}
}

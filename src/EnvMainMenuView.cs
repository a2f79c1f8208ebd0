/*
 * Main-menu environment view that switches the UIManager to the MainMenu environment when shown
 * and to Default when hidden. When shown, it sets the global gameplay status to WorldMap.
 */
using UnityEngine;
using QuadaTix.Framework; 

public class EnvMainMenuView : BaseView<EnvMainMenuView>
{
	protected override void Start()
	{
		base.Start();
        // Assigned after base.Start(), so this value replaces any environment the base set.
        gameEnvironment = GameEnvironment.MainMenu;
	}

	
	public override void Show()
	{ 
        Debug.Log("EnvMainMenu.Show"); 
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.MainMenu, 0f);
    }

    public override void OnShow()
    {
        Singleton<Events>.Instance.GameplayStatus = GameplayStatus.WorldMap;
    }


    public override void Hide() {
		MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.Default, -1f);
	}
}

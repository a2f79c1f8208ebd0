/*
 * Scene view whose Show switches UIManager to the default environment instead of a layer.
 */
using UnityEngine;
using QuadaTix.Framework;

public class EnvDefaultView : BaseView<EnvDefaultView>
{
    public EnvDefaultView()
    {
    }

    public override void Show()
    {
        Debug.Log("EnvDefaultView.Show");
        MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.Default);
    }
}

/// <summary>
/// The ocean path of the world map. It is an environment object, not a layer, so showing and
/// hiding switch its own object.
/// </summary>
public class OceanPathView : BaseView<OceanPathView>
{
	public override void Show()
	{
		gameObject.SetActive(true);
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}
}

using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine.UI;

/// <summary>
/// The ServerInfo layer: a popup with an error's title and message. Its button hides it, then runs
/// the behaviours' callbacks.
/// </summary>
public class ServerInfoView : MonoSingleton<ServerInfoView>
{
	public Text Title;
	public Text Message;

	private List<ServerInfoBehaviour> _behaviours = new List<ServerInfoBehaviour>();

	/// <summary>
	/// A failure of the task shows its error, unless the task is Silent when it fails.
	/// </summary>
	public void setTaskEvent(Task task, List<ServerInfoBehaviour> behaviours)
	{
		task.onTaskFailed += (sender, error) =>
		{
			if (!sender.Silent) showError(error, behaviours);
		};
	}

	public void showError(Error error, List<ServerInfoBehaviour> behaviours)
	{
		_behaviours = behaviours;
		Title.text = error.title;
		Message.text = error.getMessage();
		MonoSingleton<UIManager>.Instance.Switch(Layer.ServerInfo, UIAction.Show);
	}

	/// <summary>
	/// Called by the popup's button.
	/// </summary>
	public void PressButton1()
	{
		MonoSingleton<UIManager>.Instance.Switch(Layer.ServerInfo, UIAction.Hide);
		foreach (ServerInfoBehaviour behaviour in _behaviours)
			behaviour.PressBtn1();
	}
}

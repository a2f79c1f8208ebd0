/// <summary>
/// Pauses the question timer and opens the give-up dialog.
/// </summary>
public class ClickedGiveUpCommand : global::strange.extensions.command.impl.Command
{
	[Inject]
	public StopTimerSignal StopTimerSignal { get; set; }

	[Inject]
	public OpenGiveUpLayerSignal OpenGiveUpLayerSignal { get; set; }

	public override void Execute()
	{
		StopTimerSignal.Dispatch();
		OpenGiveUpLayerSignal.Dispatch();
	}
}

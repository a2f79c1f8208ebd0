/*
 * Forwards the base view's OnShow and OnHide callbacks as signals so a mediator can react to them.
 */
using strange.extensions.signal.impl;

public class TutorialKnowledgePassView : BaseView<TutorialKnowledgePassView>
{
	// Fields
	public Signal OnShowSignal = new Signal();
	public Signal OnHideSignal = new Signal();

	// Methods
	public override void OnShow ()
	{
		OnShowSignal.Dispatch();
	}

	public override void OnHide ()
	{
		OnHideSignal.Dispatch();
	}
}

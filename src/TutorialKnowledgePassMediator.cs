/*
 * Shows the knowledge-pass tutorial the first time OpenKnowledgePassSignal fires. A stored key in
 * DataManagement serves as the once-only flag. The view's show and hide handlers are empty.
 */
using strange.extensions.mediation.impl;
using QuadaTix.Framework;

public class TutorialKnowledgePassMediator : Mediator
{
	// Properties
	[Inject]
	public TutorialKnowledgePassView view { get; set; }

	[Inject]
	public OpenKnowledgePassSignal OpenKnowledgePassSignal { get; set; }

	// Methods
	public override void OnRegister ()
	{
		view.OnShowSignal.AddListener(OnShow);
		view.OnHideSignal.AddListener(OnHide);
		OpenKnowledgePassSignal.AddListener(StartTutorial);
	}

	public override void OnRemove ()
	{
		view.OnShowSignal.RemoveListener(OnShow);
		view.OnHideSignal.RemoveListener(OnHide);
		OpenKnowledgePassSignal.RemoveListener(StartTutorial);
	}

	private void StartTutorial ()
	{
		if (Singleton<DataManagement>.Instance.CheckItem(Config.KeyTutorialKnowledgePass))
			return;

		// The key is written before Show, so later openings return at the check above.
		Singleton<DataManagement>.Instance.Set(Config.KeyTutorialKnowledgePass, "1");
		view.Show();
	}

	private void OnShow () { }
	private void OnHide () { }
}

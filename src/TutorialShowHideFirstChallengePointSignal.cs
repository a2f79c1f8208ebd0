/*
 * Strange signal whose Dispatch passes one bool value to its listeners.
 */
using strange.extensions.signal.impl;

public class TutorialShowHideFirstChallengePointSignal : Signal<bool>
{
}

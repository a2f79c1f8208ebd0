/*
 * Strange signal whose Dispatch passes a UserAchievement to its listeners.
 */
using strange.extensions.signal.impl;

public class CollectBadgeSignal : Signal<UserAchievement>
{
}

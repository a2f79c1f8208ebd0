/*
 * Strange signal whose Dispatch passes a NotificationType and an int to listeners.
 */
using strange.extensions.signal.impl;

public class RewardNotificationsChangedSignal : Signal<NotificationType, int>
{
}

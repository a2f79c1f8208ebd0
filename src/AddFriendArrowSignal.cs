/*
 * Strange signal whose Dispatch passes an int and a User to listeners.
 */
using strange.extensions.signal.impl;

public class AddFriendArrowSignal : Signal<int, User>
{
}

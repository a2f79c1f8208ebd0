/*
 * Strange signal whose Dispatch passes one User to its listeners.
 */
using strange.extensions.signal.impl;

public class UserShowProfile : Signal<User>
{
}

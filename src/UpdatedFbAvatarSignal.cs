/*
 * Strange signal without payload; Dispatch() runs the listeners added to it.
 */
using strange.extensions.signal.impl;

public class UpdatedFbAvatarSignal : Signal
{
}

/*
 * Strange signal whose Dispatch passes one ChestColor value to listeners.
 */
using strange.extensions.signal.impl;

public class ChangeChestColorSignal : Signal<ChestColor>
{
}

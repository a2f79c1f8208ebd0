/*
 * Strange signal whose Dispatch passes a list of ResourceType values to listeners.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

public class ResourceBarAnimateResourceSignal : Signal<List<ResourceType>>
{
}

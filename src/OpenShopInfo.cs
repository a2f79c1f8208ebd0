/*
 * Strange signal whose Dispatch passes an IAPConfig to its listeners.
 */
using strange.extensions.signal.impl;

public class OpenShopInfo : Signal<IAPConfig>
{
}

/*
 * Payload-free Strange signal; listeners added to it run on Dispatch().
 */
using strange.extensions.signal.impl;

public class UserUpdatedEnergyAmountSignal : Signal
{
}

/*
 * Empty view that DebugMediator shows when the debug flag is set.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using QuadaTix.Framework;

public class DebugView : BaseView<DebugView>
{
}

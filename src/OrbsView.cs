/*
 * Empty view type with no members beyond what BaseView provides.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

public class OrbsView : BaseView<OrbsView>
{
}

/*
 * View paired with AdsMediator; its Show override does nothing.
 */
using UnityEngine;
using Heyzap;
using QuadaTix.Framework;

public class AdsView : BaseView<AdsView>
{
	public override void Show ()
	{

	}
}

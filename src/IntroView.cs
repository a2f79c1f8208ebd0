/*
 * Intro screen view that keeps BaseView's default layer behaviour unchanged.
 */
using UnityEngine;

public class IntroView : BaseView<IntroView>
{
    public IntroView()
    {
    }
}

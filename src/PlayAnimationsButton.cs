/*
 * Each press plays the next listed state on Animator; once the list is used up, presses only log
 * an error.
 */
using UnityEngine;
using QuadaTix.Framework;
using System.Collections.Generic;


public class PlayAnimationsButton : BaseButton
{
    public Animator Animator;
    public List<string> animations;
    int index;

    protected override void ButtonAction()
    {
        if (index >= animations.Count)
        {
            Debug.LogError("PlayAnimationsButton tried to run Anim. w/ index " + index);
            return;
        }

        Animator.Play(animations[index]);
        index++;
    }
}

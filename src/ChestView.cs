/*
 * 3D chest view whose colour is set by swapping renderer textures taken from ColorList, and whose
 * Show switches the scene environment rather than a UI layer.
 */
using UnityEngine;
using System.Collections.Generic;
using QuadaTix.Framework;
using System;
using System.Linq;

public class ChestView : BaseView<ChestView>
{
    [Serializable]
    public class ChestColorEntry
    {
        public ChestColor ChestColor;
        public Texture Texture;
    }


    public Animator Animator;
	public List<Renderer> Renderer;
    public List<ChestColorEntry> ColorList;

    /// <summary>
    /// Starts as Bronze, so a first ChangeColor(Bronze) returns early and the renderers keep their
    /// assigned textures.
    /// </summary>
    private ChestColor _currentColor = ChestColor.Bronze;

    public ChestView()
    {
    }

    public override void Show()
    {
        Debug.Log("ChestView.Show");
        MonoSingleton<UIManager>.Instance.Switch(GameEnvironment.Chest); 
    }

    public void PlayOpenAnimation()
    {
        Animator.Play("Open");
    }

    public void ChangeColor(ChestColor newColor)
    {
        if (newColor == _currentColor) return;

        _currentColor = newColor;

        for (int i = 0; i < Renderer.Count; i++)
        {
            if (Renderer[i] == null)
            {
                continue;
            }
            // Reading material gives each renderer its own material instance. First throws if
            // ColorList has no entry for the colour.
            Renderer[i].material.mainTexture = ColorList.First((e) =>
            {
                return e.ChestColor == newColor;
            }).Texture;
        }
    }
}

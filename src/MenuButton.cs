/*
 * Ties all live MenuButtons together: a press on any one disables every registered button, and the
 * shared Timer re-enables them all one second later.
 */
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine.UI;

public class MenuButton : BaseButton
{
    public MenuButton()
    {
    }

    private void Start()
    {
        buttons.Add(UIButton);
    }

    private void OnDestroy()
    {
        buttons.Remove(UIButton);
    }
    
    protected override void ButtonAction()
    {
        SetInteractable(false);
        // The timer re-enables every button in the list at that moment, including buttons
        // registered during the second.
        Singleton<Timer>.Instance.Add(1f, () =>
        {
            SetInteractable(true);
        });
    }

    /// <summary>
    /// Static list of the live menu buttons; a destroyed button leaves it.
    /// </summary>
    static readonly List<Button> buttons = new List<Button>();

    private static void SetInteractable(bool status)
    {
        for (int index = 0; index < buttons.Count; index++)
        {
            buttons[index].interactable = status;
        }
    }
}

/*
 * Dispatches its serialized setting ID when clicked, but not while a drag is in progress.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingColliderView : BaseView<SettingColliderView>,
                        IPointerClickHandler,
                        IBeginDragHandler,
                        IEndDragHandler,
                        IDragHandler
{
    public Signal<int> OnClick = new Signal<int>();

    [SerializeField]
    private int _settingId;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Cleared while the pointer drags, so a drag over the collider is not treated as a
        // selection.
        clickAllowed = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        clickAllowed = true;
    }

    /// <summary>
    /// Unity sends begin and end drag only to objects that implement IDragHandler, so this empty
    /// method is needed.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    { }

    [SerializeField]
    public Button BackButton;

    private bool clickAllowed = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!clickAllowed)
            return;

        OnClick.Dispatch(_settingId);
    }
}

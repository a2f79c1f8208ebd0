/*
 * Holds the collect notice widgets and the delay value that the mediator passes to Hide after
 * showing the notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectBadgeView : BaseView<CollectBadgeView>
{
    public Text BadgeName;

    public Text BadgeDetails;

    public Image BadgeImage;

    /// <summary>
    /// The value is read by CollectBadgeMediator on every Show and can be changed in the inspector.
    /// </summary>
    public float HideDelay = 3;

    public void SetTitle(string title)
    {
        BadgeName.text = title;
    }

    public void SetDesc(string desc)
    {
        BadgeDetails.text = desc;
    }

    public void SetSprite(Sprite sprite)
    {
        BadgeImage.sprite = sprite;
    }
}

/*
 * Holds the badge detail widgets: two texts, the badge image and a mask object that covers the
 * image when the badge is locked.
 */
using UnityEngine.UI;
using UnityEngine;

public class BadgeInfoView : BaseView<BadgeInfoView>
{
    public Text BadgeName;

    public Text BadgeDetails;

    public Image Badge;

    public GameObject Mask;

    public void SetHeadline(string headline)
    {
        BadgeName.text = headline;
    }

    public void SetDescription(string desc)
    {
        BadgeDetails.text = desc;
    }

    public void SetImage(Sprite sprite, bool locked)
    {
        Badge.sprite = sprite;
        // The mask is shown when locked is true; the mediator passes true for unfinished
        // achievements.
        Mask.SetActive(locked);
    }
}

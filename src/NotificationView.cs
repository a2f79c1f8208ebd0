/*
 * Shows a count badge, and hides its whole object when the count is 0.
 */
using UnityEngine.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using QuadaTix.Framework;

public class NotificationView : BaseView<NotificationView>
{
    public NotificationType NotificationType;
    
    private Text _text;

    public int LibraryWorldId;

    public void SetNotification(int count)
    {
        var isActive = count != 0;
        gameObject.SetActive(isActive);
        
        if (!isActive)
        {
            return;
        }

        // The child "Text" is looked up once, on the first nonzero count, and then cached.
        if (_text == null)
        {
            _text = gameObject.transform.Find("Text").GetComponent<Text>();
        }

        _text.text = count.ToString();
    }
}

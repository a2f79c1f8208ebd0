/*
 * Builds the avatar picker: one item per configured avatar up to AvatarCount, then a Facebook
 * item, all kept in _avatars in spawn order. Clicking an item lights its "Active" child and
 * enables AcceptButton. _curAvatarIndex holds the pick, with -1 meaning none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;
using strange.extensions.signal.impl;



public class TutorialProfileSelectionView : BaseView<TutorialProfileSelectionView>
{  
    public int AvatarCount;
    public GameObject AvatarPrefab;
    public GameObject FacebookPrefab;
    public Button AcceptButton;
    public Transform AvatarContainer;
    public Text SpeechbubbleText;

    private List<Transform> _avatars;
    private int _curAvatarIndex;

    public Signal OnShowSignal = new Signal();
    public Signal OnClickFacebook = new Signal();
    public Signal OnClickAccept = new Signal();

    public int GetCurAvatarIndex()
    {
        return _curAvatarIndex;
    }

    public override void OnShow()
    {
        OnShowSignal.Dispatch();
        // Accept starts off and is enabled by clicking an item.
        AcceptButton.interactable = false;
    }

    protected override void Start()
    {
        base.Start();
        _avatars = new List<Transform>();
        _curAvatarIndex = -1;
    }

    public void Clear()
    {
        _avatars.Clear();
        DestroyChildren(AvatarContainer);
        _curAvatarIndex = -1;
    }

    public void SetAvatars()
    {
        // Indexes past the configured sprites are skipped, so with fewer sprites than AvatarCount
        // the Facebook item lands at a lower list index.
        for (int i = 0; i < AvatarCount; i++)
        {
            if (Config.Instance.ProfileAvatars.Count - 1 < i)
            {
                continue;
            }
            Sprite sprite = Config.Instance.ProfileAvatars[i];
            SetAvatar(i, sprite);
        }

        SetFacebookItem();
    }

    private void SetAvatar(int i, Sprite sprite)
    {
        var avatar = SpawnPrefab(AvatarPrefab, AvatarContainer, true);        
        _avatars.Add(avatar.transform);
        avatar.transform.Find("ImageMask/Image").GetComponent<Image>().sprite = sprite;
        // The lambda captures this call's own parameter i, so each button reports its own index.
        avatar.GetComponent<Button>().onClick.AddListener(() => OnClickAvatarItem(i));
    }

    private void SetFacebookItem()
    {
        var fb = SpawnPrefab(FacebookPrefab, AvatarContainer, true);        
        _avatars.Add(fb.transform);
        fb.GetComponent<Button>().onClick.AddListener(OnClickFacebookItem);
    }

    private void OnClickAvatarItem(int i)
    {
        // Only one item shows its Active child: the old one is switched off before the new index
        // is lit.
        if (_curAvatarIndex != -1)
        {
            SetAvatarActive(false);            
        }

        _curAvatarIndex = i;
        SetAvatarActive();        
        AcceptButton.interactable = true;
    }

    private void SetAvatarActive(bool status = true)
    {
        _avatars[_curAvatarIndex].Find("Active").gameObject.SetActive(status);
    }

    private void OnClickFacebookItem()
    {
        OnClickFacebook.Dispatch();
    }

    public void SetText(string text)
    {
        SpeechbubbleText.text = text;
    }

    public void ClickAccept()
    {
        OnClickAccept.Dispatch();        
    }
    
    public void ShowFbAvatar(Sprite sprite)
    {          
        // Swaps the Facebook placeholder at slot AvatarCount for an avatar item with the given
        // sprite, added at the end, and selects it. For example, with AvatarCount 4 it removes
        // list entry 4 and adds a new entry 4.
        GameObject.Destroy(_avatars[AvatarCount].gameObject);
        _avatars.RemoveAt(AvatarCount);
        
        SetAvatar(AvatarCount, sprite);
        OnClickAvatarItem(AvatarCount);
    }
}

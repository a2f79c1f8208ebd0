/*
 * Writes profile data into optional UI elements. Each setter returns early when its target is
 * unassigned, so a layout may leave any of them empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileView : BaseView<PlayerProfileView>
{
    public Image PlayerAvatar;
    public Image PlayerBanner;
    public Text LevelText;
    public Text NicknameText;
    public bool ReactOnOpenProfile;

    [Inject]
    public IUserService UserService { get; set; }

    public void UpdatePlayerNickname(string nickname)
    {
        if (NicknameText == null)
        {
            return;
        }
        
        NicknameText.text = nickname;
    }

    /// <summary>
    /// Besides the sprite, the avatar's parent must carry an Image, whose color is set to white.
    /// </summary>
    public void UpdatePlayerAvatar(Sprite sprite)
    {
        if (PlayerAvatar == null)
        {
            return;
        }
        
        PlayerAvatar.sprite = sprite;
        PlayerAvatar.transform.parent.GetComponent<Image>().color = Color.white;
    }

    public void UpdatePlayerBanner(Sprite sprite)
    {
        if (PlayerBanner == null)
        {
            return;
        }
        
        PlayerBanner.sprite = sprite;
    }

    public void SetLevel(int level)
    {
        if (LevelText == null)
        {
            return;
        }
        
        LevelText.text = level.ToString();
    }
}

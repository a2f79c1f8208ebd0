/*
 * Writes the header texts and sprites; the mediator passes user1 as left and user2 as right,
 * whatever the parameter names say.
 */
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;

public class HeaderView : BaseView<HeaderView>
{

    public Text MyScoreText;
    public Text OpponentScoreText;

    public Image PlayerAvatar;
    public Image OpponentAvatar;

    public Text PlayerName;
    public Text OpponentName;
    
    public void SetScores(int leftScore, int rightScore)
    {
        MyScoreText.text = leftScore.ToString();
        var rightText = string.Empty;

        // -1 marks an unknown score and shows "?", on the right side only.
        if (rightScore == -1)
        {
            rightText = "?";
        }
        else 
        {
            rightText = rightScore.ToString();
        }

        OpponentScoreText.text = rightText;
    }
    
    public void SetNames(string myName, string opponentName)
    {
        PlayerName.text = myName;
        OpponentName.text = opponentName;
    }

    public void SetAvatar(Sprite myImage, Sprite opponentImage)
    {
        PlayerAvatar.sprite = myImage;
        OpponentAvatar.sprite = opponentImage;
    }
}

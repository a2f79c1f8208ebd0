/*
 * Fills one leaderboard row with a ranking's name, score, position and avatar.
 */
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;

public class PlayerRankingView : BaseView<PlayerRankingView> {
	public Text NameText;
	public Text PointsText;
	public Text PositionText;
	public Image Image;
    public GameObject Highlight;

	public void UpdateView(LeaderboardRanking ranking) {
		NameText.text = ranking.user.getDisplayName();
		PointsText.text = ranking.getScore().ToString();
		// The position gets a trailing period, so rank 3 reads "3.".
		PositionText.text = ranking.getRanking().ToString() + ".";
		Image.sprite = ranking.user.profile.Avatar.GetSprite();
        // Highlight is turned on when the row's user id matches the current user's id.
        if(ranking.user.getId() == MonoSingleton<UserManager>.Instance.currentUser.getId()){
            Highlight.SetActive(true);
        }
	}
}

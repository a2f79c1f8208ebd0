/*
 * Draws a leaderboard from the top and range lists set on it. Show requests and previous or next
 * type requests are passed out as signals.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using QuadaTix.Framework;
using strange.extensions.signal.impl;

public class RankingView : BaseView<RankingView>{
	public Text Headline;
	public GameObject RankingPrefab;
	public GameObject EmptyPrefab;
	public Transform Items;

	public LeaderBoardType CurrentLeaderBoardType;

	public List<LeaderboardRanking> top;
	public List<LeaderboardRanking> range;

    public Signal OnShowSignal = new Signal();
    public Signal NextTypeSignal = new Signal();
    public Signal PrevTypeSignal = new Signal();

    public void UpdateRanking()
    {
        // Rebuilds from scratch by destroying all old rows first, so repeated calls never stack
        // rows.
        DestroyChildren(Items);
        string text = "menu_leaderboards_";
	    // The headline key is menu_leaderboards_ followed by the lowercased name of the current
	    // type.
	    text += CurrentLeaderBoardType.ToString().ToLower();
	    Headline.text = TextManager.GetText(text);
	
	    // Top rows come first, then one EmptyPrefab row, then the range rows. Both lists must be
	    // set before this runs, since their Count is read.
	    for(int i=0;i<top.Count;i++)
	    {
		    LeaderboardRanking item = top[i];
		    SpawnRank(item);
	    }
	
	    SpawnPrefab(EmptyPrefab, Items, true);
	
	    for(int i=0;i<range.Count;i++)
	    {
		    LeaderboardRanking item = range[i];
		    SpawnRank(item);
	    }
    }
    
    private void SpawnRank(LeaderboardRanking item) {
	    GameObject newObj = SpawnPrefab(RankingPrefab, Items, true);
	    newObj.GetComponent<PlayerRankingView>().UpdateView(item);
    }

    public override void OnShow() {
        OnShowSignal.Dispatch();
    }

    public void NextType() {
        NextTypeSignal.Dispatch();
    }
    
    public void PrevType() {
        PrevTypeSignal.Dispatch();
    }
}

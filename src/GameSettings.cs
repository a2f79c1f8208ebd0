using System;
using System.Collections.Generic;

/// <summary>
/// Game tuning values stored under short keys in the game's "settings" record.
/// </summary>
[Serializable]
public class GameSettings : DataObject{
	public GameSettings(){}

	//because dynamo doesn't really save a real object but just fields names ...
	//this method is here to "parse" a dictionary to create the real object
	public static GameSettings create(Dictionary<string, object> jData){
		GameSettings instance = new GameSettings();
		instance.data = jData;
		return instance;
	}

	public int getRoundGiveUpTime(){
		return getInt("GRGT");
	}
	/// <summary>
	/// Number of won rounds a player needs to win the whole game.
	/// </summary>
	public int getWinNbRound(){
		return getInt("GWNR");
	}
	public float getRoundTime(){
		return getFloat("GRT");
	}
	public float getRoundBonusTime(){
		return getFloat("GRBT");
	}
	public int getScoreRight(){
		return getInt("GSR");
	}
	public int getScoreJokerGambling(){
		return getInt("GSJG");
	}
	public int getScoreWrong(){
		return getInt("GSW");
	}
	public float getJokerTimeSecond(){
		return getFloat("GJTS");
	}
}

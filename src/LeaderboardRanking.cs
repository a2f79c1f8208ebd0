using System.Collections.Generic;

/// <summary>
/// One leaderboard entry with its user rebuilt as a User object.
/// </summary>
public class LeaderboardRanking : DataObject{
	public User user;

	public LeaderboardRanking(){}

	protected override void buildData(){
		base.buildData();
		//special case here !
		//the dynamoDB parser can't interpret relationnal objects ... 
		//so we have to do it manually
		Dictionary<string, object> d = getDictionary("user");
		// Built from the nested "user" dictionary, since it is not turned into an object
		// automatically.
		user = DataObject.create<User>(d);
	}

	public int getRanking(){
		return getInt("ranking");
	}

	public int getScore(){
		return getInt("score");
	}
}

/*
 * Wraps the dictionary data of a user and of related records in typed accessors built on
 * DataObject. User.buildData splits the user record into nested objects for achievements,
 * currency, challenges, in-app items, profile, stats and push settings, each created from its own
 * sub-dictionary, and then calls Init on the profile with its owning user. Several getters read
 * the current user through UserManager instead of their own data, and device changes go through a
 * DynamoUser built from the user's id. The smaller classes map stored strings and numbers to game
 * enums and counts, with defaults for missing or unknown values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Amazon.Runtime;
using Amazon.CognitoIdentity.Model;
using System.Linq;

/// <summary>
/// Profile part of a user record: the energy objects are linked to it at construction, the storage
/// objects only once Init runs.
/// </summary>
public class UserProfile : DataObject {

	public SpEnergy SpEnergy;
	public MpEnergy MpEnergy;
	public List<ChestReward> ChestReward;
	public AvatarStorage Avatar;
	public BannerStorage Banner;
	public PhotoStorage Photo;
	public int LevelIncreased;

	public UserProfile ()
	{
		SpEnergy = new SpEnergy(this);
		MpEnergy = new MpEnergy(this);
		ChestReward = new List<ChestReward>();
	}

	/// <summary>
	/// Must run after the profile data is set; User.buildData calls it right after creating the
	/// profile.
	/// </summary>
	public void Init(User user)
	{
		this.Avatar = new AvatarStorage(user);
		this.Banner = new BannerStorage(user);
		this.Photo = new PhotoStorage(user);
	}

	public int GetRank() {
		return getInt("rank");
	}

	public string GetLanguage() {
		return getString ("language");
	}

	public void SetLanguage(string language) {
		setString ("language", language);
	}

	public int GetMaxSlot() {
		return getInt ("maxSlot");
	}

	/// <summary>
	/// Only a stored value of exactly 1 counts as premium.
	/// </summary>
	public bool HasPremium() {
		if (getInt ("premium") == 1)
			return true;
		else
			return false;
	}

	public int GetIndexLeaderboardAll()
	{
		return getInt ("leaderboard-all");
	}

	public int GetIndexLeaderboardAllCount()
	{
		return getInt ("leaderboard-all-count");
	}

	public int GetIndexLeaderboardDaily()
	{
		return getInt ("leaderboard-daily");
	}

	public int GetIndexLeaderboardDailyCount()
	{
		return getInt ("leaderboard-daily-count");
	}

	public int GetIndexLeaderboardMonthly()
	{
		return getInt ("leaderboard-monthly");
	}

	public int GetIndexLeaderboardMonthlyCount()
	{
		return getInt ("leaderboard-monthly-count");
	}

	public int GetIndexLeaderboardWeekly()
	{
		return getInt ("leaderboard-weekly");
	}

	public int GetIndexLeaderboardWeeklyCount()
	{
		return getInt ("leaderboard-weekly-count");
	}

	public int GetLevel()
	{
		return getInt ("level");
	}

	public void SetLevel(int count)
	{
		setInt ("level", count);
	}

	/// <summary>
	/// Besides storing level + 1, it sends the new level as a leaderboard score and counts each
	/// raise in LevelIncreased, which nothing here resets.
	/// </summary>
	public void IncreaseLevel ()
	{
		int count = getInt ("level");
		count += 1;
		setInt ("level", count);
		AchievementLibrary.Instance.SetLeaderboardScore (count);
		LevelIncreased += 1;
	}

	/// <summary>
	/// Sets the default values.
	/// </summary>
	public void SetDefaultValues ()
	{
		SetLevel (1);
		HighestSetting = 1;
	}

	/// <summary>
	/// Gets the SpEnergy cost from configuration.
	/// </summary>
	/// <returns>The SpEnergy cost.</returns>
	/// <param name="challengeId">The id of the challenge.</param>
	public int GetSpEnergyConfigCost(int challengeId)
	{
		// Looks for the key built from the challenge id; for example, id 4 matches
		// "SP_ENERGY_COST_4". Returns -1 when no entry matches.
		Dictionary<string, object> jData = this.getDictionary ("spEnergyConfigCost" );
		foreach (KeyValuePair<string, object> kvp in jData) 
		{
			if(kvp.Key == ("SP_ENERGY_COST_" + challengeId))
			{
				return Convert.ToInt32(kvp.Value);
			}
		}

		return -1;
	}

	public int GetSpEnergyMultiplayerConfigCost()
	{
		return getInt ("spEnergyMultiplayerCost");
	}

	public int GetSpEnergyMultiplayerFriendConfigCost()
	{
		return getInt ("spEnergyMultiplayerFriendCost");
	}

	public void CreateChestReward(ChestColor chestColor)
	{
		var chestReward = new ChestReward (chestColor);
		ChestReward.Add (chestReward);
	}

	/// <summary>
	/// The getter returns 3 whenever the current user owns the premium in-app item, whatever value
	/// is stored; the setter always writes the stored value.
	/// </summary>
	public int HighestSetting {
		get {
			int highestSetting = getInt ("highestSetting");

			if( UserManager.Instance.currentUser.inApp.HasItem( IAPItem.Premium))
			{
				highestSetting = 3;
			}

			return highestSetting;

		}set{
			this.setInt("highestSetting", value);
		}
	}
}
public class UserPush : DataObject {
	public UserPush(){}
	
	public string getPushId () {
		return getString("pushid");
	}
	public void setPushId (string pushId ) {
		setString("pushid", pushId);
	}
}
public class UserStats : DataObject
{ 
	public List<UserStatsCategory> categoryStats = new List<UserStatsCategory>();

	public UserStats()
	{
	}

	/// <summary>
	/// Rebuilds the category stats from the "categories" dictionary. The characters of a key after
	/// the first two are parsed as the category id, so a key like "xx15" gives id 15, and that id
	/// is written into the category's data. Keys of two characters or fewer are skipped, and a
	/// non-numeric tail makes int.Parse throw.
	/// </summary>
	protected override void buildData(){
		base.buildData();

		Dictionary<string, object> stats = data.getDictionary("categories");
		foreach(KeyValuePair<string, object> kvp in stats){
			Dictionary<string, object> catStat =  ( kvp.Value as Dictionary<string, object> );
			UserStatsCategory userstat =DataObject.create<UserStatsCategory>( catStat );

			if( kvp.Key.Length  > 2)
			{
				int j = int.Parse( kvp.Key.Substring(2) );
				
				userstat.data.Add("id", j );
				categoryStats.Add( userstat );
			}
			
		}
	}
	public UserStatsCategory getStatCategory ( int id ) {
		foreach( UserStatsCategory cat in categoryStats)
		{
			if( cat.getId() == id){
				return cat;
			}
		}
		// A missing category comes back as a new empty one with its id set; it is not added to the
		// list.
		UserStatsCategory newCat = new UserStatsCategory();
		newCat.data.Add("id", id );
		return newCat;
	}

	public int getNbGameWin () {
		return getInt ("nbGameWin");
	}
	
	/// <summary>
	/// Give-ups count as losses here but not in getNbGameFinished: with 5 wins, 3 losses and 2
	/// give-ups, the total is 10 and finished is 8.
	/// </summary>
	public int getNbGameLose () {
		return getInt ("nbGameLose") + getInt ("nbGameGiveUp") ;
	}

	public int getNbGameTotal()
	{
		return getNbGameLose ()+getNbGameWin();
	}

	public int getNbGameFinished()
	{
		return getNbGameWin()+getInt ("nbGameLose");
	}

	public int getNbRoundLongestGame () {
		return getInt ("nbRoundLongestGame");
	}

	public int getNbRoundWin () {
		return getInt ("nbRoundWin");
	}
	public int getNbRoundDraw () {
		return getInt ("nbRoundDraw");
	}

	public int getNbRoundLose () {
		return getInt ("nbRoundLose");
	}
	public int getNbQuestionsRight () {
		return getInt ("nbQuestionsRight");
	}
	public int getNbQuestionsWrong () {
		return getInt ("nbQuestionsWrong");
	}

	/// <summary>
	/// Reads the current user's challenge progress, not this object's data. Returns 1 only for a
	/// world marked true, and 0 when it is missing or false.
	/// </summary>
	public int GetCompleteWorldFinishNormal (int worldId)
	{
		Dictionary<int, bool> challengeWorldFinish = UserManager.Instance.currentUser.challenges.WorldCompleteNormal;

		if (challengeWorldFinish.ContainsKey (worldId) && challengeWorldFinish [worldId] == true)
			return 1;
		else
			return 0;
	}

	public int GetCompleteWorldFinishPerfect (int worldId)
	{
		Dictionary<int, bool> challengeWorldFinish = UserManager.Instance.currentUser.challenges.WorldCompletePerfect;
		
		if (challengeWorldFinish.ContainsKey (worldId) && challengeWorldFinish [worldId] == true)
			return 1;
		else
			return 0;
	}
}
public class User : DataObject { 

	private bool _isFirstLogin;

	public List<string> devices = new List<string>();
	public UserAchievements achievements = new UserAchievements();
	public UserCurrency currency = new UserCurrency();
	public UserChallenges challenges = new UserChallenges();
	public UserInApp inApp = new UserInApp();
	public UserProfile profile = new UserProfile();
	public UserStats stats = new UserStats();
	public UserPush push = new UserPush();

	public User () {}
	public void update ( DynamoUser obj) {
		this.updateData ( obj.toData() );
		this.buildData ();
	}
	/// <summary>
	/// base.buildData runs first so that the getters below read the new data. The challenges are
	/// parsed, and the profile is given this user, right after each is created.
	/// </summary>
	protected override void buildData () {
		base.buildData ();
		devices = getListString("devices");
		achievements = create<UserAchievements> (getDictionary("achievements"));
		currency =create<UserCurrency> (getDictionary("currencies"));
		challenges =create<UserChallenges>( getDictionary("challenges"));
		challenges.ParseChallenges ();
		inApp = new UserInApp (getListString("inapp"));
		profile =create<UserProfile> (getDictionary("profile"));
		profile.Init(this);
		stats =create<UserStats> (getDictionary("stats"));

		push =create<UserPush> (getDictionary("push"));
	}

	/// <summary>
	/// A user exists once its data holds a non-empty id.
	/// </summary>
	public bool exist ()
	{
		if( this.getId () == string.Empty)
		{
			return false;
		}
		return true;
	}
	public string getId () {
		return getString("id");
	}
	/// <summary>
	/// DynamoUser changes the list (shared with this user) before it writes. It skips the write when
	/// the device is already present (or already absent, on removal) and still reports "none".
	/// </summary>
	public void addDevice ( string endPointArn, Action<ErrorDynamo> callback ) {

		Debug.Log ( "Trying to add device : "+endPointArn );

		getDynamoTable().addDevice( endPointArn, delegate(ErrorDynamo err){

			switch( err.name){
			case "none":
				Debug.Log ("Add device : "+endPointArn );
				
				break;
			}
			if( callback != null) callback(err);
		});
	}

	public void removeDevice ( string endPointArn, Action<ErrorDynamo> callback ) {
		
		Debug.Log ("Trying to remove device : "+endPointArn );
		
		getDynamoTable().removeDevice( endPointArn, delegate(ErrorDynamo err){
			
			switch( err.name){
			case "none":
				Debug.Log ("Remove device : "+endPointArn );
				
				break;
			}
			if( callback != null) callback(err);
		});
	}

	/// <summary>
	/// No get is done on the returned object; update needs only the key to be set, because exist
	/// checks nothing else.
	/// </summary>
	public DynamoUser getDynamoTable () {
		DynamoUser dynamoTable = new DynamoUser ();
		dynamoTable.primaryAttribute.setValue( getId() );
		dynamoTable.devices = devices;
		return dynamoTable;
	}

	public void setNickname ( string name ) {
		setString("nickname", name);
	}

	public string getNickname () {
		return getString("nickname");
	}

	/// <summary>
	/// Users without a Facebook id show their nickname. Others show the name from the friend
	/// manager, falling back to the nickname when that name is null.
	/// </summary>
	public string getDisplayName()
	{
		if (GetFacebookId () == 0)
			return getNickname ();

		var name = UserFriendManager.Instance.GetName (GetFacebookId ());

		return name == null ? getNickname () : name;
	}

	public string getEmail () {
		return getString ("email");
	}

	public void setEmail ( string email) {
		setString("email", email);
	}
	public string getPassword () {
		return getString ("password");
	}

	public void setPassword ( string pw) {
		setString("password", pw);
	}

	/// <summary>
	/// An empty or missing id gives 0; a non-numeric one makes Convert.ToInt64 throw.
	/// </summary>
	public long GetFacebookId()
	{
		string facebookIdStr = getString("facebook_id");
		if (string.IsNullOrEmpty (facebookIdStr)) 
		{
			return 0;
		}
		return Convert.ToInt64(facebookIdStr);
	}

	public string GetFacebookIdAsString()
	{
		return getString("facebook_id");
	}

	public void SetFacebookId(string fbId)
	{
		setString("facebook_id", fbId);
	}

	/// <summary>
	/// Only multiplayer games among the current games are checked, and the id is matched against
	/// either player.
	/// </summary>
	public bool hasMatchWithUserID ( string id )
	{
		foreach( Game game in UserManager.Instance.currentGames)
		{
			if( game is MultiplayerGame)
			{
				var multiplayerGame = game as MultiplayerGame;
				if( game.user1.getId() == id
				   ||
				   multiplayerGame.user2.getId() == id
				   ){
					return true;
				}
			}
		}
		return false;
	}

	public void SetDefaultValues ()
	{
		currency.SetDefaultValues ();
		profile.SetDefaultValues ();
	}

	/// <summary>
	/// A true result is cached for the object's lifetime, while a false one is worked out again on
	/// each call. It needs both the stored camera value to be within 0.01 of zero and the
	/// challenges to hold default data.
	/// </summary>
	public bool IsFirstLogin()
	{
		if (_isFirstLogin)
			return true;

		_isFirstLogin = Math.Abs(QuadaTix.Framework.Singleton<QuadaTix.Framework.DataManagement>.Instance.Get(Config.DatakeyAnimCamPos).Float) < 0.01f
			&& challenges.IsDefaultData();

		return _isFirstLogin;
	}

	public bool IsEmpty()
	{
		return string.IsNullOrEmpty (getNickname ());
	}

}
[Serializable]
public class CognitoIdentity : DataObject { 
	public CognitoIdentity () {}

	/// <summary>
	/// Wraps the given dictionary as the identity's data without reading it.
	/// </summary>
	public static CognitoIdentity create (Dictionary<string, object> jData ) {
		CognitoIdentity cognito = new CognitoIdentity ();
		cognito.data = jData;
		return cognito;
	}
	public string getIdentityID () {
		return getString("IdentityId");
	}

	public string getToken () {
		return getString("Token");
	}

	public void MakeTokenEmpty()
	{
		setString ("Token", string.Empty);
	}
}
public class UserReward : DataObject { 

	public UserReward () {}
	public int getGold () {
		return getInt("gold");
	}
	public int getCamembert () {
		return getInt("camembert");
	}
	public int getRank () {
		return getInt("rank");
	}
	public int getTicket () {
		return getInt("ticket");
	}
	public int getJoker () {
		return getInt("joker");
	}

	/// <summary>
	/// An unknown or missing value falls back to Normal.
	/// </summary>
	public GameType getGameType () {
		switch( getString("gameType")){
		case "NORMAL" : 
			return GameType.Normal;
		case "DEFY" : 
			return GameType.Defy;
		default : 
			return GameType.Normal;
		}
	}

	/// <summary>
	/// An unknown or missing value counts as a loss.
	/// </summary>
	public GameUserState getVictoryState () {
		switch( getString("gameUserState")){
		case "WIN" : 
			return GameUserState.Win;
		case "LOSE" : 
			return GameUserState.Lose;
		case "WIN_GIVE_UP" : 
			return GameUserState.WinGiveUp;
		case "LOSE_GIVE_UP" : 
			return GameUserState.LoseGiveUp;
		default : 
			return GameUserState.Lose;
		}
	}
	public int getUnlockRound () {
		return getInt("unlockRound");
	}

}
public class UserStatsCategory : DataObject { 
	public UserStatsCategory () {}
	
	public int getIdCategory() {
		return getInt ("id");
	}
	public int getNbQuestionsRight () {
		return getInt ("nbQuestionsRight");
	}
	
	public int getNbQuestionsWrong () {
		return getInt ("nbQuestionsWrong");
	}
}
public class AppSettings : DataObject {

	public AppSettings () {
	}
	public AppSettings ( string json ) : base(json)
	{
	}

	public static AppSettings create (Dictionary<string, object> jData ) {
		AppSettings appSetting = new AppSettings ();
		appSetting.data = jData;
		return appSetting;
	}
	/// <summary>
	/// Adds a version of "0.1" as the default entry.
	/// </summary>
	protected override void setDefaultValues () {
		data.Add("version", "0.1");
	}

	public string getVersion () {
		return this.getString ("version");
	}
	/// <summary>
	/// Reads any key as an int through getInt.
	/// </summary>
	public int get (string key) {
		return this.getInt (key);
	}

}

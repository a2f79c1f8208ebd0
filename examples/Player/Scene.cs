// The engine's part of loading the game's scene: the objects the code expects to find, built in code (there is no
// scene file). Config's inspector values come from src/Resources/Config.json; the Player and the tests both use this.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
	public static GameObject Canvas;
	public static GameObject Environment;
	public static Dictionary<int, ChallengeConfig> Challenges;
	public static Dictionary<int, ChallengePointView> Points;

	static readonly Assembly game = typeof(MainBootstrap).Assembly;

	/// <summary>
	/// Loads the scene against the server at serverAddress (e.g. "http://127.0.0.1:5080/"). Objects are made inactive,
	/// filled like the inspector does, then activated, so Awake sees its serialized fields.
	/// </summary>
	public static MainBootstrap Load(string serverAddress)
	{
		Frames.Reset();
		GeneralConfig.REST_SERVER_URI = serverAddress;
		GeneralConfig.FACEBOOK_GRAPH_URI = serverAddress;
		Config.QuestionImagePath = serverAddress + "images/";
		var data = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Config.json"))).RootElement;

		var boot = Make<MainBootstrap>("MainBootstrap", null);
		Challenges = data.GetProperty("ChallengeConfigs").EnumerateArray().Select(e => (ChallengeConfig)Fill(ScriptableObject.CreateInstance(typeof(ChallengeConfig)), e)).ToDictionary(c => c.ChallengeID);

		Environment = new GameObject("Environment");
		var map = Child(Environment, "Map");
		Points = new Dictionary<int, ChallengePointView>();
		ChallengePointView prev = null;
		foreach (var id in data.GetProperty("ChallengePoints").EnumerateArray().Select(e => e.GetInt32()))
		{
			var point = new GameObject("ChallengePoint" + id);
			point.SetActive(false);
			point.transform.SetParent(map.transform, false);
			foreach (var name in new[] { "Locked", "Active", "Done", "Invisible" }) Child(point, name).AddComponent<Animator>();
			MakePath(point, "Done/Waypoint/WaypointCenter");
			var view = Points[id] = Wire(point.AddComponent<ChallengePointView>());
			view.ChallengeConfig = Challenges[id];
			if (prev != null) prev.NextChallengePoint = view;
			prev = view;
		}
		MakePath(Environment, "MainMenu/Container/Ocean/Assets/HumpbackWhalesStart");
		Make<OceanPathView>("OceanPath", map);
		for (int n = 2; n <= data.GetProperty("Config").GetProperty("Settings").GetArrayLength(); n++) Make<SettingLockView>("SettingLock" + n, map).SettingId = n;

		var config = new GameObject("Config");
		config.SetActive(false);
		Fill(config.AddComponent<Config>(), data.GetProperty("Config"));
		config.SetActive(true);
		new GameObject("LanguageManager").AddComponent<QuadaTix.Framework.LanguageManager>();
		new GameObject("UserFriendManager").AddComponent<UserFriendManager>();
		var sound = new GameObject("BgSound");
		sound.SetActive(false);
		var bg = sound.AddComponent<BgSound>();
		bg.AudioOcean = "AmbientOcean"; bg.AudioMatch = "AmbientTheme"; bg.AudioTutorial = "TutorialTheme"; bg.AudioGameplay = "GameplayTheme";
		sound.SetActive(true);
		foreach (var point in Points.Values) point.gameObject.SetActive(true);

		Canvas = new GameObject("Canvas", typeof(Canvas));
		foreach (Layer layer in Enum.GetValues(typeof(Layer)))
		{
			var type = game.GetType(layer + "View");
			if (type != null && type.IsSubclassOf(typeof(MonoBehaviour))) AddLayer(type, layer.ToString());
		}
		AddGameParts(Canvas.GetComponentInChildren<GameView>());
		AddResultParts(Canvas.GetComponentInChildren<SpGameResultView>());
		var bar = Canvas.GetComponentInChildren<ResourceBarView>();
		foreach (var item in new[] { bar.ResourcePrefab, bar.ResourcePrefabEnergy })
		{
			item.AddComponent<Animator>();
			foreach (var path in new[] { "Icon", "Amount (1)", "RefillCounter/Amount" }) MakePath(item, path).AddComponent<Image>();
			Child(item, "Amount").AddComponent<Text>();
		}
		foreach (var view in new Component[] { Canvas.GetComponentInChildren<SearchOpponentView>(), Canvas.GetComponentInChildren<SpGameResultView>() })
			((List<Text>)view.GetType().GetField("_energyTextList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view)).Add(Child(view.gameObject, "EnergyText").AddComponent<Text>());
		Wire(Make<ChestView>("Chest", Environment));
		Child(Canvas.GetComponentInChildren<UnlockSettingView>().BuyButton, "Text").AddComponent<Text>();
		var mapView = Canvas.GetComponentInChildren<MapView>();
		for (int n = 2; n <= data.GetProperty("Config").GetProperty("Settings").GetArrayLength(); n++) mapView.LockContainers.Add(Child(mapView.gameObject, "Lock" + n).transform);
		var badge = Canvas.GetComponentInChildren<KnowledgePassView>().BadgePrefab;
		badge.AddComponent<Image>();
		badge.AddComponent<Button>();
		Child(badge, "Locked");
		AddCustomizingItems(Canvas.GetComponentInChildren<CustomizingView>());
		AddListPrefabs();
		Part<PlayerProfileView>(Canvas.GetComponentInChildren<KnowledgePassView>().gameObject, "PlayerProfile", typeof(Image)).ReactOnOpenProfile = true;
		AddShopItems(Canvas.GetComponentInChildren<ShopView>());
		AddSettingsParts(Canvas.GetComponentInChildren<SettingsView>());
		AddLibraryBooks(Canvas.GetComponentInChildren<LibraryView>());
		AddNotifications();
		// After the views, so the store's prices reach the shop items.
		new GameObject("InAppLibrary").AddComponent<InAppLibrary>();
		new GameObject("InAppManager").AddComponent<InAppManager>();
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		Make<AdsView>("Ads", Environment);
		new GameObject("MainThreadDispatcher").AddComponent<MainThreadDispatcher>();
		AddFirstLoginParts();
		AddMainMenu();
		AddCardPool();
		return boot;
	}

	/// <summary>
	/// The customizing item prefabs (a button with its image under a mask and the Locked, New and Active marks) and the
	/// profile preview, which CustomizingView finds among its children in Awake.
	/// </summary>
	static void AddCustomizingItems(CustomizingView view)
	{
		foreach (var item in new[] { view.CustomizeItemPrefab, view.CustomizeBannerPrefab })
		{
			item.AddComponent<Button>();
			MakePath(item, "ImageMask/Image").AddComponent<Image>();
			foreach (var name in new[] { "Locked", "New", "Active" }) Child(item, name).SetActive(false);
		}
		view.PlayerProfileView = Part<PlayerProfileView>(view.gameObject, "PlayerProfile", typeof(Image));
	}

	/// <summary>
	/// The row prefabs of the lists: lobby games and defies (a button with the opponent's name; a defy with Accept and
	/// Decline), favourite categories, friends (with the energy cost on both challenge buttons) and ranking rows.
	/// </summary>
	static void AddListPrefabs()
	{
		var lobby = Canvas.GetComponentInChildren<MultiplayerView>();
		foreach (var prefab in new[] { lobby.GamePrefab, lobby.DefyPrefab, Canvas.GetComponentInChildren<FavouriteCategoryView>().Prefab })
			Asset(prefab, typeof(Button), typeof(Text));
		foreach (var name in new[] { "Accept", "Decline" }) Child(lobby.DefyPrefab, name).AddComponent<Button>();
		var friend = Asset(Canvas.GetComponentInChildren<FriendsView>().Prefab, typeof(Button), typeof(FriendView)).GetComponent<FriendView>();
		foreach (var button in new[] { friend.VSButton, friend.MissingEnergyVSButton }) Child(button.gameObject, "EnergyAmount").AddComponent<Text>();
		var ranking = Canvas.GetComponentInChildren<RankingView>();
		Asset(ranking.RankingPrefab, typeof(PlayerRankingView)).GetComponent<PlayerRankingView>().Highlight.SetActive(false);
		Asset(ranking.EmptyPrefab);
	}

	/// <summary>
	/// The profile selection's item prefabs (an avatar button with its image under a mask and an inactive Active mark,
	/// the Facebook button) with AvatarCount as the avatar list has it, and the event system the name input selects in.
	/// </summary>
	static void AddFirstLoginParts()
	{
		var selection = Canvas.GetComponentInChildren<TutorialProfileSelectionView>();
		selection.AvatarCount = Config.Instance.ProfileAvatars.Count;
		Asset(selection.FacebookPrefab, typeof(Button));
		MakePath(Asset(selection.AvatarPrefab, typeof(Button)), "ImageMask/Image").AddComponent<Image>();
		Child(selection.AvatarPrefab, "Active").SetActive(false);
		EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	/// <summary>
	/// The main menu's environment view and its map camera, whose animator plays a clip for each setting, with the art
	/// the clips show and animate (the ocean's grid projector, the jungle's panthers and crocodile, a grassland parrot).
	/// </summary>
	static void AddMainMenu()
	{
		var menu = Environment.transform.Find("MainMenu").gameObject;
		menu.AddComponent<EnvMainMenuView>();
		foreach (var path in new[] { "Ocean/GridProjector", "Jungle/Assets/Animals/Panther", "Grassland/Animals/Parrots/Parrot1Container" }) MakePath(menu, "Container/" + path);
		MakePath(menu, "Container/Jungle/Assets/Animals/PantherMover").AddComponent<Animator>();
		var crocodile = MakePath(menu, "Container/Jungle/Assets/Animals/Crocodile");
		crocodile.AddComponent<Animator>();
		crocodile.AddComponent<AudioSource>();
		var cam = MakePath(menu, "Container/Camera");
		cam.SetActive(false);
		cam.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController();
		var names = Config.Instance.Settings.Select(s => s.World.ToString()).ToList();
		typeof(AnimationCam).GetField("animationNames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cam.AddComponent<AnimationCam>(), names);
		cam.SetActive(true);
	}

	/// <summary>The object pool with its inactive "Card" template, a photo card of the library's book pages.</summary>
	static void AddCardPool()
	{
		var pool = new GameObject("ObjectPool");
		var card = Child(pool, "Card");
		card.SetActive(false);
		card.AddComponent<Button>();
		MakePath(card, "Mask/Image").AddComponent<Image>();
		Child(card.transform.Find("Mask").gameObject, "Locked");
		Child(card, "Notification");
		pool.AddComponent<ObjectPool>();
	}

	/// <summary>The shop's items: a button for each store item, with its IAPConfig.</summary>
	static void AddShopItems(ShopView shop)
	{
		foreach (IAPItem item in Enum.GetValues(typeof(IAPItem)))
		{
			var go = Child(shop.gameObject, item.ToString());
			go.SetActive(false);
			go.AddComponent<Button>();
			var view = Wire(go.AddComponent<ShopIAPView>());
			view.IAPConfig = ScriptableObject.CreateInstance<IAPConfig>();
			view.IAPConfig.IAPItem = item;
			view.IAPConfig.LocaIDHeadline = "shop_headline_" + item;
			view.IAPConfig.LocaIDDesc = "shop_desc_" + item;
			view.Bought.AddComponent<Image>();
			go.SetActive(true);
		}
	}

	/// <summary>The settings layer's language switch and its two mute toggles, for the music and the sound effects.</summary>
	static void AddSettingsParts(SettingsView settings)
	{
		Part<SwitchLanguagesView>(settings.gameObject, "SwitchLanguages");
		Part<MuteSoundMusicView>(settings.gameObject, "MuteMusic").SoundStatus = QuadaTix.Framework.SoundManager.SoundType.Music;
		Part<MuteSoundMusicView>(settings.gameObject, "MuteSound").SoundStatus = QuadaTix.Framework.SoundManager.SoundType.Soundeffect;
	}

	/// <summary>The library's books, one a world the library images have pictures of, each a button with its counter.</summary>
	static void AddLibraryBooks(LibraryView library)
	{
		foreach (var world in new[] { World.Jungles, World.Grassland, World.BluePlanet })
			Part<LibraryBookView>(library.gameObject, "Book" + world, typeof(Button)).World = world;
	}

	/// <summary>The menu buttons' badges with their "Text": the opened menu's for each area, the main menu's for all.</summary>
	static void AddNotifications()
	{
		foreach (var type in new[] { NotificationType.KnowledgePass, NotificationType.Library, NotificationType.Shop, NotificationType.Everything })
		{
			var menu = type == NotificationType.Everything ? (Component)Canvas.GetComponentInChildren<MainMenuView>() : Canvas.GetComponentInChildren<OpenMenuView>();
			var badge = Part<NotificationView>(menu.gameObject, type + "Notification");
			badge.NotificationType = type;
			Child(badge.gameObject, "Text").AddComponent<Text>();
		}
	}

	/// <summary>A view on a child object of parent, after the given components, with its inspector fields wired.</summary>
	static T Part<T>(GameObject parent, string name, params Type[] with) where T : Component
	{
		var go = Child(parent, name);
		go.SetActive(false);
		foreach (var type in with) go.AddComponent(type);
		var view = Wire(go.AddComponent<T>());
		go.SetActive(true);
		return view;
	}

	/// <summary>The result layer's three chest reward slots, each with an Amount text and a Container.</summary>
	static void AddResultParts(SpGameResultView view)
	{
		var slots = (List<GameObject>)typeof(SpGameResultView).GetField("RewardSlots", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
		for (int i = 0; i < 3; i++)
		{
			var slot = Child(view.gameObject, "RewardSlot" + i);
			Child(slot, "Amount").AddComponent<Text>();
			Child(slot, "Container");
			slots.Add(slot);
		}
	}

	/// <summary>The game layer's parts: four answer buttons, the progress dot, timer, header and joker buttons.</summary>
	static void AddGameParts(GameView view)
	{
		for (int i = 0; i < 4; i++)
		{
			var answer = Child(view.gameObject, "Answer" + i);
			Child(answer, "Color");
			Child(answer, "Text").AddComponent<Text>();
			foreach (var slot in new[] { "Player1Slot", "Player2Slot" }) MakePath(answer, "PlayerSlotMask/" + slot + "/ProfilePic").AddComponent<Image>();
			view.AnswerButtons.Add(answer.AddComponent<Button>());
			answer.AddComponent<Image>();
			answer.AddComponent<Animator>();
			answer.AddComponent<AnswerView>().Index = i;
		}
		foreach (var name in new[] { "DotActive", "DotRight", "DotWrong" }) Child(view.DotPrefab, name).SetActive(false);
		foreach (var type in new[] { typeof(TimerView), typeof(HeaderView), typeof(FiftyFiftyJokerView), typeof(TimeJokerView) })
		{
			var go = Child(view.gameObject, type.Name.Replace("View", ""));
			go.SetActive(false);
			go.AddComponent<Button>();
			Wire(go.AddComponent(type));
			go.SetActive(true);
		}
	}

	/// <summary>A view object under the canvas, named after its layer, with its inspector fields wired.</summary>
	public static Component AddLayer(Type viewType, string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.SetActive(false);
		go.transform.SetParent(Canvas.transform, false);
		var view = Wire(go.AddComponent(viewType));
		go.SetActive(true);
		return view;
	}

	static T Make<T>(string name, GameObject parent) where T : Component
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject MakePath(GameObject root, string path)
	{
		foreach (var name in path.Split('/')) root = root.transform.Find(name)?.gameObject ?? Child(root, name);
		return root;
	}

	static IEnumerable<FieldInfo> InspectorFields(Type type)
	{
		for (; type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
					yield return f;
	}

	/// <summary>
	/// Gives each empty object or UI field of a component a child object named after the field, as the scene's
	/// inspector links do; lists and arrays start empty, as Unity deserializes them.
	/// </summary>
	public static T Wire<T>(T component) where T : Component
	{
		foreach (var f in InspectorFields(component.GetType()))
		{
			if (f.GetValue(component) != null) continue;
			if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(f.FieldType));
			else if (f.FieldType == typeof(GameObject)) f.SetValue(component, Child(component.gameObject, f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Component).Assembly)
				f.SetValue(component, f.FieldType == typeof(Transform) ? Child(component.gameObject, f.Name).transform : Child(component.gameObject, f.Name).AddComponent(f.FieldType));
		}
		return component;
	}

	static object Fill(object target, JsonElement json)
	{
		foreach (var p in json.EnumerateObject())
		{
			if (p.Name == "name" && target is UnityEngine.Object named) { named.name = p.Value.GetString(); continue; }
			var f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new InvalidDataException("Config.json: no field " + target.GetType().Name + "." + p.Name);
			f.SetValue(target, Value(f.FieldType, p.Value));
		}
		return target;
	}

	static object Value(Type type, JsonElement json)
	{
		if (type == typeof(ChallengeConfig)) return Challenges[json.GetInt32()];
		if (type == typeof(ChallengePointView)) return Points[json.GetInt32()];
		if (type == typeof(Sprite)) return Sprite(json.GetString());
		if (type == typeof(GameObject)) return Prefab(json);
		if (type == typeof(Color)) { var c = json.EnumerateArray().Select(e => e.GetSingle()).ToArray(); return new Color(c[0], c[1], c[2], c[3]); }
		if (type.IsEnum) return Enum.Parse(type, json.GetString());
		if (type == typeof(string)) return json.GetString();
		if (type.IsPrimitive) return Convert.ChangeType(json.ToString(), type, System.Globalization.CultureInfo.InvariantCulture);
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			var list = (IList)Activator.CreateInstance(type);
			foreach (var e in json.EnumerateArray()) list.Add(Value(type.GetGenericArguments()[0], e));
			return list;
		}
		var obj = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
		return Fill(obj, json);
	}

	public static Sprite Sprite(string name)
	{
		var sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	static GameObject assets;

	/// <summary>A view's prefab: moved under the inactive asset holder, as a prefab asset is, with these components wired.</summary>
	static GameObject Asset(GameObject prefab, params Type[] components)
	{
		if (assets == null) { assets = new GameObject("Assets"); assets.SetActive(false); }
		prefab.transform.SetParent(assets.transform, false);
		foreach (var type in components) Wire(prefab.AddComponent(type));
		return prefab;
	}

	/// <summary>Prefabs are kept under an inactive holder, so only their instances take part in the game.</summary>
	static GameObject Prefab(JsonElement json, GameObject parent = null)
	{
		if (parent == null)
		{
			if (assets == null) { assets = new GameObject("Assets"); assets.SetActive(false); }
			parent = assets;
		}
		if (json.ValueKind == JsonValueKind.String) return Child(parent, json.GetString());
		var go = Child(parent, json.GetProperty("name").GetString());
		if (json.TryGetProperty("children", out var children))
			foreach (var c in children.EnumerateArray()) Prefab(c, go);
		if (json.TryGetProperty("components", out var components))
			foreach (var c in components.EnumerateArray()) Wire(go.AddComponent(game.GetType(c.GetString()) ?? typeof(Component).Assembly.GetTypes().First(t => t.Name == c.GetString())));
		return go;
	}
}

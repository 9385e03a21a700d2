// The scenes of the game, laid out in code as the engine's editor would hold them: the objects,
// names, tags, inspector values and button wiring that the scripts use. Textures and sound clips
// are blank placeholders. Courses lie away from the origin, since a replay stops at a zero position.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Host.Load runs the builder registered under a scene's name. desert and village get the same
	/// 3D layout and desert_2d the 2D one, so here only is2DRACE tells the courses apart.
	/// </summary>
	public static void Register()
	{
		Host.RegisterScene("MainMenu", MainMenu);
		Host.RegisterScene("loading", Loading);
		Host.RegisterScene("desert", () => Race(false));
		Host.RegisterScene("village", () => Race(false));
		Host.RegisterScene("desert_2d", () => Race(true));
	}

	// The number of obstacle controls on course n (0 to 12).
	public static int ControlsOf(int course) { return 3 + course % 3; }

	/// <summary>
	/// Every object is placed at x 100 and the given z, with z as the distance along a course. An
	/// object made inactive is not found by GameObject.Find, so Program's "click" and "enter"
	/// cannot name it until a script activates it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		go.transform.position = new Vector3(100, 0, z);
		return go;
	}

	/// <summary>
	/// The text defaults to empty, and Program.Show lists only labels with text, so an empty label
	/// stays out of "show" until a script writes to it.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
	{
		UILabel label = Make(name, parent, active: active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A button sends function to target, or to the object tagged "GameController" found when it is enabled.
	static GameObject Button(string name, GameObject parent, string function, GameObject target = null, bool active = true)
	{
		GameObject go = Make(name, parent, active: active);
		BBUIButtonMessage message = go.AddComponent<BBUIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.FunctionToCall = function;
		message.isAutoFindTarget = target == null;
		return go;
	}

	/// <summary>
	/// Returns count blank textures named name_0 up to name_{count-1}. For example,
	/// Textures("hanoverian", 4) gives hanoverian_0 to hanoverian_3. The lists hold 4, 3 and 3
	/// entries, so any index a script uses into them must stay below those counts.
	/// </summary>
	static Texture[] Textures(string name, int count)
	{
		Texture[] list = new Texture[count];
		for (int i = 0; i < count; i++) list[i] = new Texture2D { name = name + "_" + i };
		return list;
	}

	static SkinnedMeshRenderer Mesh(string name, GameObject parent) { return Make(name, parent).AddComponent<SkinnedMeshRenderer>(); }

	static void MainMenu()
	{
		// The menu object carries the GameController tag. The untargeted base-menu buttons
		// auto-find it, and Program's "send" reaches BBmenuController on it.
		GameObject menu = Make("MenuController", tag: "GameController");
		BBmenuController controller = menu.AddComponent<BBmenuController>();
		Make("helpButton");
		controller.HelpWindows = Make("HelpWindows");
		GameObject baseMenu = controller.BaseMenuWindow = Make("BaseMenuWindow");
		foreach (string name in new[] { "BUTTON_LEVEL_1_DESERT", "BUTTON_LEVEL_1_VILLAGE", "BUTTON_LEVEL_1_DESERT_2D", "BUTTON_CUSTOMIZE_AVATAR",
			"BUTTON_RANKING", "BUTTON_ShowJumping_1", "BUTTON_ShowJumping_2", "BUTTON_GPlayService", "BUTTON_PLAY_YOUR_COURSE" })
			Button(name, baseMenu, "GotMenuButtonClick");

		// Settings: the lists are widgets for the host's "send"; the toggle sends itself when tapped.
		GameObject settings = controller.mobileSettings = Make("mobileSettings", baseMenu);
		foreach (string name in new[] { "QualityList", "TurnAtList", "TurnSpeedList" }) Make(name, settings);
		GameObject gyroscope = Make("ToggleGyroscope", settings);
		gyroscope.AddComponent<UIToggle>().value = true;
		BBUIButtonMessage toggled = gyroscope.AddComponent<BBUIButtonMessage>();
		toggled.target = menu;
		toggled.functionName = "setUseGyroscopeValue";

		controller.checkForNickname = Make("checkForNickname", active: false);
		Label("LabelNickname", controller.checkForNickname, "Choose your nickname");

		controller.chooseLevelWindow = CourseWindow("chooseLevelWindow", true);
		controller.chooseLevelWindow_2D = CourseWindow("chooseLevelWindow_2D", true);
		// Only the two choose-level windows tag their buttons "scrollButtons". The ranking panel
		// is a child of this window, so it is enabled with the window, and its OnEnable and
		// OnDisable switch BBStaticVariable.isRankingButtonCommand.
		controller.rankingWindow = CourseWindow("rankingWindow", false);
		GameObject panel = Make("BBPanelViewRanking", controller.rankingWindow);
		panel.AddComponent<BBPanelViewRanking>().LabelRanking = panel.AddComponent<UILabel>();

		// The Play Games buttons name gplay as their target, so gotGPlayServiceButtonClick goes to
		// BBGplayController rather than to the menu controller.
		GameObject gplay = controller.GPlayServiceWindow = Make("GPlayWindow", active: false);
		gplay.AddComponent<BBGplayController>();
		foreach (string name in new[] { "BUTTON_GPlayLogin", "BUTTON_GPlayServiceAchievement", "BUTTON_GPlayServiceLeaderBoard", "BUTTON_GPlayServiceSHARE", "BUTTON_GPlayClose" })
			Button(name, gplay, "gotGPlayServiceButtonClick", gplay);

		// Chat, outside the base menu so that it is there with the nickname window too.
		BBGetBlogMessage chat = menu.AddComponent<BBGetBlogMessage>();
		GameObject chatPanel = Make("ChatPanel");
		chat.LabelSingleMessage = Label("LabelSingleMessage", chatPanel);
		Make("SpriteSingleMessageView", chatPanel).AddComponent<UISprite>();
		Button("BUTTON_CHAT", chatPanel, "gotRequestForShowAllMessages");
		chat.LabelBlogMessages_5 = Label("LabelBlogMessages_5", chatPanel, active: false);
		// LabelBlogMessages_5_go is the label's own object, so showing or hiding it also shows or
		// hides the ChatInput and close-button children made under it.
		chat.LabelBlogMessages_5_go = chat.LabelBlogMessages_5.gameObject;
		Make("ChatInput", chat.LabelBlogMessages_5_go);
		Button("BUTTON_CHAT_CLOSE", chat.LabelBlogMessages_5_go, "gotRequestForShowAllMessagesCLOSE");

		GameObject avatar = Make("SetAvatarController");
		// The avatar buttons target this object, so their GotMenuButtonClick reaches
		// BBSetAvatarController and not BBmenuController.
		BBSetAvatarController avatars = avatar.AddComponent<BBSetAvatarController>();
		GameObject customize = avatars.CustomizeWindow = Make("CustomizeWindow", active: false);
		avatars.SpriteArabianSelected = Make("SpriteArabianSelected", customize, active: false);
		avatars.SpriteHanoverianSelected = Make("SpriteHanoverianSelected", customize);
		avatars.setWindow = Make("setWindow", customize, active: false);
		foreach (string name in new[] { "ArabianHORSERazzaSelected", "HanoverianHORSERazzaSelected" }) Button(name, customize, "GotMenuButtonClick", avatar);
		foreach (string name in new[] { "HanoverianHORSEChangeColor", "ArabianHORSEChangeColor", "HanoverianJOKEYChangeColor", "ArabianJOKEYChangeColor", "ChangeColorSET_DONE" })
			Button(name, avatars.setWindow, "GotMenuButtonClick", avatar);
		avatars.hanoverianTexutureList = Textures("hanoverian", 4);
		avatars.arabianTexutureList = Textures("arabian", 3);
		avatars.jokeyTexutureList = Textures("jokey", 3);
		avatars.hanoverianMeshRenderer = Mesh("HanoverianPreview", customize);
		avatars.arabianMeshRenderer = Mesh("ArabianPreview", customize);
		avatars.hanoverianJOKEYMeshRenderer = Mesh("HanoverianJockeyPreview", customize);
		avatars.arabianJOKEYMeshRenderer = Mesh("ArabianJockeyPreview", customize);
	}

	static GameObject CourseWindow(string name, bool tagged)
	{
		// The window starts inactive, and its twelve buttons are named "1" to "12", so Program's
		// "click 3" works only after a script shows the window.
		GameObject window = Make(name, active: false);
		for (int i = 1; i <= 12; i++) {
			GameObject button = Button(i.ToString(), window, "GotMenuButtonClick");
			button.AddComponent<UISprite>();
			if (tagged) button.tag = "scrollButtons";
		}
		return window;
	}

	static void Loading()
	{
		// BBLoadingController's Start loads BBStaticVariable.levelToLoad at once, so this scene
		// lasts only until that load.
		Make("LoadingController").AddComponent<BBLoadingController>();
		Label("LabelLOADING", null, "Loading...");
	}

	static void Race(bool is2D)
	{
		// BBGameController, BBPostScore and BBTorneoControllerOnGameController share the
		// GameController-tagged object. A SendMessage from a control, such as gotRaceControl or
		// gotPenalty, therefore reaches all three.
		GameObject controller = Make("GameController", tag: "GameController");
		BBGameController game = controller.AddComponent<BBGameController>();
		BBPostScore score = controller.AddComponent<BBPostScore>();
		controller.AddComponent<BBTorneoControllerOnGameController>();
		game.is2DRACE = is2D;

		// The custom course: slots createItem_1..22 and the obstacles "ostacolo_N" they may hold.
		game.myCreateObstacleList = new GameObject[23];
		game.myCreateObstaclePrefabList = new GameObject[23];
		for (int i = 1; i < 23; i++) {
			game.myCreateObstacleList[i] = Make("createSlot_" + i, z: 10 + 10 * i);
			GameObject obstacle = Host.Prefab(Make("ostacolo_" + i, tag: "raceControlTrigger", z: 1));
			obstacle.AddComponent<Collider>();
			// With useRaceController false, a custom obstacle never reports a control number.
			// Passing it only gives a penalty when the horse is not jumping.
			obstacle.AddComponent<raceRegularControl>().useRaceController = false;
			game.myCreateObstaclePrefabList[i] = obstacle;
		}

		// Course n: its ground and its obstacles with the numbered controls.
		game.percorsoLevelList = new GameObject[13];
		game.obstacleLevelList = new GameObject[13];
		for (int n = 0; n < 13; n++) {
			game.percorsoLevelList[n] = Make("percorso_" + n, active: false);
			GameObject obstacles = game.obstacleLevelList[n] = Host.Prefab(Make("obstacles_" + n, active: false));
			for (int k = 1; k <= ControlsOf(n); k++) {
				GameObject control = Make("control_" + k, obstacles, "raceControlTrigger", z: 10 + 30 * k);
				control.AddComponent<Collider>();
				control.AddComponent<raceRegularControl>().idControlNumber = k;
			}
		}
		// Horses start at z 2. Riding straight forward, a horse passes StartTrigger at z 10, then
		// the controls, then FinishTrigger at z 250.
		Make("StartTrigger", z: 10).AddComponent<BBStartEndingRaceController>().isStartingGameTrigger = true;
		Make("FinishTrigger", z: 250).AddComponent<BBStartEndingRaceController>().isEndingGameTrigger = true;
		game.openGateAni = Make("Gate", z: 5).AddComponent<Animation>();
		game.openGateRitornoAni = Make("GateRitorno", z: 5).AddComponent<Animation>();

		GameObject before = Make("BeforeStartWindow");
		// The buttons made here with no target find the GameController when enabled, so they reach
		// BBGameController's gotUIButtonClick, gotPausedButton or gotMainMenuButton.
		game.ButtonSTART_RACE = Button("ButtonSTART_RACE", before, "gotUIButtonClick");
		Button("ButtonPLAY_BEST_PLAYER", null, "gotUIButtonClick");
		game.LabelLEVEL_INFO = Label("LabelLEVEL_INFO", before);
		Label("LabelPLEASE_WAIT", null, "Please wait...");
		GameObject during = game.DuringGameWindow = Make("DuringGameWindow");
		game.LabelSecondsCounter = Label("LabelSecondsCounter", during, "0");
		game.LabelPenaltyCounter = Label("LabelPenaltyCounter", during, "0");
		Button("ButtonPAUSE", during, "gotPausedButton");
		Button("ButtonMAIN_MENU", during, "gotMainMenuButton");
		Label("LabelGamePaused", during, "Game Paused");
		// The window and its replay button start inactive, so "click ButtonREPLAY_RACE" fails
		// until the race's end shows the window.
		game.AfterGameWindow = Make("AfterGameWindow", active: false);
		Button("ButtonREPLAY_RACE", game.AfterGameWindow, "gotUIButtonClick");
		game.LabelMESSAGE_HIDE = Label("LabelMESSAGE_HIDE", null);
		game.ButtonOK_GOTOMAIN_MENU = Button("ButtonOK_GOTOMAIN_MENU", null, "gotUIButtonClick", active: false);
		game.goToMenuButton = Button("ButtonGoToMenu", null, "gotMainMenuButton", active: false);
		game.LabelISTournamentRACE = Label("LabelISTournamentRACE", null, "Tournament Race", false).gameObject;
		score.LabelWorldBest = Label("LabelWorldBest", null);
		game.MobileCommand = Make("MobileCommand");
		game.mobileButtonsSX = Make("mobileButtonsSX", game.MobileCommand);
		game.mobileButtonsHorizontal = Make("mobileButtonsHorizontal", game.MobileCommand);

		// Both horses start inactive and tagged Player. raceRegularControl and Program.Show find
		// the horse through that tag, so the one a script activates becomes the ridden horse.
		game.playerHanoverian = Horse("playerHanoverian", BBSetHorseColor.RazzaHorse.hanoverian);
		game.playerArabian = Horse("playerArabian", BBSetHorseColor.RazzaHorse.arabian);
		BBRecordingSystem recording = Make("RecordingSystem").AddComponent<BBRecordingSystem>();
		game.recordingSystem = recording.gameObject;
		recording.playerToRecordHanoverian = game.playerHanoverian.transform;
		recording.playerToRecordArabian = game.playerArabian.transform;

		GameObject flag = Make("PersonalFlag");
		flag.AddComponent<BBSetPersonalFlag>().personalFlag = flag.AddComponent<MeshRenderer>();
		Make("ScreenShot").AddComponent<BBGetScreenShoot>();
	}

	static GameObject Horse(string name, BBSetHorseColor.RazzaHorse breed)
	{
		// BBNewHorseController's Start calls setHorseState, which plays the Animation and sets
		// BBsoundController.horseState. Both components must be on the horse before it is
		// activated.
		GameObject horse = Make(name, tag: "Player", active: false, z: 2);
		horse.AddComponent<Animation>();
		horse.AddComponent<AudioSource>();
		BBsoundController sound = horse.AddComponent<BBsoundController>();
		sound.ClipFermo = new AudioClip { name = "fermo" };
		sound.ClipWalk = new AudioClip { name = "walk" };
		sound.ClipGallop = new AudioClip { name = "gallop" };
		sound.ClipJump = new AudioClip { name = "jump" };
		horse.AddComponent<BBNewHorseController>();
		BBSetHorseColor colors = horse.AddComponent<BBSetHorseColor>();
		colors.razzaHorse = breed;
		colors.hanoverianTexutureList = Textures("hanoverian", 4);
		colors.arabianTexutureList = Textures("arabian", 3);
		colors.jokeyTexutureList = Textures("jokey", 3);
		// One renderer serves both breeds' fields, so either breed's colours land on the same
		// mesh. The jockey fields below share a mesh in the same way.
		colors.hanoverianMeshRenderer = colors.arabianMeshRenderer = Mesh("HorseMesh", horse);
		colors.hanoverianJOKEYMeshRenderer = colors.arabianJOKEYMeshRenderer = Mesh("JockeyMesh", horse);
		// Program's "enter" finds this collider by its PlayerTrigger tag, and raceRegularControl
		// reacts only to colliders with that tag.
		Make("PlayerTrigger", horse, "PlayerTrigger").AddComponent<Collider>();
		return horse;
	}
}

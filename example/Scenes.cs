// The build's scenes, made as the editor would load them: the objects the scripts find by
// name or hold in their fields, set up as a designer would. 0 menu, 1 level selection,
// 2 weapon shop, 3 gameplay.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes {

	/// <summary>
	/// Creates a named object, parents it when a parent is given, and sets only its own active
	/// flag.
	/// </summary>
	static GameObject Go (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (parent) g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// The position is local to the parent, or in world space when the parent is null.
	/// </summary>
	static GameObject Go (string name, GameObject parent, Vector3 position) {
		var g = Go (name, parent);
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>
	/// The click handler is stored as the Button's onClick, which Host.Tap invokes directly.
	/// </summary>
	static GameObject Button (string name, GameObject parent, Action click) {
		var g = Go (name, parent);
		g.AddComponent<Button> ().onClick = click;
		return g;
	}

	static Text Label (string name, GameObject parent) {
		return Go (name, parent).AddComponent<Text> ();
	}

	static GameObject Canvas (string name) {
		var g = Go (name);
		g.AddComponent<Canvas> ();
		return g;
	}

	/// <summary>
	/// Every camera made here is tagged MainCamera, Gameplay's renamed playerCam included, so
	/// Camera.main finds whichever one is active.
	/// </summary>
	static GameObject Camera (string name = "Main Camera") {
		var g = Go (name);
		g.tag = "MainCamera";
		g.AddComponent<Camera> ();
		return g;
	}

	/// <summary>
	/// Names are numbered from 1, so Many("star", 3, p) makes star1, star2 and star3; they start
	/// inactive unless active is passed.
	/// </summary>
	static GameObject[] Many (string name, int count, GameObject parent, bool active = false) {
		return Enumerable.Range (1, count).Select (i => Go (name + i, parent, active)).ToArray ();
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Each particle system's object also gets a Renderer.
	/// </summary>
	static ParticleSystem Particles (string name, GameObject parent) {
		var g = Go (name, parent);
		g.AddComponent<Renderer> ();
		return g.AddComponent<ParticleSystem> ();
	}

	/// <summary>
	/// Scene 0, the menu.
	/// </summary>
	public static void Menu () {
		var bg = Go ("bgSound");
		bg.AddComponent<AudioSource> ();
		bg.AddComponent<BgSoundController> ();
		// btnSound sits under bgSound; gameConstants.playBtnSound looks it up by this name.
		Go ("btnSound", bg).AddComponent<AudioSource> ();
		Camera ();
		var ads = Go ("adsManager").AddComponent<TsAdsManager> ();
		ads.PSUnityID = "1234567";
		ads.GooglePackage = "com.example.game";
		// ServerUrl comes from the AD_SERVER environment variable, or else a loopback address on
		// port 5080; stubs/AdServer serves its routes on whatever port it is started with.
		Go ("adImage").AddComponent<LoadImage> ().ServerUrl = Environment.GetEnvironmentVariable ("AD_SERVER") ?? "http://127.0.0.1:5080";

		var canvas = Canvas ("menuCanvas");
		var menu = canvas.AddComponent<menuHandler> ();
		menu.bgMainSound = Clip ("menuMusic");
		menu.playBox = Go ("playBox", canvas);
		// Method groups become the Actions the buttons call, bound to this scene's menuHandler.
		Button ("playFunc", menu.playBox, menu.playFunc).AddComponent<ScaleBtnEffect> ();
		Button ("PrivacyPolicy", menu.playBox, menu.PrivacyPolicy).AddComponent<ButtonEffect> ();
		Button ("QuitGame", menu.playBox, menu.QuitGame);
		// exitBox and privacyBox start inactive, so Host.Tap cannot reach their buttons until the
		// menu shows them.
		menu.exitBox = Go ("exitBox", canvas, false);
		Button ("Yesfunc", menu.exitBox, menu.Yesfunc);
		Button ("noFunc", menu.exitBox, menu.noFunc);
		menu.privacyBox = Go ("privacyBox", canvas, false);
		Button ("acceptBtn", menu.privacyBox, menu.acceptBtn);
		Button ("declineBtn", menu.privacyBox, menu.declineBtn);
		Button ("visiSite", menu.privacyBox, menu.visiSite);

		Go ("tapArrow", menu.playBox).AddComponent<ArrowEffect> ();
		Go ("sunRays", canvas).AddComponent<Rotation> ();
		Go ("spinner", canvas).AddComponent<LoopRotate> ();
		var glow = Go ("glow", canvas);
		glow.AddComponent<Image> ();
		glow.AddComponent<UIopacityHandler> ().fadingValue = 0.3f;
		var stars = Go ("stars");
		stars.AddComponent<tk2dSprite> ();
		stars.AddComponent<BlinkEffect> ();
		Go ("clouds").AddComponent<ScrollScript> ();
		var ball = Go ("dragBall");
		ball.AddComponent<BoxCollider> ();
		ball.AddComponent<Drag> ();
		var glass = Go ("glass");
		glass.AddComponent<Collider2D> ();
		glass.AddComponent<CollisionScript> ();
		foreach (var crack in new[] { "crack1", "crack1", "crack2" }) Go (crack, glass).AddComponent<Collider2D> ();
		for (int i = 1; i <= 5; i++) Particles ("crackParticle" + i, glass);
	}

	/// <summary>
	/// Scene 1, level selection: four level buttons on two pages.
	/// </summary>
	public static void LevelSelection () {
		Camera ();
		var canvas = Canvas ("levelCanvas");
		var levels = canvas.AddComponent<levelHandler> ();
		levels.bgMainSound = Clip ("levelMusic");
		levels.levelSelection = Go ("levelSelection", canvas);
		// Only the first page is active; the second page, levels 3 and 4, starts hidden.
		levels.levelParts = new[] { Go ("levels1-2", levels.levelSelection), Go ("levels3-4", levels.levelSelection, false) };
		levels.locks = new GameObject[4];
		levels.highlighter = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The for variable is a single shared variable, so a lambda using it would see its
			// final value 4 on every button; a fresh local per pass gives each button its own
			// level.
			int level = i + 1;
			// i / 2 puts levels 1 and 2 on page 0 and levels 3 and 4 on page 1.
			var button = Button ("level" + level, levels.levelParts [i / 2], () => levels.selectLevel (level));
			// Each lock starts shown and each highlight hidden, both as children of their level
			// button.
			levels.locks [i] = Go ("lock" + level, button);
			levels.highlighter [i] = Go ("highlight" + level, button, false);
		}
		// The arrow buttons carry a CanvasGroup, whose interactable flag Host.Tap checks before
		// clicking.
		Button ("leftBtn", levels.levelSelection, levels.left).AddComponent<CanvasGroup> ();
		Button ("rightBtn", levels.levelSelection, levels.right).AddComponent<CanvasGroup> ();
		Button ("levelLoad", levels.levelSelection, levels.levelLoad);
		Button ("goBack", levels.levelSelection, levels.goBack);
		Button ("PrivacyPolicy", levels.levelSelection, levels.PrivacyPolicy);
		levels.loading = Go ("loading", canvas, false);
		// loadingBar is the object holding a Text, under the hidden loading panel.
		levels.loadingBar = Label ("loadingBar", levels.loading).gameObject;
		levels.privacyBox = Go ("privacyBox", canvas, false);
		Button ("acceptBtn", levels.privacyBox, levels.acceptBtn);
		Button ("declineBtn", levels.privacyBox, levels.declineBtn);
		Button ("visiSite", levels.privacyBox, levels.visiSite);

		Go ("levelArrow", levels.levelSelection, new Vector3 (1, 2, 5)).AddComponent<DownArrowEffect> ();
		Go ("swipeArrow", levels.levelSelection, new Vector3 (1, 2, 5)).AddComponent<LeftArrowEffect> ();
		var background = Go ("background");
		background.AddComponent<Renderer> ();
		Particles ("collision", background);
		Particles ("partical1", background);
		background.AddComponent<bgScrollling> ().speed = 0.1f;
	}

	/// <summary>
	/// Scene 2, the weapon shop.
	/// </summary>
	public static void WeaponShop () {
		Camera ();
		var canvas = Canvas ("shopCanvas");
		var shop = canvas.AddComponent<gunSelection> ();
		shop.bgMainSound = Clip ("shopMusic");
		// Three root-level boards, hoverBoard1 to hoverBoard3, all inactive except the first.
		shop.hoverBoards = Many ("hoverBoard", 3, null);
		shop.hoverBoards [0].SetActive (true);
		for (int i = 0; i < 3; i++) {
			// One weapon model per board, weapon1 to weapon3, each hidden along with its board.
			var model = Go ("weapon" + (i + 1), shop.hoverBoards [i]);
			model.AddComponent<Animator> ();
			model.AddComponent<BoxCollider> ();
			model.AddComponent<AutoMoveAndRotate> ();
			model.AddComponent<TouchControl> ();
		}
		// All warning messages start hidden; their array positions are the indexes the shop script
		// receives.
		shop.warnings = new[] { Go ("coinsWarning500", canvas, false), Go ("coinsWarning1000", canvas, false) };
		shop.hoverWarning = new[] { Go ("unlockedMsg", canvas, false), Go ("adNotReadyMsg", canvas, false), Go ("adRewardMsg", canvas, false) };
		shop.unlockBtn = Button ("unlockBtn", canvas, shop.unlockGun);
		shop.gunLock = Go ("gunLock", canvas, false);
		shop.coinsText = Label ("coinsText", canvas);
		// The left arrow calls shop.up and the right arrow calls shop.down.
		Button ("leftBtn", canvas, shop.up).AddComponent<CanvasGroup> ();
		Button ("rightBtn", canvas, shop.down).AddComponent<CanvasGroup> ();
		Go ("yeah").AddComponent<AudioSource> ();
		Button ("selectGun", canvas, shop.selectGun);
		Button ("back", canvas, shop.back);
		Button ("ShowRewardedAd", canvas, shop.ShowRewardedAd);
	}

	/// <summary>
	/// Scene 3, gameplay.
	/// </summary>
	public static void Gameplay () {
		var player = Go ("gamePlayer");
		player.AddComponent<myBallScript> ();
		var game = Go ("gameControler").AddComponent<gameControler> ();
		game.bgMainSound = Clip ("gameMusic");
		game.gamePlayer = player;
		// playerCam is also tagged MainCamera through the Camera helper.
		game.playerCam = Camera ("playerCam");
		game.levelsParent = Go ("levelsParent");
		// Four levels, level1 to level4, all created inactive under levelsParent.
		for (int i = 1; i <= 4; i++) Level (i, game.levelsParent);
		// Both arrays hold four entries, as many as the levels made above.
		game.levelTime = new float[] { 60, 90, 120, 150 };
		game.levelTargets = new[] { 1, 2, 2, 3 };
		game.enemyRandomPosParent = Go ("enemyRandomPos");
		// i % 2 picks x and i / 2 picks z, giving a 2 by 2 grid: randomPos1 at (0,0,0), randomPos2
		// at (10,0,0), randomPos3 at (0,0,10) and randomPos4 at (10,0,10).
		for (int i = 0; i < 4; i++) Go ("randomPos" + (i + 1), game.enemyRandomPosParent, new Vector3 (10 * (i % 2), 0, 10 * (i / 2)));
		// rider1 to rider3 sit under the player, all inactive.
		game.hoverPlayers = Many ("rider", 3, player);
		foreach (var rider in game.hoverPlayers) {
			var model = Go (rider.name + "Model", rider);
			model.AddComponent<Animator> ();
			model.AddComponent<IKControl> ();
			// These bone colliders are what IKControl.DisableRagdoll, on the model, switches
			// through GetComponentsInChildren.
			foreach (var bone in new[] { "spine", "leftLeg", "rightLeg" }) Go (bone, model).AddComponent<BoxCollider> ();
		}
		// Index 0 is the intro and index 1 the helicopter animation; both start hidden, and
		// heliCam inside the second carries the heliCam tag.
		game.levelAnimations = new[] { Go ("introAnimation", null, false), Go ("heliAnimation", null, false) };
		var heliCam = Go ("heliCam", game.levelAnimations [1]);
		heliCam.tag = "heliCam";
		heliCam.AddComponent<LoopRotate> ();
		game.fadingScript = Go ("fader").AddComponent<fadingProcess> ();
		// The fader's Image starts fully transparent and the script starts disabled, so
		// fadingProcess fades nothing until it is enabled.
		game.fadingScript.gameObject.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
		game.fadingScript.enabled = false;

		var hud = Canvas ("hud");
		game.timetxt = Label ("timetxt", hud);
		game.targetText = Label ("targetText", hud);
		game.gameCountText = Label ("gameCountText", hud);
		game.crosshair = Go ("crosshair", hud);
		game.gunMsg = Go ("gunMsg", hud, false);
		game.swipeUpTutorial = Go ("swipeUpTutorial", hud, false);
		game.windEffect = Go ("windEffect", hud, false);
		game.boostImage = Go ("boostImage", hud).AddComponent<Image> ();
		game.zoomSlider = Go ("zoomSlider", hud).AddComponent<Slider> ();
		game.Story = Go ("Story", hud);
		game.storyText = Label ("storyText", game.Story);
		var controls = Canvas ("controls");
		// gameCanvas holds the controls Canvas component; disabling it makes Host.Tap refuse the
		// pause and respawn buttons.
		game.gameCanvas = new[] { controls.GetComponent<Canvas> () };
		Button ("pauseGame1", controls, game.pauseGame1);
		Button ("RespawnBtnFunc", controls, game.RespawnBtnFunc);

		var popUps = Canvas ("popUps");
		// Array order fixes the indexes used below: 0 win, 1 time over, 2 lost, 3 pause, 4 last
		// win, 5 rate, 6 loading menu.
		game.popUps = new[] { "winPopup", "timeOverPopup", "lostPopup", "pausePopup", "lastWinPopup", "ratePopup", "loadingMenu" }
			.Select (name => Go (name, popUps, false)).ToArray ();
		// The win and last-win pop-ups each get three stars and a coinsWon label.
		game.LevelCompStars = Many ("star", 3, game.popUps [0]);
		game.wellDoneStars = Many ("star", 3, game.popUps [4]);
		game.rewardText = new[] { Label ("coinsWon", game.popUps [0]), Label ("coinsWon", game.popUps [4]) };
		Button ("nextLevel", game.popUps [0], game.nextLevel);
		// Only the first five pop-ups get restart and menuBtn, not the rate pop-up or the loading
		// menu; Host.Tap tells the repeated names apart by taking the active one.
		for (int i = 0; i < 5; i++) {
			Button ("restart", game.popUps [i], game.restart);
			Button ("menuBtn", game.popUps [i], game.menuBtn);
		}
		Button ("resumeGame", game.popUps [3], game.resumeGame);
		Button ("rateUs", game.popUps [5], game.rateUs);
		Button ("notRate", game.popUps [5], game.notRate);

		// The ad panel starts hidden until ShowServerImage.showimage opens it; the openLink button
		// also carries the RawImage that receives the downloaded texture.
		var serverAd = Canvas ("serverAd").AddComponent<ShowServerImage> ();
		serverAd.panel = Go ("serverAdPanel", serverAd.gameObject, false);
		serverAd.image = Button ("openLink", serverAd.panel, serverAd.openLink).AddComponent<RawImage> ();
		Button ("close", serverAd.panel, serverAd.close);
	}

	// Each level: the start point, the target with the knife that can reach it, and the
	// escape trigger with the runner who heads for it.
	static void Level (int number, GameObject parent) {
		// Every level starts inactive.
		var level = Go ("level" + number, parent, false);
		// hoverPos faces 30 degrees per level number, so level 2 starts at 60.
		Go ("hoverPos", level, new Vector3 (0, 2, 0)).transform.eulerAngles = new Vector3 (0, 30 * number, 0);
		var target = Go ("target", level, new Vector3 (20, 0, 20));
		target.AddComponent<Animator> ();
		target.AddComponent<BoxCollider> ();
		target.AddComponent<targetHandler> ();
		var escape = Go ("escapePoint", level, new Vector3 (-20, 0, 30));
		escape.AddComponent<BoxCollider> ();
		escape.AddComponent<prisonEscapeChecker> ();
		Go ("escapeMarker", escape, false);
		Go ("knife", level, new Vector3 (30, 0, 20)).AddComponent<BoxCollider> ().tag = "knife";
		// The runner and the companion head for the escape trigger, and the killer heads for the
		// target.
		var runner = Person ("runner", "run", level, new Vector3 (0, 0, 40));
		runner.AddComponent<runAI> ().targetToFollew = escape;
		// Each person's Animator gets a state behaviour, which the Animator stub calls on every
		// Play and every frame.
		runner.GetComponent<Animator> ().behaviours.Add (new statechecker3 ());
		var killer = Person ("killer", "killer", level, new Vector3 (40, 0, 20));
		killer.AddComponent<enemyAI> ().targetToFollew = target;
		killer.GetComponent<Animator> ().behaviours.Add (new statechecker2 ());
		var companion = Person ("companion", "companion", level, new Vector3 (-10, 0, 40));
		companion.AddComponent<runAI> ().targetToFollew = escape;
		// The companion's runAI and its agent both start disabled.
		companion.GetComponent<runAI> ().enabled = companion.GetComponent<NavMeshAgent> ().enabled = false;
		companion.GetComponent<Animator> ().behaviours.Add (new statechecker ());
		var prisoner = Person ("prisoner", "Untagged", level, new Vector3 (5, 0, 5));
		prisoner.AddComponent<prisonerPatroling> ();
		prisoner.GetComponent<Animator> ().behaviours.Add (new statechecker ());
		Person ("bystander", "Untagged", level, new Vector3 (-5, 0, 10)).GetComponent<Animator> ().behaviours.Add (new stateMachineBehavior ());
		// Only level 1 gets the extras.
		if (number == 1) LevelOne (level);
	}

	// Someone in the level: collider, agent, animator and threat bar.
	static GameObject Person (string name, string tag, GameObject level, Vector3 position) {
		var g = Go (name, level, position);
		g.tag = tag;
		g.AddComponent<BoxCollider> ();
		g.AddComponent<NavMeshAgent> ();
		g.AddComponent<Animator> ();
		g.AddComponent<threatBarHandler> ();
		return g;
	}

	// The first level's extras: the tutorial tags, a bomb, and the traffic.
	static void LevelOne (GameObject level) {
		// Eight tags, tag1 to tag8, active but scaled to zero.
		Many ("tag", 8, level, true).ToList ().ForEach (t => t.transform.localScale = Vector3.zero);
		Go ("tagsGuide", level).AddComponent<tagScrript> ();
		var bomb = Go ("bomb", level, new Vector3 (15, 0, 15));
		// The bomb carries the bombPlant tag and spins in place.
		bomb.tag = "bombPlant";
		bomb.AddComponent<LoopRotate> ();
		// The truck's wheels spin from the start and its body is tagged runningCar; nearCar and
		// farCar start with still wheels and untagged bodies.
		Car ("truck", level, new Vector3 (-20, 0, -10), moveTween.movingType.x, new Vector3 (20, 0, 0), moveTween.permission.withOut, "runningCar");
		Car ("nearCar", level, new Vector3 (5, 0, 3), moveTween.movingType.x, new Vector3 (-10, 0, 0), moveTween.permission.with, "Untagged");
		Car ("farCar", level, new Vector3 (30, 0, 30), moveTween.movingType.z, new Vector3 (0, 0, 0), moveTween.permission.with, "Untagged");
		// The boat is a moveTween in ping-pong mode over an offset of 15 on x, taking 2 seconds.
		var boat = Go ("boat", level, new Vector3 (5, 0, -30)).AddComponent<moveTween> ();
		boat.movement = moveTween.movementType.pinpong;
		boat.pos = new Vector3 (15, 0, 0);
		boat.timeTaken = 2;
	}

	// A car with its body and two wheels; one that waits for the player starts with its wheels still.
	static void Car (string name, GameObject level, Vector3 start, moveTween.movingType direction, Vector3 end, moveTween.permission permission, string bodyTag) {
		var car = Go (name, level, start);
		Go (name + "Body", car).tag = bodyTag;
		// Wheels are enabled only when permission is withOut, as for the truck.
		for (int i = 1; i <= 2; i++) Go (name + "Wheel" + i, car).AddComponent<AutoMoveAndRotate> ().enabled = permission == moveTween.permission.withOut;
		var move = car.AddComponent<moveTween> ();
		move.direction = direction;
		move.pos = end;
		// Every car takes 4 seconds with a half-second delay, with both assignTag and rotateTires
		// set.
		move.timeTaken = 4;
		move.delay = 0.5f;
		move.permissionType = permission;
		move.assignTag = move.rotateTires = true;
	}
}

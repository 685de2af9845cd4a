// The host's part: builds from code what Unity would load from the game's scenes and prefabs (art is blank), and runs the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ElsaRex.Ads;

/// <summary>
/// Stands in for the game's scenes and prefabs. Start fills the quest and level-info collections,
/// registers the scenes and builds the kept objects. Command then runs one console line against
/// whatever is on screen. The two collections are shared with the level overlays and level scenes
/// built later, so Start must run before any command.
/// </summary>
public static class World {
	/// <summary>
	/// The two level scene names. Each gets two quests, a level-info entry and a registered scene,
	/// and the same array becomes Levels.levels.
	/// </summary>
	static readonly string[] levels = { "level1", "level2" };
	static ObjectiveCollection quests;
	static LevelInfoCollection levelInfo;

	/// <summary>
	/// A form's first word is the command, and its word count is the exact number of words a line
	/// must have. A form containing NAME needs that word to name an object found on screen.
	/// </summary>
	static readonly string[] commands = { "click NAME", "hold NAME SECONDS", "key K", "slide NAME VALUE", "send NAME MESSAGE", "load SCENE", "wait SECONDS", "show", "look NAME", "quit" };

	/// The host's start: the kept objects, the "preloader" resource, the scenes, then the level selector.
	public static void Start () {
		quests = ScriptableObject.CreateInstance<ObjectiveCollection>();
		levelInfo = ScriptableObject.CreateInstance<LevelInfoCollection>();
		// Quest ids quest-a and quest-b match the Objective ids built in BuildLevel and the
		// ObjectiveVisuals entries. Only level2 is marked free.
		foreach ( string level in levels ) {
			quests.addDTO(new ObjectiveDTO { sceneName = level, id = "quest-a", objectiveName = "Reach the gate", coinReward = 10 });
			quests.addDTO(new ObjectiveDTO { sceneName = level, id = "quest-b", objectiveName = "Catch the orb", coinReward = 20 });
			levelInfo.list.Add(new LevelInfoDTO { sceneName = level, id = "LevelInfo", isFree = level == "level2" });
			// The builder is registered rather than run, so each load of a level builds its
			// objects anew.
			Host.RegisterScene(level, () => BuildLevel());
		}
		Host.RegisterScene("levelselector", () => Node("chance", null, typeof(OverlayChanceManager)));
		// Node returns the child named preloader, so transform.parent gives back the prefab root,
		// and that root is what gets registered.
		Host.RegisterResource("preloader", Node("preloader", Host.Prefab("preloader"), typeof(Image)).transform.parent.gameObject);
		// The kept objects come after the collections are filled, because the level overlays built
		// there store references to them.
		Host.Build(BuildKept);
		// The level selector is the first scene loaded.
		Application.LoadLevel("levelselector");
		Host.Frame();
	}

	/// Runs one command line, then a frame; a line that can't be carried out prints why and the run goes on.
	public static void Command (string line) {
		// Empty entries are dropped, so repeated spaces add no words: "hold  retry 2" still splits
		// into three.
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// On an empty line a.Length is 0, no form matches and the command list is printed.
		string form = Array.Find(commands, c => a.Length > 0 && c.Split(' ')[0] == a[0]);
		// A known command with the wrong word count prints its form. For example, "hold retry" has
		// two words against the three in "hold NAME SECONDS".
		if ( form == null ) Console.WriteLine("commands: " + string.Join(", ", commands));
		else if ( form.Split(' ').Length != a.Length ) Console.WriteLine("usage: " + form);
		else {
			// Only FormatException, thrown by F on a bad number, is turned into a usage line;
			// other exceptions leave the method.
			try { Run(a, form); }
			catch ( FormatException ) { Console.WriteLine("usage: " + form + " (a number)"); }
		}
		// A frame runs after every line, even one that printed only a usage line.
		Host.Frame();
	}

	/// <summary>
	/// Runs a line whose word count already matches its form.
	/// </summary>
	static void Run (string[] a, string form) {
		// The second word is looked up for every command that has one, even key, load and wait,
		// but only NAME forms check the result.
		GameObject target = a.Length > 1 ? Host.Find(a[1]) : null;
		// Only look falls back to every object by name, so it can describe an object that
		// Host.Find does not return.
		if ( a[0] == "look" && target == null ) target = Host.Objects().Find(g => g.name == a[1]);
		if ( form.Contains(" NAME") && target == null ) {
			Console.WriteLine("nothing named " + a[1] + " on screen");
			return;
		}
		switch ( a[0] ) {
			case "click": Host.Click(target); break;
			// The number is parsed before the press, so a bad SECONDS throws before PointerDown
			// and no press is left without its release.
			case "hold": float seconds = F(a[2]); Host.PointerDown(target); Host.Run(seconds); Host.PointerUp(target); break;
			case "key": Host.PressKey(a[1]); break;
			case "slide":
				// A NAME that exists but has no Slider prints a message instead of failing.
				Slider slider = target.GetComponent<Slider>();
				if ( slider == null ) Console.WriteLine(a[1] + " is no slider");
				else slider.value = F(a[2]);
				break;
			// The third word is the method name passed to SendMessage on the target.
			case "send": target.SendMessage(a[2]); break;
			case "load": ScreenManager.script.gotoScene(a[1]); break;
			case "wait": Host.Run(F(a[1])); break;
			case "show": Show(); break;
			case "look": Look(target); break;
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same in every locale. "0,5" or "abc" throws the
	/// FormatException that Command reports.
	/// </summary>
	static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Show () {
		// Objects are printed in the order Host.Objects gives them.
		foreach ( GameObject g in Host.Objects() ) {
			Overlay overlay = g.GetComponent<Overlay>();
			Text text = g.GetComponent<Text>();
			Overlay owner = g.GetComponentInParent<Overlay>();
			// Since && binds tighter than ||, an object is skipped when it is inactive, or when it
			// is or sits under an Overlay that is not open. GetComponentInParent also checks the
			// object itself, so a closed overlay's own name is hidden too.
			if ( !g.activeInHierarchy || owner != null && !owner.isOpen() ) continue;
			if ( overlay != null ) Console.WriteLine("overlay " + g.name);
			// A button prints the text of its first Text child, the "Text" label Btn gives it.
			// That is why labels named "Text" are not printed again on their own; empty labels are
			// skipped as well.
			if ( g.GetComponent<Button>() != null || g.GetComponent<ButtonHold>() != null ) Console.WriteLine("  button " + g.name + " \"" + g.GetComponentInChildren<Text>().text + "\"");
			else if ( text != null && text.text != "" && g.name != "Text" ) Console.WriteLine("  " + g.name + ": " + text.text.Replace("\n", " / "));
			Image image = g.GetComponent<Image>();
			// Images without a sprite print nothing.
			if ( image != null && image.sprite != null ) Console.WriteLine("  " + g.name + ": image " + image.sprite.name);
		}
	}

	/// One object's active state, local position, z angle, scale and the colour of its graphic or renderer.
	static void Look (GameObject g) {
		Transform t = g.transform;
		// The angle is the z Euler angle with one decimal, e.g. 15 prints as 15.0.
		string line = g.name + (g.activeInHierarchy ? " active" : " inactive") + " position " + t.localPosition
			+ " angle " + t.localEulerAngles.z.ToString("F1", CultureInfo.InvariantCulture) + " scale " + t.localScale;
		Graphic graphic = g.GetComponent<Graphic>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		Renderer renderer = g.GetComponent<Renderer>();
		// A UI Graphic wins over both renderers. SpriteRenderer is itself a Renderer, so it is
		// checked before the general case to report its own colour rather than its material's.
		if ( graphic != null ) line += " color " + graphic.color;
		else if ( sprite != null ) line += " color " + sprite.color;
		else if ( renderer != null ) line += " color " + renderer.material.color;
		Console.WriteLine(line);
	}

	static GameObject Node (string name, GameObject parent, params Type[] types) {
		GameObject go = new GameObject(name);
		// Every node gets a RectTransform first, replacing the plain Transform, so rectTransform()
		// on a node's component is not null.
		go.AddComponent<RectTransform>();
		// With worldPositionStays false, the local position, rotation and scale stay unchanged
		// under the new parent.
		if ( parent != null ) go.transform.SetParent(parent.transform, false);
		// Components are added in the order given, so in Btn the Image exists before SnailButton.
		foreach ( Type type in types ) go.AddComponent(type);
		return go;
	}

	static T Add<T> (GameObject parent, string name) where T : Component {
		return Node(name, parent, typeof(T)).GetComponent<T>();
	}

	static Text Label (GameObject parent, string name, string text) {
		Text label = Add<Text>(parent, name);
		label.text = text;
		return label;
	}

	/// A button wired in the editor's way: the listener's target is a component, so copies call their own.
	static Button Btn (GameObject parent, string name, UnityAction action = null) {
		Button button = Node(name, parent, typeof(Image), typeof(SnailButton)).GetComponent<Button>();
		// The child label is named Text and shows the button's own name, which Show prints as the
		// button's caption.
		Label(button.gameObject, "Text", name);
		if ( action != null ) button.onClick.AddListener(action);
		return button;
	}

	/// <summary>
	/// Fields are set by name, so the string must match a field of the target's type.
	/// </summary>
	static void Set (object target, string field, object value) { Host.SetField(target, field, value); }

	static GameObject Kept (string name, params Type[] types) {
		GameObject go = Node(name, null, types);
		// DontDestroyOnLoad keeps these roots, with their children, across scene loads.
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}

	static void BuildKept () {
		Kept("camera-ui", typeof(Camera), typeof(CameraShake), typeof(AudioListener), typeof(MainAudioListener));
		Kept("ads", typeof(Ads));
		Kept("analytics", typeof(AnalyticsManager));
		Kept("shop", typeof(ShopManager));
		Kept("stamina", typeof(StaminaManager));
		Kept("retention", typeof(Retention));
		Kept("progress", typeof(ProgressManager));
		// Levels gets the same two scene names used for the quests and scenes.
		Kept("levels", typeof(Levels)).GetComponent<Levels>().levels = levels;
		Kept("session", typeof(SessionData));
		Kept("screens", typeof(ScreenManager));
		List<AudioClip> clips = new List<AudioClip>();
		// Three clips, named objective-complete-1 to objective-complete-3, become
		// SoundEffects._clips.
		for ( int i = 1; i <= 3; i++ ) clips.Add(new AudioClip { name = "objective-complete-" + i });
		Set(Kept("sounds", typeof(SoundEffects)).GetComponent<SoundEffects>(), "_clips", clips.ToArray());
		GameObject textItem = Host.Prefab("text-effect");
		Label(textItem, "effect-text", "");
		// The TextEffectItem sits on the text-effect prefab, whose effect-text label starts empty.
		Kept("text-effect", typeof(TextEffect)).GetComponent<TextEffect>().item2 = textItem.AddComponent<TextEffectItem>();
		PowerUpsManager powerUps = Kept("power-ups", typeof(PowerUpsManager)).GetComponent<PowerUpsManager>();
		powerUps.immortal = PowerUp(powerUps, "immortal", 30);
		powerUps.distantPickup = PowerUp(powerUps, "distant-pickup", 20);
		powerUps.coinsx2 = PowerUp(powerUps, "coins-x2", -1);
		// One indicator and one sprite are shared by both visual entries, whose ids match the
		// quest ids.
		ObjectiveLargeIndicator indicator = LargeIndicator();
		Sprite image = new Sprite { name = "quest-image" };
		Set(Kept("objective-visuals", typeof(ObjectiveVisuals)).GetComponent<ObjectiveVisuals>(), "_objectiveImages", new[] {
			new ObjectiveVisuals.ObjectiveVisual { id = "quest-a", smallImage = image, largeIndicator = indicator },
			new ObjectiveVisuals.ObjectiveVisual { id = "quest-b", smallImage = image, largeIndicator = indicator } });
		BuildHud();
		// All fifteen overlays go into OverlayManager._overlays.
		Set(Kept("overlays", typeof(OverlayManager)).GetComponent<OverlayManager>(), "_overlays", Overlays());
	}

	static PowerUp PowerUp (PowerUpsManager manager, string name, float duration) {
		// Each power-up is a child of the manager's object and carries its own duration.
		PowerUp powerUp = Add<PowerUp>(manager.gameObject, name);
		powerUp.duration = duration;
		return powerUp;
	}

	static void BuildHud () {
		UIBasicStats hud = Kept("hud", typeof(UIBasicStats)).GetComponent<UIBasicStats>();
		// Top and bottom are separate canvases, each a PrimaryHUDSection the HUD keeps.
		GameObject top = Node("hud-top", hud.gameObject, typeof(Canvas), typeof(PrimaryHUDSection));
		hud.topCanvas = top.GetComponent<PrimaryHUDSection>();
		hud.bottomCanvas = Node("hud-bottom", hud.gameObject, typeof(Canvas), typeof(PrimaryHUDSection)).GetComponent<PrimaryHUDSection>();
		hud.settings = Btn(top, "hud-settings", hud.onSettingsClick).rectTransform();
		hud.objectivesCount = Btn(top, "hud-quests", hud.onObjectivesClick).rectTransform();
		Btn(top, "hud-coins", hud.onCoinsClick);
		Button energy = Btn(top, "hud-energy", hud.onStaminaClick);
		// The energy button also gets a UIClickAnimation and is stored both as hud.energy and as
		// _buttonStamina.
		energy.gameObject.AddComponent<UIClickAnimation>();
		hud.energy = energy.rectTransform();
		Set(hud, "_buttonStamina", energy);
		Btn(hud.bottomCanvas.gameObject, "hud-restart", hud.onRestart);
		hud.back = Btn(hud.bottomCanvas.gameObject, "hud-back", hud.useBackButton).rectTransform();
	}

	/// <summary>
	/// An extension used on components and transforms. The as-cast gives null for an object without
	/// a RectTransform, which Node never makes.
	/// </summary>
	static RectTransform rectTransform (this Component component) { return component.transform as RectTransform; }

	/// The large quest indicator: its clips' events burst, explode and end with onAnimationComplete.
	static ObjectiveLargeIndicator LargeIndicator () {
		GameObject root = Host.Prefab("quest-indicator");
		ObjectiveLargeIndicator indicator = root.AddComponent<ObjectiveLargeIndicator>();
		indicator.background = Add<MeshRenderer>(root, "background");
		indicator.constantParticles = Node("constant-particles", root, typeof(ParticleSystem), typeof(MeshRenderer)).GetComponent<ParticleSystem>();
		indicator.burstParticles = Node("burst-particles", root, typeof(ParticleSystem), typeof(MeshRenderer)).GetComponent<ParticleSystem>();
		indicator.explosion = Add<Explode>(root, "objectives_disc_broken");
		// Four pieces sit at the corners: i=0 gives (-1,-1), 1 gives (1,-1), 2 gives (-1,1) and 3
		// gives (1,1). Explode moves each piece along its normalized position, so a piece left at
		// the origin would not move.
		for ( int i = 0; i < 4; i++ ) Node("piece", indicator.explosion.gameObject).transform.localPosition = new Vector3(i % 2 * 2 - 1, i / 2 * 2 - 1, 0);
		Node("line", root, typeof(Image), typeof(DrawLineAnimated));
		// With a MeshRenderer on it, LayerSortingOrder.setSortingOrder takes its Renderer branch
		// instead of looking for a Canvas.
		Add<LayerSortingOrder>(root, "glow").gameObject.AddComponent<MeshRenderer>();
		Animation animation = root.AddComponent<Animation>();
		// objectives-cleared lasts 1.5 s: particles at 0.5, Explode at 0.6 and onAnimationComplete
		// at 1.5.
		animation.AddClip(Clip(1.5f, 0.5f, "EmitParticles", 0.6f, "Explode", 1.5f, "onAnimationComplete"), "objectives-cleared");
		// objectives-already-cleared lasts 1 s, with particles at 0.5 and no explosion.
		animation.AddClip(Clip(1f, 0.5f, "EmitParticles", 1f, "onAnimationComplete"), "objectives-already-cleared");
		return indicator;
	}

	static AnimationClip Clip (float length, params object[] events) {
		AnimationClip clip = new AnimationClip { length = length };
		// Events come as time-and-name pairs. Each time must be a boxed float such as 0.5f, since
		// unboxing a double or an int into float throws; an odd count runs past the array.
		for ( int i = 0; i < events.Length; i += 2 ) clip.AddEvent(new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1] });
		return clip;
	}

	/// One prefab per overlay type, with the children and fields each one's code looks up.
	static Overlay[] Overlays () {
		// Settings has no box, so its controls sit on the overlay root.
		OverlaySettings settings = MakeOverlay<OverlaySettings>("OverlaySettings", false);
		settings.settingsIcon = Add<Image>(settings.gameObject, "settings-icon");
		Slider volume = Add<Slider>(settings.gameObject, "volume");
		// The slider's listener and the _volumeSlider field both point at the settings overlay.
		volume.onValueChanged.AddListener(settings.onVolumeSlider);
		Set(settings, "_volumeSlider", volume);
		Btn(settings.gameObject, "reset-progress", settings.onResetProgress);
		Btn(settings.gameObject, "restore-purchases", settings.onRestorePurchase);

		OverlayHoldConfirm hold = Alert<OverlayHoldConfirm>("OverlayHoldConfirm");
		// The confirm control is a ButtonHold, not a Button, so its caption comes from a separate
		// Text child and holdClick, not onClick, confirms.
		hold.button = Node("hold", hold.contentBox.gameObject, typeof(Image), typeof(ButtonHold)).GetComponent<ButtonHold>();
		Label(hold.button.gameObject, "Text", "OK");
		hold.button.holdClick.AddListener(hold.ConfirmClicked);

		OverlayCoinIAP coins = MakeOverlay<OverlayCoinIAP>("OverlayCoinIAP");
		Set(coins, "defaultHeader", Label(coins.contentBox.gameObject, "coins-header", "COINS"));
		Text needed = Label(coins.contentBox.gameObject, "coins-needed-header", "YOU NEED MORE COINS");
		// The coins-needed header starts hidden while the default header shows.
		needed.gameObject.SetActive(false);
		Set(coins, "youNeedOrbsHeader", needed);
		Set(coins, "title", Label(coins.contentBox.gameObject, "coins-title", "You need [COINS] coins"));

		OverlayEnergy energy = MakeOverlay<OverlayEnergy>("OverlayEnergy");
		energy.illiText = Label(energy.contentBox.gameObject, "energy-text", "Out of energy?");
		// These buttons get no listener here; the overlay only receives them through its fields.
		Set(energy, "_adButton", Btn(energy.contentBox.gameObject, "energy-ad"));
		Set(energy, "_infiniteButton", Btn(energy.contentBox.gameObject, "energy-infinite"));
		Btn(energy.contentBox.gameObject, "energy-upgrade", energy.openEnergyUpgradeOverlay);

		OverlayInfiniteIAP infinite = MakeOverlay<OverlayInfiniteIAP>("OverlayInfiniteIAP");
		Set(infinite, "_buyButton", Btn(infinite.contentBox.gameObject, "buy"));

		OverlayChangeLightningsForAd lightnings = Alert<OverlayChangeLightningsForAd>("OverlayChangeLightningsForAd", "LOW ON ENERGY", "Watch an ad to refill your energy");
		Set(lightnings, "_adButton", Btn(lightnings.contentBox.gameObject, "lightning-ad"));

		OverlayRateOurApp rate = Alert<OverlayRateOurApp>("OverlayRateOurApp", "RATE US", "Do you like the game?");
		Prompt(rate, "rate");
		OverlayLikeOurApp like = Alert<OverlayLikeOurApp>("OverlayLikeOurApp", "LIKE US", "Do you like the game?");
		Prompt(like, "like");

		OverlayPowerUp powerUp = MakeOverlay<OverlayPowerUp>("OverlayPowerUp");
		Btn(powerUp.contentBox.gameObject, "powerup-use", powerUp.Use);
		Btn(powerUp.contentBox.gameObject, "powerup-dont", powerUp.DontUse);

		OverlaySkip skip = MakeOverlay<OverlaySkip>("OverlaySkip");
		Btn(skip.contentBox.gameObject, "skip-ad", skip.skipClick);

		OverlayLevelFailed failed = LevelOverlay<OverlayLevelFailed>("OverlayLevelFailed");
		Btn(failed.gameObject, "level-skip", failed.SkipLevel);

		// Overlays that need no extra parts are built inline. The array order is the order they
		// reach OverlayManager.
		return new Overlay[] { settings, Alert<OverlayAlert>("OverlayAlert"), hold, Alert<OverlayObjective>("OverlayObjective"), coins, energy, infinite,
			MakeOverlay<OverlayIncreaseEnergy>("OverlayIncreaseEnergy"), lightnings, rate, like, powerUp, skip, LevelOverlay<OverlayLevelComplete>("OverlayLevelComplete"), failed };
	}

	/// The parts every overlay looks up: its canvas, dim background, transition layer and, for a box, the "box".
	static T MakeOverlay<T> (string name, bool box = true) where T : Overlay {
		GameObject root = Host.Prefab(name);
		// The root gets a RectTransform, a Canvas, then the overlay component itself.
		root.AddComponent<RectTransform>();
		root.AddComponent<Canvas>();
		T overlay = root.AddComponent<T>();
		// The dim child finds this overlay through GetComponentInParent in order to dismiss it.
		Node(name + "-dim", root, typeof(Image), typeof(FullscreenDismissOverlay));
		Node("transition", root, typeof(Canvas), typeof(Image), typeof(ScreenTransition));
		// Only boxed overlays get contentBox set here; Settings and the level overlays build on
		// the root instead.
		if ( box ) Set(overlay, "contentBox", Add<Image>(root, "box"));
		return overlay;
	}

	static T Alert<T> (string name, string title = "", string content = "") where T : OverlayAlert {
		T alert = MakeOverlay<T>(name);
		GameObject box = alert.contentBox.gameObject;
		// Title, content and button container are named after the overlay, so several alerts stay
		// distinguishable in Show.
		alert.title = Label(box, name + "-title", title);
		alert.content = Label(box, name + "-content", content);
		alert.buttons = new List<Button>();
		Set(alert, "_buttonContainer", Node(name + "-buttons", box).transform.rectTransform());
		GameObject button = Host.Prefab("alert-button");
		// The default button prefab is one Btn inside the alert-button prefab object.
		Set(alert, "_defaultTextButtonPrefab", Btn(button, "alert-button"));
		return alert;
	}

	static void Prompt (OverlayAlert prompt, string name) {
		GameObject box = prompt.contentBox.gameObject;
		// Names come out as, e.g., rate, rate-later and rate-never.
		Set(prompt, "_rateButton", Btn(box, name));
		Set(prompt, "_laterButton", Btn(box, name + "-later"));
		Set(prompt, "_neverButton", Btn(box, name + "-never"));
	}

	static T LevelOverlay<T> (string name) where T : OverlayLevel {
		// Level overlays have no box; every part hangs off the overlay root.
		T overlay = MakeOverlay<T>(name, false);
		overlay.levelNumberText = Label(overlay.gameObject, "level-number", "");
		overlay.objectivesUI = Add<ObjectivesUIPanel>(overlay.gameObject, "level-quests");
		overlay.objectivesUI.text = Label(overlay.objectivesUI.gameObject, "level-quests-text", "");
		// Retry is kept both as a Transform and through its Image.
		Button retry = Btn(overlay.gameObject, "retry", overlay.RetryLevel);
		Set(overlay, "_buttonRetry", retry.transform);
		Set(overlay, "_retryButtonBackground", retry.GetComponent<Image>());
		Set(overlay, "_freeCircle", new Sprite { name = "free-circle" });
		// These are the collections filled in Start; a build before Start would store nulls.
		Set(overlay, "_levelInfo", levelInfo);
		Set(overlay, "_objectivesCollection", quests);
		Btn(overlay.gameObject, "next", overlay.PlayNext);
		return overlay;
	}

	/// A level scene: its quests, quest HUD, player, lock gate and lines, power-up ray and a tinted mesh.
	static void BuildLevel () {
		// Two Objective children whose ids match the quest ids set in Start.
		GameObject objectives = Node("objectives", null, typeof(IlliObjectives));
		Set(Add<Objective>(objectives, "quest-a"), "id", "quest-a");
		Set(Add<Objective>(objectives, "quest-b"), "id", "quest-b");

		ObjectivesHUD hud = Node("quests-hud", null, typeof(Canvas), typeof(ObjectivesHUD)).GetComponent<ObjectivesHUD>();
		// The ObjectivesPanel child is only an empty node.
		Node("ObjectivesPanel", hud.gameObject);
		hud.title = Label(hud.gameObject, "quests-title", "QUESTS");
		GameObject row = Host.Prefab("quest-row");
		row.AddComponent<RectTransform>();
		// The quest row prefab is an InGameObjective with a child image.
		hud.objectivePrefab = row.AddComponent<InGameObjective>();
		hud.objectivePrefab.image = Add<Image>(row, "quest-row-image");

		GameObject screen = Host.Prefab("objectives-screen");
		ObjectivesScreen objectivesScreen = screen.AddComponent<ObjectivesScreen>();
		objectivesScreen.objectivesContainer = Node("quest-container", screen).transform.rectTransform();
		Set(objectivesScreen, "_collectionObjectives", quests);
		Btn(screen, "skip-quest", objectivesScreen.SkipToNextObjective);
		GameObject visual = Host.Prefab("quest-visual");
		objectivesScreen.objectiveContainerPrefab = visual.AddComponent<ObjectiveVisualLarge>();
		Label(visual, "quest-visual-title", "");
		// The player holds the objectives screen prefab that it instantiates on Finish.
		Set(Node("player", null, typeof(CharacterBehaviour)).GetComponent<CharacterBehaviour>(), "_objectivesScreenPrefab", objectivesScreen);

		LockGateWall gate = Node("lock-gate", null, typeof(LockGateWall)).GetComponent<LockGateWall>();
		LockGateWallContainer[] containers = new LockGateWallContainer[2];
		for ( int i = 0; i < 2; i++ ) {
			// Two containers with three pieces each. Names join i and p as text, so container 1,
			// piece 2 becomes gate-piece-12.
			containers[i] = Add<LockGateWallContainer>(gate.gameObject, "gate-part-" + i);
			Transform[] pieces = new Transform[3];
			for ( int p = 0; p < 3; p++ ) {
				pieces[p] = Node("gate-piece-" + i + p, containers[i].gameObject).transform;
				// Pieces sit at x 1, 2 and 3, on y 0 for the first container and y 1 for the
				// second.
				pieces[p].localPosition = new Vector3(p + 1, i, 0);
			}
			Set(containers[i], "_wallPiece", pieces);
			// Each container stretches along a straight curve from 0 to 1.
			Set(containers[i], "_stretchCurve", AnimationCurve.Linear(0, 0, 1, 1));
		}
		Set(gate, "_lockGateWallContainer", containers);
		Set(gate, "_wallContainer", gate.transform);
		for ( int i = 1; i <= 2; i++ ) {
			// Lock lines are scene roots, with no parent.
			LockLine line = Add<LockLine>(null, "lock-line-" + i);
			line.speed = 2;
			line.rotationAmount = 15;
		}

		PowerUpRay ray = Add<PowerUpRay>(null, "power-ray");
		// The curve rises from 0 to 1 at its midpoint and falls back to 0 at 1.
		ray.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		ray.rayContainer = Node("ray-container", ray.gameObject).transform;
		ray._spriteRef = Add<SpriteRenderer>(ray.rayContainer.gameObject, "ray-sprite");
		ray.particleSystem = new[] { Add<ParticleSystem>(ray.gameObject, "ray-particles") };
		ray.lateParticleSystem = Add<ParticleSystem>(ray.gameObject, "ray-burst");
		// The tint is RGBA (1, 0.5, 0, 1).
		Add<MeshMaterialColor>(null, "tinted-mesh").tintColor = new Color(1, 0.5f, 0, 1);
	}
}

// GameScene, as the game's scene holds it: every object, tag, component, reference and inspector
// value the scripts look up, with blank placeholder art and plain values that make the game play.
// Prefabs are kept out of the scene. Buttons remember the object whose method a tap on them calls.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene once, through Load, and keeps two results for callers. clickTargets lets
/// a caller route a tap on a button to another object. refs is the Refs component, and the last
/// lines of Build wire every major object into it.
/// </summary>
public sealed class GameScene {
	// A button and the object its onClick calls (the button itself where absent).
	public readonly Dictionary<GameObject, GameObject> clickTargets = new Dictionary<GameObject, GameObject>();
	/// <summary>
	/// Assigned on the first line of Build, so it is null until Load has run, and its fields are
	/// filled only at the end of Build.
	/// </summary>
	public Refs refs;

	/// <summary>
	/// Build is handed to Host.Load, so every object it makes counts as loaded scene content. Those
	/// objects get their Awake and OnEnable only after Build returns, by which time every reference
	/// below has been wired.
	/// </summary>
	public static GameScene Load() {
		var scene = new GameScene();
		Host.Load(scene.Build);
		return scene;
	}

	// A scene object; a child starts at its parent's place, as a scene file lays out local values.
	static GameObject Obj(string name, Transform parent, params Type[] types) {
		var go = new GameObject(name, types);
		// A root keeps whatever place the GameObject constructor gives it.
		if (parent == null) return go;
		// Unity's parent setter keeps the world position, so the local position and scale are
		// reset right after it. A later At call then moves the child from its parent's origin.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1, 1, 1);
		return go;
	}
	static GameObject Ui(string name, Transform parent, params Type[] types) {
		// RectTransform goes first in the type list, so it exists before any UI component. For
		// example, Ui("Gems", p, typeof(Text)) passes RectTransform, then Text.
		return Obj(name, parent, types.Prepend(typeof(RectTransform)).ToArray());
	}
	/// <summary>
	/// For a root the local position is its world position. z defaults to 0, and only the camera
	/// and its children are given another z in Build.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z = 0) {
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	/// <summary>
	/// Off and Disabled both return their argument so they can wrap a call inline. Off deactivates
	/// the whole object, while Disabled clears only one Behaviour's enabled flag and leaves the
	/// object active.
	/// </summary>
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }
	static T Disabled<T>(T b) where T : Behaviour { b.enabled = false; return b; }
	/// <summary>
	/// The name is the only value given, so two calls with the same name still give two distinct
	/// sprites.
	/// </summary>
	static Sprite Art(string name) { return new Sprite { name = name }; }
	/// <summary>
	/// The text starts as given, empty by default. Play's Show lists only enabled texts that are
	/// not empty, so a default label appears there only once something writes to it.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "") {
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}
	/// <summary>
	/// Not static, because it writes clickTargets. Extra script types come before Image and Button:
	/// Button("Play", p, null, typeof(Btn_play)) builds RectTransform, Btn_play, Image, Button. A
	/// null target adds no entry. In Build only BackMore, Tutorial and BackChars get a target, each
	/// its own menu.
	/// </summary>
	GameObject Button(string name, Transform parent, GameObject target = null, params Type[] types) {
		GameObject go = Ui(name, parent, types.Concat(new[] { typeof(Image), typeof(Button) }).ToArray());
		if (target != null) clickTargets[go] = target;
		return go;
	}
	/// <summary>
	/// Every circle starts as a trigger. The big circle is the one caller that sets isTrigger back
	/// to false afterwards.
	/// </summary>
	static CircleCollider2D Circle(string name, Transform parent, float radius) {
		CircleCollider2D c = Obj(name, parent).AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = true;
		return c;
	}
	/// <summary>
	/// Trigger by default. Of all the calls in Build, only the drill's passes false.
	/// </summary>
	static PolygonCollider2D Polygon(GameObject go, bool trigger = true) {
		PolygonCollider2D c = go.AddComponent<PolygonCollider2D>();
		c.isTrigger = trigger;
		return c;
	}
	/// <summary>
	/// Only the size is set. For example, the share picture gets 29 driller textures of 32 by 32.
	/// </summary>
	static Texture2D Blank(int width, int height) { return new Texture2D(width, height); }
	// A sound manager: its sources, and a placeholder clip in each of its clip fields.
	static void SoundManager<T>(int sources) where T : MonoBehaviour {
		// The manager is a root with no parent, named after its type, such as Sounds or
		// MenuSounds.
		T manager = Obj(typeof(T).Name, null).AddComponent<T>();
		for (int i = 0; i < sources; i++) manager.gameObject.AddComponent<AudioSource>();
		// GetFields without flags returns public fields only. Only fields declared exactly as
		// AudioClip get a clip, named after the field, so an AudioClip array or a private clip
		// field stays empty.
		foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(manager, new AudioClip { name = f.Name });
	}

	/// <summary>
	/// The order of steps matters because later objects keep references to earlier ones. It makes
	/// sounds and services, then the prefabs, then the circle, obstacle and gem prefabs, the camera
	/// rig, the spawners, the menus, the gift and prize machines, the characters, and finally the
	/// Refs wiring.
	/// </summary>
	void Build() {
		refs = Obj("Refs", null, typeof(Refs)).GetComponent<Refs>();
		// Setting tag through the component sets its GameObject's tag. The object is made first,
		// so refs is assigned before anything else is built.
		refs.tag = "Refs";

		// The source counts are fixed here: 39 AudioSources on Sounds and 10 on MenuSounds.
		SoundManager<Sounds>(39);
		SoundManager<MenuSounds>(10);
		// The AudioSource comes from the constructor's type list, so it is already on the object
		// when FadeLavaSound is added next to it.
		var lavaSound = Obj("FadeLavaSound", null, typeof(AudioSource)).AddComponent<FadeLavaSound>();
		lavaSound.GetComponent<AudioSource>().volume = 0;
		lavaSound.fadeSpeed = 1;

		// The Canvas is a root holding only a RectTransform, and every menu below is its child.
		// Play's Show finds it again as MainMenu's parent.
		GameObject canvas = Ui("Canvas", null);
		var localizations = Obj("Localizations", null).AddComponent<Localizations>();
		localizations.fontChinese = new Font { name = "Chinese" };
		localizations.fontOthers = new Font { name = "Others" };
		// The six codes follow the order of the six lists below. Each list holds 16 phrases in the
		// same order, so the same index gives the same phrase in every language; index 3, for
		// instance, is the free-gems line. The XX and XXX markers sit in the same slots in every
		// list.
		localizations.languages = new List<string> { "en", "fr", "zh", "pt", "pt_BR", "lt" };
		localizations.english = new List<string> { "STORE", "MORE", "SCORE", "FREE (XX) GEMS", "GET A GIFT", "WIN DRILLERS", "SHARE SCORE", "NEXT GIFT IN", "MINUTES", "YOU ALREADY HAVE IT", "NEW DRILLER!", "I scored XXX in Drill Up!", "BEST", "TAP TO JUMP", "COLLECT GEMS", "DON'T TOUCH LAVA" };
		localizations.french = new List<string> { "BOUTIQUE", "PLUS", "SCORE", "(XX) GEMMES GRATUITES", "UN CADEAU", "GAGNE DES FOREURS", "PARTAGE TON SCORE", "PROCHAIN CADEAU DANS", "MINUTES", "TU L'AS DÉJÀ", "NOUVEAU FOREUR !", "J'ai fait XXX à Drill Up !", "MEILLEUR", "TOUCHE POUR SAUTER", "RAMASSE LES GEMMES", "NE TOUCHE PAS LA LAVE" };
		localizations.chinese = new List<string> { "商店", "更多", "得分", "免费 (XX) 宝石", "领取礼物", "赢取钻工", "分享得分", "下一个礼物", "分钟", "你已经拥有它", "新钻工！", "我在Drill Up中得了XXX分！", "最佳", "点击跳跃", "收集宝石", "不要碰到熔岩" };
		localizations.portuguese = new List<string> { "LOJA", "MAIS", "PONTOS", "(XX) GEMAS GRÁTIS", "RECEBER PRENDA", "GANHA PERFURADORES", "PARTILHAR PONTOS", "PRÓXIMA PRENDA EM", "MINUTOS", "JÁ O TENS", "NOVO PERFURADOR!", "Fiz XXX pontos no Drill Up!", "MELHOR", "TOCA PARA SALTAR", "APANHA GEMAS", "NÃO TOQUES NA LAVA" };
		localizations.BrazilianPortuguese = new List<string> { "LOJA", "MAIS", "PONTOS", "(XX) GEMAS GRÁTIS", "GANHAR PRESENTE", "GANHE PERFURADORES", "COMPARTILHAR PONTOS", "PRÓXIMO PRESENTE EM", "MINUTOS", "VOCÊ JÁ TEM", "NOVO PERFURADOR!", "Fiz XXX pontos no Drill Up!", "MELHOR", "TOQUE PARA PULAR", "PEGUE GEMAS", "NÃO TOQUE NA LAVA" };
		localizations.lithuanian = new List<string> { "PARDUOTUVĖ", "DAUGIAU", "TAŠKAI", "(XX) NEMOKAMI BRANGAKMENIAI", "GAUK DOVANĄ", "LAIMĖK GRĘŽĖJŲ", "PASIDALINK", "KITA DOVANA PO", "MIN.", "TU JĮ JAU TURI", "NAUJAS GRĘŽĖJAS!", "Surinkau XXX taškų Drill Up!", "GERIAUSIAS", "BAKSTELK IR ŠOK", "RINK BRANGAKMENIUS", "NELIESK LAVOS" };

		var ads = Obj("AdsManager", null, typeof(PauseGameScript)).AddComponent<AdsManager>();
		// The ads background is a texture of 72 by 128, and PauseGameScript shares the object with
		// AdsManager.
		ads.background = Blank(72, 128);
		Obj("GoogleIABEventListener", null, typeof(Prime31.GoogleIABEventListener));

		// Prefabs.
		var flame = Host.Prefab(Obj("flame", null, typeof(SpriteRenderer), typeof(Destroy)));
		// Each Host.Prefab call takes its object out of the scene roots, so no prefab is updated
		// or found, and only copies made from it run. AddComponent on the returned object still
		// fills the prefab itself, which is how smoke gets its speed of 0.5.
		var smoke = Host.Prefab(Obj("smoke", null, typeof(SpriteRenderer), typeof(Destroy))).AddComponent<Smoke_movement>();
		smoke.speed = 0.5f;
		// This single bubble prefab is held as lava_inside by the landing circles, the lava
		// holder's two spawners, the ground and the dying driller.
		GameObject lavaBubble = Host.Prefab(Obj("lava_bubble", null));
		Obj("bubble", lavaBubble.transform, typeof(Animator), typeof(SpriteRenderer), typeof(ControlFade), typeof(Destroy_parent));
		GameObject bone = Host.Prefab(Obj("bone", null, typeof(Destroy)));
		Obj("bone_sprite", bone.transform, typeof(SpriteRenderer));
		GameObject charDie = Host.Prefab(Obj("char_die", null));
		// The animator, collider and scripts of the dying driller sit on an inner child.
		// GemCollect on the drill keeps the outer prefab as char_die.
		GameObject dying = Obj("char_die_inner", charDie.transform, typeof(Animator), typeof(GameOverSetup));
		Polygon(dying);
		dying.AddComponent<LavaBubbleHero>().lava_inside = lavaBubble;
		// Held only by ElevatorCatch, as elevator_background.
		GameObject elevatorBackground = Host.Prefab(Obj("elevator_background", null, typeof(Animator), typeof(SpriteRenderer), typeof(Destroy)));
		// Tagged Rock with speed 3. This prefab, not a scene copy, is the one entry added to
		// refs.rocks at the end.
		var rock = Host.Prefab(Obj("rock", null, typeof(SpriteRenderer))).AddComponent<RockMovement>();
		rock.tag = "Rock";
		rock.speed = 3;
		// The explosion rock shares the Rock tag. Both side movers below start disabled with the
		// same ranges: rotation 90 to 180, x speed 1 to 2, y speed 3 to 5, and both factors at
		// 1.05. Neither moves until something enables it.
		GameObject explosionRock = Host.Prefab(Obj("rock_explosion", null, typeof(SpriteRenderer)));
		explosionRock.tag = "Rock";
		var left = Disabled(explosionRock.AddComponent<ExplosionFxMovementLeftSide>());
		left.minRotationSpeed = 90; left.maxRotationSpeed = 180; left.minXSpeed = 1; left.maxXSpeed = 2;
		left.minYSpeed = 3; left.maxYSpeed = 5; left.daugiklisDown = 1.05f; left.daliklisUp = 1.05f;
		var right = Disabled(explosionRock.AddComponent<ExplosionFxMovementRightSide>());
		right.minRotationSpeed = 90; right.maxRotationSpeed = 180; right.minXSpeed = 1; right.maxXSpeed = 2;
		right.minYSpeed = 3; right.maxYSpeed = 5; right.daugiklisDown = 1.05f; right.daliklisUp = 1.05f;
		GameObject explosion = Host.Prefab(Obj("explosion", null, typeof(AudioSource), typeof(Animator), typeof(ExplosionRocks), typeof(Destroy)));
		// SpawnSmoke points at the smoke prefab's object, not at a scene copy.
		explosion.AddComponent<SpawnSmoke>().smoke = smoke.gameObject;
		// No inspector values are set on the electric box. SpawnCircles holds it as electricBox.
		var electricBox = Host.Prefab(Obj("electric_box", null, typeof(AudioSource), typeof(SpriteRenderer), typeof(MovementElectricBox)));

		// Builds a gem prefab three levels deep. The root is tagged Gem, gem_anim is its animated
		// child, and a grandchild named like the root carries the sprite and a trigger
		// PolygonCollider2D. Only the root is tagged, so the collider's own object is not tagged
		// Gem.
		GameObject Gem(string name) {
			GameObject root = Host.Prefab(Obj(name, null));
			root.tag = "Gem";
			GameObject anim = Obj("gem_anim", root.transform, typeof(Animator), typeof(GemPositionDestroy), typeof(Destroy_parent));
			Polygon(Obj(name, anim.transform, typeof(SpriteRenderer)));
			return root;
		}
		// The two gems have the same shape and differ only by their names.
		GameObject gem = Gem("gem"), gemRed = Gem("gem_red");

		// A circle the driller lands on: its collider object named "circle", bubbling in the lava.
		CircleCollider2D LandingCircle(Transform parent) {
			// Radius 1 and a trigger, both from Circle.
			CircleCollider2D c = Circle("circle", parent, 1);
			c.gameObject.AddComponent<SpriteRenderer>();
			c.gameObject.AddComponent<LavaBubble>().lava_inside = lavaBubble;
			return c;
		}
		// ThrowRocks with time 1.5. It goes on circle_left, circle_right, circle_on_line,
		// circle_on_big, circle_only and windup, but not on big or vertical.
		ThrowRocks Thrower(GameObject go) {
			var t = go.AddComponent<ThrowRocks>();
			t.time = 1.5f;
			return t;
		}
		// MoveOut starts disabled at speed 10. SimpleCircle passes left as xMin < 0, so
		// circle_left (xMin -1.8) gets true and circle_right (xMin 0.3) gets false.
		MoveOut Mover(GameObject go, bool left = false) {
			var m = Disabled(go.AddComponent<MoveOut>());
			m.speed = 10;
			m.left = left;
			return m;
		}
		// A simple circle has CircleStart with scale 0.5 to 0.9 and speed 40 to 90. Its landing
		// circle sits under a holder child, so the collider is a grandchild of the root.
		GameObject SimpleCircle(string name, float xMin, float xMax) {
			GameObject root = Host.Prefab(Obj(name, null));
			var start = root.AddComponent<CircleStart>();
			start.scaleMin = 0.5f; start.scaleMax = 0.9f; start.speedMin = 40; start.speedMax = 90; start.xMin = xMin; start.xMax = xMax;
			Thrower(root);
			Mover(root, xMin < 0);
			LandingCircle(Obj("holder", root.transform).transform);
			return root;
		}
		// The two x ranges mirror each other: -1.8 to -0.3 on the left and 0.3 to 1.8 on the
		// right.
		GameObject circleLeft = SimpleCircle("circle_left", -1.8f, -0.3f), circleRight = SimpleCircle("circle_right", 0.3f, 1.8f);

		// circle_on_line, circle_on_big and circle_only put their landing circle directly under
		// the root, with no holder and no MoveOut. Their top scale is 0.8, or 0.6 for
		// circle_on_big, against 0.9 for the simple circles.
		GameObject onLine = Host.Prefab(Obj("circle_on_line", null));
		var onLineStart = onLine.AddComponent<CircleOnLineStart>();
		onLineStart.scaleMin = 0.5f; onLineStart.scaleMax = 0.8f; onLineStart.speedMin = 40; onLineStart.speedMax = 80;
		Thrower(onLine);
		LandingCircle(onLine.transform);

		GameObject onBig = Host.Prefab(Obj("circle_on_big", null));
		var onBigStart = onBig.AddComponent<CircleOnBigStart>();
		onBigStart.scaleMin = 0.4f; onBigStart.scaleMax = 0.6f; onBigStart.speedMin = 40; onBigStart.speedMax = 80;
		Thrower(onBig);
		LandingCircle(onBig.transform);
		// Only circle_on_big gets a spike child.
		Obj("spike", onBig.transform, typeof(SpriteRenderer));

		GameObject only = Host.Prefab(Obj("circle_only", null));
		var onlyStart = only.AddComponent<CircleOnlyVerticalStart>();
		// circle_only spans x from -1.5 to 1.5, across both simple circles' ranges.
		onlyStart.scaleMin = 0.5f; onlyStart.scaleMax = 0.8f; onlyStart.speedMin = 40; onlyStart.speedMax = 80; onlyStart.xMin = -1.5f; onlyStart.xMax = 1.5f;
		Thrower(only);
		LandingCircle(only.transform);

		GameObject line = Host.Prefab(Obj("line", null));
		// Each obstacle root is tagged (OneLine, MultipleLine, Big, Vertical, WindUp) on the root
		// only, so a lookup by tag finds the root rather than its parts.
		line.tag = "OneLine";
		var oneFixed = line.AddComponent<SetupOneFixed>();
		oneFixed.speedMin = 1; oneFixed.speedMax = 3; oneFixed.gemAppear = 30; oneFixed.gap = 3;
		// MoveOutLine starts disabled at speed 10, like the other movers. The rail sprite is the
		// line's only child.
		Disabled(line.AddComponent<MoveOutLine>()).speed = 10;
		Obj("rail", line.transform, typeof(SpriteRenderer));

		GameObject lineMultiple = Host.Prefab(Obj("line_multiple", null));
		lineMultiple.tag = "MultipleLine";
		var multiple = lineMultiple.AddComponent<SetupMultiple>();
		multiple.speedMin = 1; multiple.speedMax = 2.5f; multiple.gemAppear = 30; multiple.howMany = 4; multiple.minGap = 1.6f; multiple.maxGap = 2.4f; multiple.gapBig = 3;
		// The multiple line gets no child objects at all, only its setup values: howMany 4, gaps
		// from 1.6 to 2.4 and gapBig 3.
		Disabled(lineMultiple.AddComponent<MoveOutMultipleLine>()).speed = 10;

		GameObject big = Host.Prefab(Obj("big", null));
		big.tag = "Big";
		var bigSetup = big.AddComponent<SetupCircleBig>();
		bigSetup.speedMin = 20; bigSetup.speedMax = 40; bigSetup.gemAppear = 30; bigSetup.gap = 4;
		Mover(big);
		// Radius 1.2, the largest circle here. It is made solid on the next line, unlike every
		// other circle, and its speeds of 20 to 40 are below the 40 to 90 range of the others.
		CircleCollider2D bigCircle = Circle("big_circle", big.transform, 1.2f);
		bigCircle.isTrigger = false;
		bigCircle.gameObject.AddComponent<SpriteRenderer>();

		GameObject vertical = Host.Prefab(Obj("vertical", null));
		vertical.tag = "Vertical";
		var verticalSetup = vertical.AddComponent<SetupVertical>();
		verticalSetup.speedMin = 0.5f; verticalSetup.speedMax = 1.5f; verticalSetup.gemAppear = 30; verticalSetup.gap = 3;
		Mover(vertical);
		// guide is a bare child with no components; machine carries the sprite.
		Obj("guide", vertical.transform);
		Obj("machine", vertical.transform, typeof(SpriteRenderer));

		// windup is the only prefab that combines MoveOut, ThrowRocks and a holder-based landing
		// circle. It has two AudioSources and red and green sprites named after their colours.
		GameObject windup = Host.Prefab(Obj("windup", null, typeof(AudioSource), typeof(AudioSource)));
		windup.tag = "WindUp";
		var windupSetup = windup.AddComponent<SetupWindup>();
		windupSetup.redSprite = Art("red"); windupSetup.greenSprite = Art("green");
		windupSetup.scaleMin = 0.5f; windupSetup.scaleMax = 0.8f; windupSetup.speedMin = 40; windupSetup.speedMax = 80; windupSetup.xMin = -1.5f; windupSetup.xMax = 1.5f;
		// The waiting time is 2, maxSpeed 400, slowDownKoef 0.98 and speedUpKoef 0.95.
		windupSetup.waitingTime = 2; windupSetup.maxSpeed = 400; windupSetup.slowDownKoef = 0.98f; windupSetup.speedUpKoef = 0.95f;
		Mover(windup);
		Thrower(windup);
		LandingCircle(Obj("holder", windup.transform).transform);
		// light is a grandchild under mechanism, not a direct child of windup.
		Obj("light", Obj("mechanism", windup.transform).transform, typeof(SpriteRenderer));

		// The camera, its lava (child 0), background (child 1) and the elevator that rides with it.
		GameObject cam = At(Obj("Main Camera", null, typeof(Camera)), 0, 0, -10);
		// The MainCamera tag is what makes Camera.main return this object, and Play's Show reads
		// the camera y through it.
		cam.tag = "MainCamera";
		// CameraMovement and CameraTeleport start disabled, while CameraShake starts enabled with
		// strength 0.1.
		var cameraMovement = Disabled(cam.AddComponent<CameraMovement>());
		cameraMovement.speed = 0.5f;
		var teleport = Disabled(cam.AddComponent<CameraTeleport>());
		teleport.primarySpeed = 10;
		var shake = cam.AddComponent<CameraShake>();
		shake.shakeStrength = 0.1f;
		// As the camera's child the lava follows it. Local z 10 from the camera's world z of -10
		// puts the holder at world z 0. The lava sprite sits a further 4.5 below it, at world y
		// 0.93 - 4.5 = -3.57 while the camera is at y 0.
		GameObject lava = At(Obj("lava_holder", cam.transform), 0, 0.93f, 10);
		Polygon(At(Obj("lava", lava.transform, typeof(SpriteRenderer)), 0, -4.5f));
		lava.AddComponent<lavaSpawn>().lava_inside = lavaBubble;
		lava.AddComponent<lavaInsideSpawn>().lava_inside = lavaBubble;
		var bones = lava.AddComponent<boneSpawn>();
		bones.bone = bone;
		// The bone spawner gets three sprites and the bone prefab.
		bones.bones.AddRange(new[] { Art("bone1"), Art("bone2"), Art("bone3") });
		// Local z 11 puts the background at world z 1, behind the lava at 0.
		GameObject background = At(Obj("background", cam.transform, typeof(Renderer)), 0, 0, 11);
		var offset = Disabled(background.AddComponent<OffsetChange>());
		// OffsetChange starts disabled, and the teleport's offsetChange is the only reference to
		// it.
		teleport.offsetChange = offset;

		// The elevator is an inactive child of the camera at local (5, 7, 10). While inactive, its
		// scripts get no Awake.
		GameObject elevator = Off(At(Obj("Elevator", cam.transform), 5, 7, 10));
		var elevatorMovement = elevator.AddComponent<ElevatorMovement>();
		elevatorMovement.waitingTime = 3;
		elevatorMovement.speed = 3;
		var elevatorCatch = Disabled(elevator.AddComponent<ElevatorCatch>());
		elevatorCatch.elevator_background = elevatorBackground;
		GameObject elevatorAnim = Obj("elevator_anim", elevator.transform, typeof(Animator), typeof(SpriteRenderer), typeof(dropHero));
		// elevator_outer and the char_position marker both sit 4 below the animated elevator. The
		// marker is tagged with its own name so it can be found by tag.
		Polygon(At(Obj("elevator_outer", elevatorAnim.transform), 0, -4));
		At(Obj("char_position", elevatorAnim.transform), 0, -4).tag = "char_position";
		// The controller is a disabled root with calculationTime 2 and appearPossibility 25.
		// ElevatorMovement, HideElevator and refs each hold it.
		var controller = Disabled(Obj("ElevatorController", null).AddComponent<ElevatorController>());
		controller.elevator = elevator;
		controller.calculationTime = 2;
		controller.appearPossibility = 25;
		elevatorMovement.elevatorController = controller;
		elevatorAnim.AddComponent<HideElevator>().elevatorController = controller;

		var spawn = Obj("SpawnCircles", null).AddComponent<SpawnCircles>();
		// Each circle list gets exactly one prefab, so any pick from a list gives that prefab.
		spawn.circlesLeft.Add(circleLeft); spawn.circlesRight.Add(circleRight);
		spawn.circlesOnBig.Add(onBig); spawn.circlesOnly.Add(only); spawn.circlesWindUp.Add(windup); spawn.circlesOnLine.Add(onLine);
		// Every reference here is a prefab made above, never a scene object.
		spawn.gem = gem; spawn.gemRed = gemRed; spawn.line = line; spawn.lineMultiple = lineMultiple; spawn.bigCircle = big; spawn.lineVertical = vertical;
		spawn.electricBox = electricBox;
		spawn.electricBoxDistance = 0.8f; spawn.appearPosibility = 30; spawn.redAppearPosibility = 10; spawn.middleGemPossibility = 50;
		spawn.gapYMin = 2.5f; spawn.gapYMax = 3.5f; spawn.advancedCirclePossibility = 30;
		// The five obstacle possibilities are all 20, which adds up to 100.
		spawn.lineOnePossibility = 20; spawn.lineMultiplePossibility = 20; spawn.bigCirclePossibility = 20; spawn.lineVerticalPossibility = 20; spawn.windUpPossibility = 20;

		// SpawnExplosion starts disabled, with one rock prefab and gaps of 3 to 6.
		var explosions = Disabled(Obj("SpawnExplosion", null).AddComponent<SpawnExplosion>());
		explosions.explosion = explosion;
		explosions.rocks.Add(explosionRock);
		explosions.gapTimeMin = 3; explosions.gapTimeMax = 6;

		// The ground is a root at world (0, -4.5), below the lava sprite's world y of -3.57 while
		// the camera is at y 0.
		GameObject ground = At(Obj("ground", null, typeof(SpriteRenderer)), 0, -4.5f);
		Polygon(ground);
		ground.AddComponent<LavaBubbleGround>().lava_inside = lavaBubble;

		// The menus.
		GameObject mainMenu = Ui("MainMenu", canvas.transform, typeof(Animator), typeof(Disable), typeof(PlayMenuSound));
		var main = mainMenu.AddComponent<Main_menu>();
		// The main menu has two separate best labels: Best goes to Main_menu and BestLabel to
		// localizations.
		main.best = Label("Best", mainMenu.transform);
		localizations.bestScore = Label("BestLabel", mainMenu.transform);
		// The main-menu buttons carry their own scripts and no click target, so a tap is sent to
		// the button itself.
		Button("Play", mainMenu.transform, null, typeof(Btn_play));
		Button("Characters", mainMenu.transform, null, typeof(Btn_characters));
		Button("More", mainMenu.transform, null, typeof(Btn_moremenu));
		Button("Leaderboard", mainMenu.transform, null, typeof(Leaderboard));
		Button("Achievements", mainMenu.transform, null, typeof(Btn_achievements));
		var mute = Button("Mute", mainMenu.transform, null, typeof(Btn_mute)).GetComponent<Btn_mute>();
		// The two mute sprites are told apart only by their names.
		mute.muteOn = Art("mute_on");
		mute.muteOff = Art("mute_off");

		// The gems menu starts inactive. Its Gems object carries both the Text and the GemsUpdate
		// that points at that Text, and refs.gemsUpdate keeps the object, not the script.
		GameObject gemsMenu = Off(Ui("GemsMenu", canvas.transform, typeof(Animator), typeof(Disable), typeof(PlaySound), typeof(checkAppearing), typeof(checkDisappearing)));
		GameObject gemsCount = Ui("Gems", gemsMenu.transform, typeof(Text));
		gemsCount.AddComponent<GemsUpdate>().gems = gemsCount.GetComponent<Text>();

		// Btn_back_more sits on the menu itself, which is why the BackMore and Tutorial buttons
		// route their taps to moreMenu.
		GameObject moreMenu = Off(Ui("MoreMenu", canvas.transform, typeof(Animator), typeof(Btn_back_more)));
		localizations.store = Label("Store", moreMenu.transform);
		Button("BackMore", moreMenu.transform, moreMenu);
		Button("Tutorial", moreMenu.transform, moreMenu);
		Button("FreeGemsMore", moreMenu.transform, null, typeof(FreeGemsMore));
		Button("BuyGems", moreMenu.transform, null, typeof(BuyInApp));
		Button("Restore", moreMenu.transform, null, typeof(restoreInApps));
		Button("FacebookMore", moreMenu.transform, null, typeof(Btn_Facebook_more));
		Button("TwitterMore", moreMenu.transform, null, typeof(Btn_twitter_more));
		Button("YouTube", moreMenu.transform, null, typeof(Btn_Youtube));
		Button("Rate", moreMenu.transform, null, typeof(Btn_RateButton));
		Button("MoreGames", moreMenu.transform, null, typeof(Btn_MoreGames));

		// The tutorial menu goes back to the more menu through its own Main_menu.playNext.
		GameObject tutorialMenu = Off(Ui("TutorialMenu", canvas.transform, typeof(Animator)));
		// A second Main_menu, on the tutorial menu, shares the main menu's Best label instead of
		// having its own.
		tutorialMenu.AddComponent<Main_menu>().best = main.best;
		localizations.tapToJumpTutorial = Label("TapToJump", tutorialMenu.transform);
		localizations.collectGems = Label("CollectGems", tutorialMenu.transform);
		localizations.dontTouchLava = Label("DontTouchLava", tutorialMenu.transform);
		Button("BackTutorial", tutorialMenu.transform, null, typeof(Btn_backtutorial));

		GameObject inGameMenu = Off(Ui("InGameMenu", canvas.transform, typeof(Animator), typeof(Disable)));
		GameObject pause = Button("Pause", inGameMenu.transform, null, typeof(Btn_pause));
		// The unpause button and the panel start hidden, while the tutorial hand and text start
		// shown.
		GameObject unpause = Off(Button("Unpause", inGameMenu.transform, null, typeof(Btn_unpause)));
		GameObject panel = Off(Ui("Panel", inGameMenu.transform, typeof(Image)));
		GameObject tutorialHand = Ui("TutorialHand", inGameMenu.transform, typeof(Image));
		GameObject tutorialText = Ui("TutorialText", inGameMenu.transform, typeof(Text));
		localizations.tapToJumpGame = tutorialText.GetComponent<Text>();
		var pauseButton = pause.GetComponent<Btn_pause>();
		pauseButton.backImage = Art("back");
		pauseButton.pauseImage = Art("pause");
		// The pause button's image starts as the back sprite, not the pause sprite.
		pause.GetComponent<Image>().sprite = pauseButton.backImage;
		// Btn_pause holds the unpause object twice, as unpauseButton and unpause1, and Btn_unpause
		// holds the pause object; both share the hidden panel.
		pauseButton.tutorial = tutorialHand; pauseButton.tutorial_text = tutorialText; pauseButton.fonas = panel;
		pauseButton.unpauseButton = unpause; pauseButton.unpause1 = unpause;
		var unpauseButton = unpause.GetComponent<Btn_unpause>();
		unpauseButton.fonas = panel;
		unpauseButton.pauseButton = pause;

		GameObject inGameScore = Off(Ui("InGameScore", canvas.transform));
		// ScoreText's Animator is handed to HitTrigger on the drill.
		GameObject scoreText = Ui("ScoreText", inGameScore.transform, typeof(Text), typeof(Animator), typeof(ScoreUpdate));

		GameObject endMenu = Off(Ui("EndMenu", canvas.transform, typeof(Animator), typeof(Disable)));
		var endSetup = endMenu.AddComponent<EndMenuSetup>();
		localizations.score = Label("ScoreLabel", endMenu.transform);
		Ui("EndScore", endMenu.transform, typeof(Text), typeof(EndScore));
		// One label, BestEnd, fills both EndMenuSetup.best_text and localizations.bestScore1.
		endSetup.best_text = localizations.bestScore1 = Label("BestEnd", endMenu.transform);
		// Every end-menu row gets Animator, ButtonPopSounds and StartButtonsPop. Given a script
		// type, the row becomes a button with the script after those three; given null, it becomes
		// a plain UI object, as NextGift does. The row's label child is passed to the callback,
		// which stores it.
		GameObject EndLine(string name, Type script, string labelName, Action<Text> label) {
			Type[] types = new[] { typeof(Animator), typeof(ButtonPopSounds), typeof(StartButtonsPop) };
			GameObject go = script == null ? Ui(name, endMenu.transform, types) : Button(name, endMenu.transform, null, types.Append(script).ToArray());
			label(Label(labelName, go.transform));
			return go;
		}
		// The FreeGems label goes into two fields at once: gemsText and localizations.freeGems.
		endSetup.freeGems = EndLine("FreeGems", typeof(FreeGemsEnd), "FreeGemsText", t => endSetup.gemsText = localizations.freeGems = t);
		endSetup.spin = EndLine("Spin", typeof(Btn_spin), "SpinText", t => localizations.winDrillers = t);
		endSetup.gift = EndLine("Gift", typeof(Btn_gift), "GiftText", t => localizations.getGift = t);
		endSetup.nextGift = EndLine("NextGift", null, "NextGiftText", t => localizations.nextGift = t);
		// Minutes is a second label under NextGift, after NextGiftText.
		localizations.minutes = Label("Minutes", endSetup.nextGift.transform);
		endSetup.share = EndLine("Share", typeof(Btn_Share), "ShareText", t => localizations.shareScore = t);
		var picture = endSetup.share.AddComponent<CombinePicture>();
		picture.backgrounds.Add(Blank(720, 360));
		// There are 29 driller textures, one for each of the 29 characters built below.
		for (int i = 0; i < 29; i++) picture.drillers.Add(Blank(32, 32));
		picture.ss_logo = Blank(120, 40);
		picture.score = Blank(150, 256);
		picture.numbers = Blank(570, 60);
		var retry = Button("Retry", endMenu.transform, null, typeof(RestartGame)).GetComponent<RestartGame>();
		retry.endMenuSetup = endSetup;
		// btn is the pause button's object, and the TryAgain label is a child of Retry.
		retry.btn = pause;
		localizations.tryAgain = Label("TryAgain", retry.transform);
		Button("BackToMenu", endMenu.transform, null, typeof(Btn_backtomenu)).GetComponent<Btn_backtomenu>().endMenuSetup = endSetup;
		Button("CharactersEnd", endMenu.transform, null, typeof(btn_characters_end));
		Button("FacebookEnd", endMenu.transform, null, typeof(Btn_Facebook));
		Button("TwitterEnd", endMenu.transform, null, typeof(Btn_twitter));
		Button("LeaderboardEnd", endMenu.transform, null, typeof(Leaderboard));

		GameObject charactersMenu = Off(Ui("CharactersMenu", canvas.transform, typeof(Animator)));
		var backChars = charactersMenu.AddComponent<Btn_back_more>();
		// CharactersMenu carries its own Btn_back_more, so BackChars routes its taps there.
		Button("BackChars", charactersMenu.transform, charactersMenu);
		Button("SpinSelect", charactersMenu.transform, null, typeof(Btn_spin_select));

		GameObject reward = Off(Ui("Reward", canvas.transform, typeof(Animator), typeof(renewGems), typeof(Disable)));
		Label("RewardText", reward.transform, "+");
		GameObject prizeText = Off(Ui("PrizeText", canvas.transform, typeof(AudioSource), typeof(AudioSource), typeof(SetupPrizeText)));
		Label("PrizeTextLabel", prizeText.transform);
		// Only the holder is switched off. The label's own object stays active but is not active
		// in the hierarchy until the holder is.
		GameObject giftGems = Label("GiftGems", Off(Ui("GiftGemsHolder", canvas.transform)).transform).gameObject;

		// The gift and the prize machine, shown at the camera.
		GameObject gifts = Off(Obj("Gifts", null));
		GameObject giftBox = Obj("GiftBox", gifts.transform, typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(PlaySoundLocal), typeof(GiftAddCoins), typeof(EndMenuAgain), typeof(Disable_parent));
		GameObject giftGem = Obj("gift_gem", giftBox.transform, typeof(SpriteRenderer), typeof(PlaySoundLocalParent));
		// OpenGift keeps the label object, while gemTextAppearGift keeps the Text on that same
		// object.
		var openGift = giftBox.AddComponent<OpenGift>();
		openGift.gem = giftGem;
		openGift.gemText = giftGems;
		giftBox.AddComponent<gemTextAppearGift>().gemText = giftGems.GetComponent<Text>();

		GameObject prizeMachines = Off(Obj("PrizeMachines", null));
		// Both PrizeMachines and the machine inside it are switched off, so the machine is active
		// in the hierarchy only once both are active.
		GameObject prizeMachine = Off(Obj("PrizeMachine", prizeMachines.transform, typeof(Animator), typeof(AddHero), typeof(Disable_parent)));
		var setupPrize = prizeMachine.AddComponent<SetupPrizeMachine>();
		setupPrize.ball_skins.AddRange(new[] { Art("ball_red"), Art("ball_blue"), Art("ball_green"), Art("ball_yellow") });
		// The renderers are named ball1 to ball6, alongside four skins and a separate drop_ball
		// renderer.
		for (int i = 1; i <= 6; i++) setupPrize.balls_machine.Add(Obj("ball" + i, prizeMachine.transform).AddComponent<SpriteRenderer>());
		setupPrize.dropBall = Obj("drop_ball", prizeMachine.transform).AddComponent<SpriteRenderer>();
		prizeMachine.AddComponent<ShowText>().prizeText = prizeText;
		// The one prize machine is shared by the characters menu's Btn_back_more and the more
		// menu's, assigned in a single chained statement.
		backChars.prize_machine = moreMenu.GetComponent<Btn_back_more>().prize_machine = prizeMachine;
		teleport.gift = giftBox;
		teleport.prize_machine = prizeMachine;
		teleport.characters = charactersMenu;
		// PlayNext on the end menu, like the teleport, holds the gift box and the prize machine.
		var playNext = endMenu.AddComponent<PlayNext>();
		playNext.gift = giftBox;
		playNext.prize_machine = prizeMachine;

		// The characters: the scroller's 29 and the driller's 29, each a sprite (child 0) and parts (child 1).
		GameObject charSelect = Off(Obj("CharSelect", null));
		GameObject scroll = Obj("scroll", charSelect.transform, typeof(Scrolling));
		// P1 is a root at y -2.47, tagged P1, and Play's Show finds it by that tag. Its two
		// scripts start disabled.
		GameObject p1 = At(Obj("P1", null), 0, -2.47f);
		p1.tag = "P1";
		var player = Disabled(p1.AddComponent<PlayerControl>());
		Disabled(p1.AddComponent<GameOverLava>()).spawnFlame = flame;
		GameObject drillers = Obj("characters", p1.transform);
		// Each of the 29 indexes makes two copies: select true puts one under scroll, and false
		// puts the other under the driller's characters object.
		for (int i = 0; i < 29; i++) {
			foreach (bool select in new[] { true, false }) {
				GameObject character = Obj("char" + (i + 1), (select ? scroll : drillers).transform, typeof(Animator));
				Obj("sprite", character.transform, typeof(SpriteRenderer));
				GameObject parts = Obj("parts", character.transform);
				// Even indexes get three parts and odd ones get one. For example, char1 (i 0) has
				// part1 to part3 at x 0, 0.1 and 0.2, all at y 0.2, while char2 has part1 only.
				for (int j = 0; j < (i % 2 == 0 ? 3 : 1); j++) At(Obj("part" + (j + 1), parts.transform, typeof(SpriteRenderer)), 0.1f * j, 0.2f);
				if (select) {
					// The scroller copies sit 2 apart, from x -28 (i 0) through 0 (i 14) to 28 (i
					// 28), shrunk to 0.3 with a z scale of 0.015.
					At(character, 2 * i - 28, 0).transform.localScale = new Vector3(0.3f, 0.3f, 0.015f);
					character.AddComponent<CharacterScale>().scaleSpeed = 2;
					continue;
				}
				// All driller copies are inactive and tagged Player, and none is activated here.
				Off(character).tag = "Player";
				var toMenu = character.AddComponent<PrizeMachineToMenu>();
				toMenu.charS = charSelect;
				toMenu.selectChar = charactersMenu.GetComponent<Animator>();
				// Only char1's driller copy gets the no child with NoScript.
				if (i == 0) Obj("no", character.transform, typeof(SpriteRenderer), typeof(NoScript));
			}
		}
		GameObject drill = Obj("drill", p1.transform);
		// The drill has the only solid PolygonCollider2D, and HitTrigger and GemCollect sit on it.
		Polygon(drill, false);
		var hit = drill.AddComponent<HitTrigger>();
		hit.scoreText = scoreText.GetComponent<Animator>();
		var collect = drill.AddComponent<GemCollect>();
		collect.char_die = charDie;
		collect.elevator = elevator;
		// The jump speed is 8. The player shares the pause button, the tutorial hand and text, and
		// InGameScore with other scripts.
		player.jumpSpeed = 8;
		player.pause = pause;
		player.tutorial = tutorialHand;
		player.tutorial_text = tutorialText;
		player.InGameScore = inGameScore;

		// Most refs fields are scene objects. The exceptions are gemsUpdate, which holds the Gems
		// text object rather than its GemsUpdate script, spawnExplosion, which holds the
		// component, and rocks, which gets the rock prefab rather than a scene copy.
		refs.Elevator = elevator;
		refs.elevatorController = controller;
		refs.Reward = reward;
		refs.MainMenu = mainMenu;
		refs.MoreMenu = moreMenu;
		refs.GemsMenu = gemsMenu;
		refs.InGameScore = inGameScore;
		refs.InGameMenu = inGameMenu;
		refs.TutorialMenu = tutorialMenu;
		refs.PrizeMachine = prizeMachine;
		refs.CharactersMenu = charactersMenu;
		refs.CharSelect = charSelect;
		refs.EndMenu = endMenu;
		refs.Gifts = gifts;
		refs.SpawnCircles = spawn.gameObject;
		refs.spawnExplosion = explosions;
		refs.gemsUpdate = gemsCount;
		refs.rocks.Add(rock.gameObject);
	}
}

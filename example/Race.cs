// The "Race" scene and its world block prefabs, laid out in code as the level files would lay them out.
// The world is a wheel of radius R turning about the x axis under the player, who stays on top of it
// (y about R) and changes lane along x (-12.5, 0, 12.5). Things ahead lie at negative angles (z < 0).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Radius of the wheel in world units; OnWheel places objects on it, and the ground, player and
	/// camera heights are measured from it.
	/// </summary>
	public const float R = 1200;
	/// <summary>
	/// The eight block prefabs "Block 0" to "Block 7"; the list is cleared on each registration so
	/// that a second Register does not add them twice.
	/// </summary>
	static readonly List<GameObject> blocks = new List<GameObject>();
	/// <summary>
	/// The "Special Level" prefab, built from variant -1.
	/// </summary>
	static GameObject special;

	static void RegisterRace()
	{
		// RegisterRace is called after Register has filled materials, which Block copies into the
		// cars of variants 4 and 5.
		blocks.Clear();
		for (int i = 0; i < 8; i++) blocks.Add(Host.MakePrefab(Block("Block " + i, i)));
		special = Host.MakePrefab(Block("Special Level", -1));
		Host.RegisterScene("Race", Race);
	}

	/// <summary>A child of parent on the wheel: angle in degrees (negative is ahead), lane x, height above the road.</summary>
	static GameObject OnWheel(string name, Transform parent, float angle, float x, float height, Vector3 size, params Type[] components)
	{
		// A BoxCollider is always added, so callers pass only the components they need beyond it.
		var list = new List<Type>(components) { typeof(BoxCollider) };
		GameObject go = new GameObject(name, list.ToArray());
		go.transform.SetParent(parent, false);
		double a = angle * Math.PI / 180;
		// The object sits on a circle of radius R + height in the y-z plane: angle -2 and height
		// 10 give y = 1210·cos 2° ≈ 1209.3 and z = -1210·sin 2° ≈ -42.2, just ahead of the player.
		go.transform.localPosition = new Vector3(x, (R + height) * (float)Math.Cos(a), (R + height) * (float)Math.Sin(a));
		go.GetComponent<BoxCollider>().size = size;
		// Every wheel object starts as a trigger; the ramp tip turns this off after creation.
		go.GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>An Activator pivot at the wheel's centre, turned to angle, so it can be lifted, driven or destroyed whole.</summary>
	static Transform Pivot(string name, Transform block, float angle)
	{
		GameObject pivot = new GameObject(name, typeof(Activator));
		pivot.transform.SetParent(block, false);
		// Rotating the pivot about x carries its children, placed at angle 0, round to the given
		// angle; turning or moving the pivot then moves them along the wheel together.
		pivot.transform.localRotation = Quaternion.Euler(angle, 0, 0);
		return pivot.transform;
	}

	static void Coin(Transform block, float angle, float x)
	{
		// Coins float 5 above the road with a 4-unit trigger, and each plays its own AudioSource.
		GameObject coin = OnWheel("Coin", block, angle, x, 5, new Vector3(4, 4, 4), typeof(Coins), typeof(AudioSource));
		coin.tag = "Coin";
		coin.GetComponent<Coins>().SoundEffect = coin.GetComponent<AudioSource>();
	}

	static void Obstacle(Transform block, float angle, float x, bool passDown)
	{
		// The obstacle sits at angle 0 inside a pivot turned to the given angle; passDown makes it
		// a "Bar", 8 up and only 4 tall, while the other kind is 10 tall at 5 up.
		GameObject o = OnWheel(passDown ? "Bar" : "Obstacle", Pivot("Obstacle", block, angle), 0, x, passDown ? 8 : 5, new Vector3(8, passDown ? 4 : 10, 6), typeof(ObstacleTrigger));
		o.GetComponent<ObstacleTrigger>().CanPassDown = passDown;
	}

	/// <summary>A world block: its Load trigger builds the next block ahead, its Destroy trigger (past its end) removes it behind.</summary>
	static GameObject Block(string name, int variant)
	{
		GameObject root = new GameObject(name, typeof(WorldBlock));
		Transform b = root.transform;
		// The Load trigger at -2, the Score trigger at -11 and the Destroy trigger at -23.5 are 40
		// wide, so they span all three lanes; the block covers about 23.5 degrees of the wheel.
		OnWheel("Load", b, -2, 0, 10, new Vector3(40, 30, 4), typeof(Costructor)).GetComponent<Costructor>().TypeOfTrigger = TypeOfT.Load;
		OnWheel("Destroy", b, -23.5f, 0, 10, new Vector3(40, 30, 4), typeof(Costructor)).GetComponent<Costructor>().TypeOfTrigger = TypeOfT.Destroy;
		// Passing the Score trigger counts 5.
		OnWheel("Score", b, -11, 0, 10, new Vector3(40, 30, 4), typeof(IncrementScore)).GetComponent<IncrementScore>().Value = 5;
		// The coin lane cycles with the variant: 0 → 0, 1 → 12.5, 2 → -12.5, 3 → 0, 4 → 12.5, 5 →
		// -12.5, 6 → 0, 7 → 12.5.
		float lane = variant < 0 ? 0 : 12.5f * ((variant + 1) % 3 - 1);
		// The special block lays 12 coins from -4 to -15 whose lanes cycle -12.5, 0, 12.5; a
		// normal block lays 4 coins from -4 to -7 in its lane.
		for (int i = 0; i < (variant < 0 ? 12 : 4); i++) Coin(b, -4 - i, variant < 0 ? 12.5f * (i % 3 - 1) : lane);
		// The special block has only its triggers and coins.
		if (variant < 0) return root;
		// The obstacle at -15 takes the mirrored lane: variant 1 has coins at 12.5 and the
		// obstacle at -12.5, while variants 0, 3 and 6, with lane 0, put it in the centre.
		Obstacle(b, -15, variant == 0 ? 0 : -lane, false);
		// Odd variants add a "Bonus" group under ProbabilityOfAppear: three coins from -17 to -19
		// and a Power at -20, all in the coin lane.
		if (variant % 2 == 1)
		{
			GameObject extra = new GameObject("Bonus", typeof(ProbabilityOfAppear));
			extra.transform.SetParent(b, false);
			for (int i = 0; i < 3; i++) Coin(extra.transform, -17 - i, lane);
			OnWheel("Power", extra.transform, -20, lane, 5, new Vector3(4, 4, 4), typeof(Powers));
		}
		if (variant == 2 || variant == 6)
		{
			// Variants 2 and 6 get a ramp trigger at -9 in the coin lane, with a tip at -9.5 whose
			// collider is solid rather than a trigger.
			OnWheel("Rampa", b, -9, lane, 2, new Vector3(8, 4, 20), typeof(RampaTrigger));
			GameObject tip = OnWheel("Rampa Punta", b, -9.5f, lane, 4, new Vector3(8, 4, 4), typeof(RampaPunta));
			tip.GetComponent<BoxCollider>().isTrigger = false;
		}
		// Variants 3 and 7 get a tunnel trigger at -19, wide enough for all lanes.
		if (variant == 3 || variant == 7) OnWheel("Tunel", b, -19, 0, 10, new Vector3(40, 30, 40), typeof(TunelTrigger));
		if (variant == 4 || variant == 5)
		{
			Transform car = Pivot("Car", b, -20);
			// Variant 4 puts the car at x 12.5 and variant 5 at -12.5, each inside its own pivot
			// at -20; the body doubles as an obstacle.
			GameObject body = OnWheel("Body", car, 0, variant == 4 ? 12.5f : -12.5f, 5, new Vector3(8, 10, 12), typeof(MeshRenderer), typeof(AutoMovile), typeof(ObstacleTrigger));
			AutoMovile auto = body.GetComponent<AutoMovile>();
			// The car copies the six upgrade materials, so materials must already be filled when
			// the prefabs are built.
			auto.VehiclesMaterials = materials.ToArray();
			auto.Tarjet = new[] { body.GetComponent<MeshRenderer>() };
			auto.Move = 3;
		}
		if (variant == 5)
		{
			GameObject shown = new GameObject("Item Display", typeof(CItems));
			shown.transform.SetParent(b, false);
			// Variant 5 also shows item 11, one in the inventory.
			shown.GetComponent<CItems>().ItemsID = 11;
			shown.GetComponent<CItems>().CountInInventory = 1;
		}
		return root;
	}

	static Button RaceBtn(string name, Transform parent, params Action[] clicks)
	{
		Button b = Btn(name, parent, null);
		// The listeners are added in the order given; the Start and dead-screen buttons depend on
		// this order.
		foreach (Action click in clicks) b.onClick.AddListener(click);
		return b;
	}

	static void Race()
	{
		// The managers.
		RaceManager race = new GameObject("RaceManager").AddComponent<RaceManager>();
		race.WorldSpeed = 0.06f;
		race.Aceleration = 0.0005f;
		race.RangeDificulty = new Vector3(30, 60, 90);
		race.EspecialLevel = 120;
		race.Blocks = blocks.ToArray();
		race.SpecialLevelGO = special;
		// The race opens on one copy of Block 0, flagged as the initial block; later blocks come
		// from race.Blocks and SpecialLevelGO.
		GameObject first = (GameObject)UnityEngine.Object.Instantiate(blocks[0]);
		first.name = "Initial Block";
		first.GetComponent<WorldBlock>().InitialBlock = true;

		GameObject ground = new GameObject("Ground", typeof(BoxCollider));
		ground.tag = "Ground";
		// The ground box sits on top of the wheel at y = R, under the player.
		ground.transform.position = new Vector3(0, R, 0);
		ground.GetComponent<BoxCollider>().size = new Vector3(40, 4, 40);
		GameObject destructor = new GameObject("Destructor", typeof(BoxCollider), typeof(Rigidbody), typeof(Destructor_Costructor));
		// The box spans z from 10 to 390, wholly behind the player, since ahead is negative z.
		destructor.transform.position = new Vector3(0, R - 10, 200);
		destructor.GetComponent<BoxCollider>().size = new Vector3(200, 200, 380);
		destructor.GetComponent<BoxCollider>().isTrigger = true;
		// The kinematic Rigidbody lets the trigger report contacts while physics leaves the box
		// where it is.
		destructor.GetComponent<Rigidbody>().isKinematic = true;
		destructor.GetComponent<Destructor_Costructor>().Type = TypeConst.Destructor;
		destructor.tag = "NoDestruir";

		// The player: cart, character, upgrades, helmet and trailer.
		GameObject player = new GameObject("Player", typeof(Rigidbody), typeof(BoxCollider));
		player.tag = "Player";
		player.layer = 10;
		// The player starts 5 above the ground's centre, in the centre lane; layer 10 is shared
		// with the trailer parts.
		player.transform.position = new Vector3(0, R + 5, 0);
		player.GetComponent<BoxCollider>().size = new Vector3(6, 8, 6);
		GameObject character = Node("Character", Node("Player grp", player.transform).transform, typeof(Animator), typeof(AnimationManager), typeof(PlayAnim));
		Ninos(character.transform);
		GameObject upgrades = Node("Upgrades", character.transform);
		// The three upgrade meshes start hidden, and the four wheels are hidden as one group.
		foreach (string n in new[] { "Aleron", "Asiento", "Defensa" }) Node(n, upgrades.transform, typeof(MeshRenderer)).SetActive(false);
		GameObject gomas = Node("Gomas", upgrades.transform);
		for (int i = 0; i < 4; i++) Node("Goma " + i, gomas.transform, typeof(MeshRenderer));
		gomas.SetActive(false);
		AnimationManager anim = character.GetComponent<AnimationManager>();
		anim.extraAnimator = Node("Extra", character.transform, typeof(Animator)).GetComponent<Animator>();
		anim.imanesAnimator = Node("Imanes", character.transform, typeof(Animator)).GetComponent<Animator>();
		anim.ParacaidasAnimator = Node("Paracaidas Animator", character.transform, typeof(Animator)).GetComponent<Animator>();
		foreach (string n in new[] { "ExtraChivichana", "ExtraCharacter", "ImanIzq", "ImanDer", "Paracaidas" })
		{
			GameObject go = Node(n, character.transform);
			go.SetActive(false);
			// Each name must be a public field of AnimationManager, because GetField(name) finds
			// only public fields.
			typeof(AnimationManager).GetField(n).SetValue(anim, go);
		}
		character.GetComponent<PlayAnim>().IdleEmpuje = Audio("IdleEmpuje", character.transform);
		PlayerManager pm = player.AddComponent<PlayerManager>();
		// The player starts in the Stop state, so the race waits for the Start button.
		pm.State = PlayerState.Stop;
		pm.Force = 60;
		pm.ForceType = ForceMode.Impulse;
		pm.Casco = Node("Casco", character.transform, typeof(MeshRenderer));
		pm.Casco.SetActive(false);
		GameObject trailer = Node("Trailer", player.transform);
		foreach (TriggerType t in new[] { TriggerType.triggerLF, TriggerType.triggerCenter, TriggerType.triggerRT })
		{
			GameObject part = Node(t.ToString(), trailer.transform, typeof(BoxCollider), typeof(TrailerTrigger));
			part.tag = "Trailer";
			part.layer = 10;
			// The three trailer triggers sit on the lanes -12.5, 0 and 12.5 and are named after
			// their TriggerType.
			part.transform.localPosition = new Vector3(t == TriggerType.triggerLF ? -12.5f : t == TriggerType.triggerRT ? 12.5f : 0, 0, 0);
			part.GetComponent<BoxCollider>().size = new Vector3(8, 8, 6);
			part.GetComponent<BoxCollider>().isTrigger = true;
			part.GetComponent<TrailerTrigger>().Trigger = t;
		}
		pm.TrailerTrigger = trailer;
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(FollowTarget));
		// The camera starts 20 above the player and 40 behind it (positive z) and follows it from
		// there.
		camera.transform.position = new Vector3(0, R + 25, 40);
		camera.GetComponent<FollowTarget>().target = player.transform;

		// The race UI.
		GameObject ui = new GameObject("RaceUI", typeof(RectTransform));
		Transform u = ui.transform;
		UIManager uim = ui.AddComponent<UIManager>();
		// Start hides itself by the path "RaceUI/Start" and then calls SetRunning and
		// SetStartRace; PlayerManager.Instance is resolved at click time.
		pm.StartRaceButton = RaceBtn("Start", u, () => GameObject.Find("RaceUI/Start").SetActive(false), () => PlayerManager.Instance.SetRunning(), () => PlayerManager.Instance.SetStartRace()).gameObject;
		Child("Text", pm.StartRaceButton.transform, typeof(Text)).GetComponent<Text>().text = "Press Return";
		uim.CronoBackGround = Child("Crono Background", u, typeof(Image)).GetComponent<Image>();
		uim.Crono = Child("Crono", uim.CronoBackGround.transform, typeof(Image)).GetComponent<Image>();
		uim.CronoNumber = Child("Crono Number", uim.CronoBackGround.transform, typeof(Text)).GetComponent<Text>();
		foreach (LabelType l in new[] { LabelType.ActualScore, LabelType.Coins, LabelType.Record })
			Child(l.ToString(), u, typeof(Text), typeof(scoreLb)).GetComponent<scoreLb>().TypeOfLabel = l;
		Child("FPS", u, typeof(Text), typeof(FPS));
		// Pause and the pause screen's Continuar call the same Pause.
		RaceBtn("Pause", u, () => UIManager.Instance.Pause());

		GameObject row = Child("Row", Child("Buttons Bar", u).transform);
		// Four race containers with inv_id 0 to 3; Slot makes race-type slots non-interactable.
		for (int i = 0; i < 4; i++) Slot(row.transform, "Item Container " + i, i, new Color32(240, 205, 150, 255), typeItem.race);

		uim.PauseScreen = Child("PauseScreen", u, typeof(Image));
		Transform p = uim.PauseScreen.transform;
		RaceBtn("Continuar", p, () => UIManager.Instance.Pause());
		RaceBtn("Save", p, () => UIManager.Instance.SaveGameBT());
		RaceBtn("Load", p, () => UIManager.Instance.LoadGameBT());
		RaceBtn("Restart", p, () => UIManager.Instance.RestartBT());
		RaceBtn("Menu", p, () => DataManager.instance.LoadLevel("Main UI"));
		// Each screen is hidden only after its children are built.
		uim.PauseScreen.SetActive(false);

		uim.DeadScreen = Child("DeadScreen", u, typeof(Image));
		Transform d = uim.DeadScreen.transform;
		GameObject rows = Child("Score List", d);
		for (int i = 0; i < 10; i++)
			foreach (string n in new[] { "Score", "Date", "Time" }) Child(n, (rows.transform.FindChild(i.ToString()) ?? Child(i.ToString(), rows.transform).transform), typeof(Text));
		uim.DeadScreen.AddComponent<ScoreUI>().score_list_panel = rows;
		// Both dead-screen buttons save before they restart or leave for "Main UI".
		RaceBtn("Restart", d, () => UIManager.Instance.SaveGameBT(), () => UIManager.Instance.RestartBT());
		RaceBtn("Menu", d, () => UIManager.Instance.SaveGameBT(), () => DataManager.instance.LoadLevel("Main UI"));

		uim.Curita = Child("Curita", u, typeof(Image));
		RaceBtn("Curame", uim.Curita.transform, () => UIManager.Instance.Active_Curita());
		// The price label shows LabelType.Curita.
		Child("Price", uim.Curita.transform, typeof(Text), typeof(scoreLb)).GetComponent<scoreLb>().TypeOfLabel = LabelType.Curita;
		uim.Curita.SetActive(false);

		race.TutoScreen = Child("TutoScreen", u, typeof(Image));
		Child("Text", race.TutoScreen.transform, typeof(Text)).GetComponent<Text>().text = "Return starts, arrows change lane, jump and crouch, Escape pauses, 1-4 use items";
		RaceBtn("Pause", race.TutoScreen.transform, () => UIManager.Instance.TutoPause());
		// Close finds the screen again by its name "TutoScreen".
		RaceBtn("Close", race.TutoScreen.transform, () => GameObject.Find("TutoScreen").SetActive(false));
		race.TutoScreen.SetActive(false);
	}
}

// The scenes and prefabs, laid out in code as the level files would lay them out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The item prefabs, indexed by item id; index 14 is the empty item that Slot copies.
	/// </summary>
	static readonly List<GameObject> items = new List<GameObject>();
	/// <summary>
	/// The six upgrade materials, indexed 0 to 5 as the upgrades' inv_id.
	/// </summary>
	static readonly List<Material> materials = new List<Material>();
	/// <summary>
	/// Store prices indexed by store item id 0 to 13.
	/// </summary>
	public static readonly int[] Prices = { 10, 15, 20, 50, 5, 15, 25, 15, 20, 15, 30, 20, 30, 40 };

	/// <summary>Resets the host, makes the prefabs and registers the scenes.</summary>
	public static void Register(string dataPath)
	{
		// The host is reset and both lists cleared, so Register can run again without stale
		// prefabs or scenes.
		Host.Reset();
		// Saved data goes into the directory chosen by Program.Main.
		Application.persistentDataPath = dataPath;
		items.Clear();
		materials.Clear();
		// The prefabs and materials are made before any scene is registered, because Logos copies
		// them into DataManager and the race blocks use them.
		for (int id = 0; id < 15; id++) items.Add(Host.MakePrefab(ItemPrefab(id)));
		for (int i = 0; i < 6; i++) materials.Add(new Material("Upgrade Material " + i));
		Host.RegisterScene("Logos", Logos);
		Host.RegisterScene("Main UI", MainUI);
		RegisterRace();
	}

	/// <summary>
	/// A 1x1 sprite named after its use, centred on its pivot.
	/// </summary>
	static Sprite Blank(string name) { return Sprite.Create(new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

	/// <summary>lista_items[id]: a slot's item button; index 14 is the empty item.</summary>
	static GameObject ItemPrefab(int id)
	{
		// Prefab 14 is named "EmptyItem" and gets id -1, which State prints as "-".
		GameObject go = new GameObject(id == 14 ? "EmptyItem" : "Item " + id, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Items));
		go.GetComponent<Image>().sprite = Blank(go.name);
		Items item = go.GetComponent<Items>();
		item.id = id == 14 ? -1 : id;
		item.power_time = 5;
		// Items 2, 5 and 9 are the passive ones.
		item.pasive = id == 2 || id == 5 || id == 9;
		// The listener is bound by method name, here Items.Clicked.
		go.GetComponent<Button>().onClick.AddListener(item, "Clicked");
		Child("Text", go.transform, typeof(Text));
		return go;
	}

	/// <summary>A UI child: a RectTransform with the given components.</summary>
	public static GameObject Child(string name, Transform parent, params Type[] components)
	{
		// A RectTransform is always added, so callers list only their other components.
		return Node(name, parent, new List<Type>(components) { typeof(RectTransform) }.ToArray());
	}

	/// <summary>A scene child with the given components, placed in its parent's space.</summary>
	static GameObject Node(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// With worldPositionStays false the child keeps its local values and sits in its parent's
		// space.
		go.transform.SetParent(parent, false);
		return go;
	}

	static Button Btn(string name, Transform parent, Action click)
	{
		Button b = Child(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		// With a null action no listener is added; callers bind their own.
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	static AudioSource Audio(string name, Transform parent) { return Node(name, parent, typeof(AudioSource)).GetComponent<AudioSource>(); }

	static void Logos()
	{
		// Logos builds the managers the later scenes use; only AudioManager is kept across loads
		// here.
		GameObject logo = new GameObject("Logos");
		logos l = logo.AddComponent<logos>();
		l.timeDuration = 1;
		l.Logos = new[] { Child("Logo 1", logo.transform, typeof(Animator)).GetComponent<Animator>(), Child("Logo 2", logo.transform, typeof(Animator)).GetComponent<Animator>() };

		DataManager dm = new GameObject("DataManager").AddComponent<DataManager>();
		// DataManager gets its own copies of the lists, so changes on either side stay apart.
		dm.lista_items = new List<GameObject>(items);
		dm.lista_upgrades_materials = new List<Material>(materials);
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		// Only this GameManager sets FromStart; the one in Main UI leaves it unset.
		gm.FromStart = true;
		gm.AudioCompra = Audio("AudioCompra", gm.transform);
		new GameObject("SaveAndLoad").AddComponent<SaveAndLoad>();
		GameObject am = new GameObject("AudioManager");
		AudioManager audio = am.AddComponent<AudioManager>();
		audio.BackGround = Audio("BackGround", am.transform);
		audio.Caer = Audio("Caer", am.transform);
		audio.Chivichana = Audio("Chivichana", am.transform);
		audio.Choque = Audio("Choque", am.transform);
		audio.Monedas = Audio("Monedas", am.transform);
		audio.Doblar = Audio("Doblar", am.transform);
		UnityEngine.Object.DontDestroyOnLoad(am);
	}

	/// <summary>A tinted slot holding an empty item of the given type; race-linked and race slots start not interactable.</summary>
	static void Slot(Transform parent, string name, int invId, Color32 tint, typeItem type = typeItem.inventory)
	{
		GameObject slot = Child(name, parent, typeof(Image));
		slot.GetComponent<Image>().color = tint;
		GameObject empty = (GameObject)UnityEngine.Object.Instantiate(items[14]);
		empty.name = "EmptyItem";
		empty.transform.SetParent(slot.transform, false);
		empty.GetComponent<Items>().typeitem = type;
		empty.GetComponent<Items>().inv_id = invId;
		// Only inventory slots below 12 start interactable: bag slot 5 is, race-row slot 13 and
		// every race container are not.
		empty.GetComponent<Button>().interactable = type == typeItem.inventory && invId < 12;
	}

	/// <summary>A store or upgrade entry: a locked Items button with its Description texts, clicked through Items.Clicked.</summary>
	static Items ShopItem(Transform parent, string name, typeItem type, int id, int value, string spanish, string english)
	{
		GameObject go = Child(name, parent, typeof(Image), typeof(Button), typeof(Items), typeof(Description));
		// Store and upgrade entries start locked.
		go.GetComponent<Button>().interactable = false;
		Items it = go.GetComponent<Items>();
		it.typeitem = type; it.id = id; it.value = value;
		Description d = go.GetComponent<Description>();
		d.description = Child("Description", go.transform, typeof(Text)).GetComponent<Text>();
		d.price = Child("Price", go.transform, typeof(Text)).GetComponent<Text>();
		d.item_lock_Spanish = "Bloqueado"; d.item_lock_English = "Locked";
		// The unlocked text is the prefix and the id, such as "Item 3" or "Objeto 3".
		d.item_unlock_Spanish = spanish + id; d.item_unlock_English = english + id;
		go.GetComponent<Button>().onClick.AddListener(it, "Clicked");
		return it;
	}

	/// <summary>A menu button that hides one object and shows another, through Creditos.Action.</summary>
	static Button Nav(string name, Transform parent, GameObject hide, GameObject show)
	{
		Button b = Btn(name, parent, null);
		Creditos nav = b.gameObject.AddComponent<Creditos>();
		nav.ToHide = hide; nav.ToShow = show;
		b.onClick.AddListener(nav, "Action");
		return b;
	}

	/// <summary>A panel under the canvas, hidden, opened from the main menu and closed by its Back button.</summary>
	static GameObject Panel(string name, Transform canvas, GameObject menu, string button)
	{
		GameObject panel = Child(name, canvas);
		// With a null button the caller makes the opening Nav itself, as the store, upgrades,
		// inventory and credits panels do; the Back button is added for every panel.
		if (button != null) Nav(button, menu.transform, menu, panel);
		Nav("Back", panel.transform, panel, menu);
		panel.SetActive(false);
		return panel;
	}

	static void MainUI()
	{
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		GameObject menu = Child("Main Menu", canvas.transform);
		Transform c = canvas.transform;

		GameObject showLog = Child("ShowLog", c, typeof(Text));
		// ShowLog starts hidden; Segurity gets both it and PlayButton.
		showLog.GetComponent<Text>().text = "Trial time is over";
		showLog.SetActive(false);
		Button play = Btn("PlayButton", menu.transform, () => DataManager.instance.LoadLevel("Race"));
		Segurity seg = play.gameObject.AddComponent<Segurity>();
		seg.PlayButton = play;
		seg.ShowLog = showLog;

		// Store: items 0..13 with their descriptions and prices.
		GameObject store = Panel("Store Panel", c, menu, null);
		// Store items 0 to 13 take their prices from Prices by id.
		for (int id = 0; id < 14; id++)
		{
			ShopItem(store.transform, "Store Item " + id, typeItem.store, id, Prices[id], "Objeto ", "Item ");
		}
		// Upgrades: 0..3 cart pieces, 4..9 materials 0..5.
		GameObject upgrades = Panel("Upgrades Panel", c, menu, null);
		for (int id = 0; id < 10; id++)
		{
			// Upgrades 0 to 3 cost 30 and keep their id as inv_id; 4 to 9 cost 20 and map to
			// material id - 4, so upgrade 7 is material 3.
			ShopItem(upgrades.transform, "Upgrade " + id, typeItem.upgrade, id, id < 4 ? 30 : 20, "Mejora ", "Upgrade ").inv_id = id < 4 ? id : id - 4;
		}
		// Inventory: 12 bag slots and the race row (slots 12..15).
		GameObject inventory = Panel("Inventory Panel", c, menu, null);
		GameObject bag = Child("Bag", inventory.transform);
		// Bag slots 0 to 11 are white and usable; race-row slots 12 to 15 are tinted and start
		// locked.
		for (int i = 0; i < 12; i++) Slot(bag.transform, "Slot " + i, i, new Color32(255, 255, 255, 255));
		GameObject row = Child("Race Row", inventory.transform);
		for (int i = 12; i < 16; i++) Slot(row.transform, "Slot " + i, i, new Color32(240, 205, 150, 255));
		Button delete = Btn("DeleteInvetoryItem", inventory.transform, null);
		Organize_Delete_Inventory_Items del = delete.gameObject.AddComponent<Organize_Delete_Inventory_Items>();
		delete.onClick.AddListener(del, "Delete_Inventory_Item");
		GameObject dragged = Child("Dragged Icon", c, typeof(Image));
		// The dragged icon and its inner icon start with their images off.
		dragged.GetComponent<Image>().enabled = false;
		Child("Icon", dragged.transform, typeof(Image)).GetComponent<Image>().enabled = false;
		Child("Money", c, typeof(ItemsStoreMoney));
		// FindChild finds the canvas's own "Money", not the dialog of that name, which sits under
		// "Informations Dialogs".
		Child("Text", c.FindChild("Money"), typeof(Text));

		GameObject dialogs = Child("Informations Dialogs", c, typeof(Image));
		dialogs.GetComponent<Image>().enabled = false;
		// Each dialog shows its own name; its OK hides it and turns off the shared backdrop, and
		// the lambda captures each iteration's own d.
		foreach (string n in new[] { "Money", "Inventory", "Full Race Slots", "Already_Have", "Activate_Upgrade" })
		{
			GameObject d = Child(n, dialogs.transform, typeof(Text));
			d.GetComponent<Text>().text = n;
			Btn("OK", d.transform, () => { d.SetActive(false); dialogs.GetComponent<Image>().enabled = false; });
			d.SetActive(false);
		}

		// Profile and settings.
		GameObject profile = Panel("Profile Panel", c, menu, "Profile Button");
		Language_Selector lang = Btn("Language", profile.transform, null).gameObject.AddComponent<Language_Selector>();
		lang.Esp = Blank("Esp"); lang.Eng = Blank("Eng");
		lang.GetComponent<Button>().onClick.AddListener(lang, "Clicked");
		Active_Language title = Child("Title", profile.transform, typeof(Text), typeof(Active_Language)).GetComponent<Active_Language>();
		title.Spanish = "Perfil"; title.English = "Profile";
		Child("Welcome Text", profile.transform, typeof(Text), typeof(Player_Name));
		GameObject input = Child("Player Name", profile.transform, typeof(InputField), typeof(Player_Name));
		Player_Name pn = input.GetComponent<Player_Name>();
		// The typed text itself is ignored; Set_Player_Name is what Program's "type" command
		// triggers through onEndEdit.
		input.GetComponent<InputField>().onEndEdit.AddListener(text => pn.Set_Player_Name());
		Child("Character_Image", profile.transform, typeof(Image), typeof(Character_Image));
		GameObject settings = Panel("Settings Panel", c, menu, "Settings Button");
		MusicOnOff music = Btn("Music", settings.transform, null).gameObject.AddComponent<MusicOnOff>();
		music.On = Blank("On"); music.Off = Blank("Off");
		music.GetComponent<Button>().onClick.AddListener(music, "Switch");
		SFXOnOff sfx = Btn("SFX", settings.transform, null).gameObject.AddComponent<SFXOnOff>();
		// SFX reuses the music button's On and Off sprites.
		sfx.On = music.On; sfx.Off = music.Off;
		sfx.GetComponent<Button>().onClick.AddListener(sfx, "Switch");

		Child("Flecha", menu.transform, typeof(Image), typeof(flecha));
		RAAnimationSelector idle = Child("Menu Cart", menu.transform, typeof(Animator), typeof(RAAnimationSelector)).GetComponent<RAAnimationSelector>();
		idle.Character = idle.GetComponent<Animator>();
		idle.ExtraCharacter = Child("Extra", idle.transform, typeof(Animator)).GetComponent<Animator>();
		idle.TiempoEntreAnimaciones = 2;
		Btn("Exit", menu.transform, () => DataManager.instance.CloseApp());
		GameObject title2 = Child("Game Title", menu.transform, typeof(Text), typeof(Gradient));
		title2.GetComponent<Text>().text = "Cart Runner";
		((RectTransform)title2.transform).offsetMin = new Vector2(-200, -40);
		((RectTransform)title2.transform).offsetMax = new Vector2(200, 40);

		// The scene's own GameManager hands its first-run buttons to the kept one.
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		// PlayButton goes first, then the three Nav buttons made here rather than in Panel, so
		// they can be collected into Botones.
		var gated = new List<Button> { play };
		gated.Add(Nav("Store Button", menu.transform, menu, store));
		gated.Add(Nav("Upgrades Button", menu.transform, menu, upgrades));
		gated.Add(Nav("Inventory Button", menu.transform, menu, inventory));
		gm.Botones = gated.ToArray();

		Extras(Panel("Extras Panel", c, menu, "Extras Button"));
		GameObject credits = Panel("Credits Panel", c, menu, null);
		Creditos roll = Child("Credits Text", credits.transform, typeof(Text), typeof(Creditos)).GetComponent<Creditos>();
		roll.GetComponent<Text>().text = "Credits";
		roll.ScrollUp = true;
		// The Credits button's Creditos is pointed at the scrolling text, so opening the panel can
		// reach it.
		Nav("Credits Button", menu.transform, menu, credits).GetComponent<Creditos>().CreditosText = roll.gameObject;
		Ranking(Panel("Ranking Panel", c, menu, "Ranking Button"));

		GameObject custom = Customization(menu);
		Button customize = Nav("Customize Button", menu.transform, menu, custom);
		// Customize both swaps the menu for the dresser and calls
		// GameManager.Instance.Customization, resolved at click time.
		customize.onClick.AddListener(() => GameManager.Instance.Customization());
	}

	/// <summary>The extras list: entries "Extras N" that ShowContent opens one at a time.</summary>
	static void Extras(GameObject panel)
	{
		Child("Scrollbar", panel.transform, typeof(Scrollbar)).GetComponent<Scrollbar>().value = 1;
		GameObject list = Child("Extras Elements-Contents Panel", panel.transform, typeof(VerticalLayoutGroup));
		list.GetComponent<VerticalLayoutGroup>().spacing = 10;
		for (int i = 0; i < 4; i++)
		{
			GameObject entry = Child("Extras " + i, list.transform);
			GameObject element = Child("Element", entry.transform);
			Text name = Child("Name", element.transform, typeof(Text)).GetComponent<Text>();
			name.text = "Extra " + i;
			GameObject image = Child("Extra Image", Child("Extra Image Background", element.transform, typeof(Image)).transform, typeof(Image), typeof(Button), typeof(ShowContent));
			GameObject content = Child("Content Panel", entry.transform, typeof(Text));
			content.GetComponent<Text>().text = "Extra content " + i;
			ShowContent show = image.GetComponent<ShowContent>();
			show.container = entry; show.element_name = name; show.content = content;
			show.scroll = Child("Content Scrollbar", content.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
			image.GetComponent<Button>().onClick.AddListener(show, "Show");
			// Each content panel stays hidden until its image button's Show runs.
			content.SetActive(false);
		}
	}

	/// <summary>The best scores: Rating's nine labels and ScoreRecord's new-record line.</summary>
	static void Ranking(GameObject panel)
	{
		Rating rating = panel.AddComponent<Rating>();
		rating.rating = new Text[9];
		// Nine labels, "Rank 1" to "Rank 9".
		for (int i = 0; i < 9; i++) rating.rating[i] = Child("Rank " + (i + 1), panel.transform, typeof(Text)).GetComponent<Text>();
		Btn("Rate", panel.transform, null).onClick.AddListener(rating, "click");
		// FindChild("Record") finds the object Child has just made, so Texto is that object's own
		// Text.
		Child("Record", panel.transform, typeof(Text), typeof(ScoreRecord)).GetComponent<ScoreRecord>().Texto = panel.transform.FindChild("Record").GetComponent<Text>();
	}

	/// <summary>
	/// Parallel to categories, index for index; Ninos names its part groups from this array.
	/// </summary>
	static readonly string[] groups = { "Grp_Skin", "Grp_Hair", "Grp_Short", "Grp_T-Shirt" };
	static readonly string[] categories = { "Skin", "Hair", "Short", "TShirt" };

	/// <summary>The character dresser: tabs, item panels per gender, hair colours, the model "Ninos" and its camera.</summary>
	static GameObject Customization(GameObject menu)
	{
		GameObject root = new GameObject("Customization", typeof(RectTransform));
		GameObject canvas = Child("Canvas", root.transform);
		GameObject tabs = Child("Main Customization Panel", canvas.transform);
		// Panels are keyed by gender and category, such as "MaleSkin" or "FemaleColor": ten in
		// all.
		var panels = new Dictionary<string, GameObject>();
		foreach (string g in new[] { "Male", "Female" })
		{
			foreach (string cat in categories) panels[g + cat] = Child(g + "_" + cat + "_Customization_Panel", canvas.transform);
			panels[g + "Color"] = Child(g + "_Hair_Color_Customization_Panel", canvas.transform);
		}
		var all = new List<Character_Customization>();
		Func<Transform, int, int, string, Character_Customization> button = (parent, id, gender, name) =>
		{
			// A null name becomes "Color N" for colours, N being the parent's children before this
			// one (the first is "Color 0"), or "Entry id" otherwise.
			GameObject entry = Child(name ?? (id < 0 ? "Color " + parent.childCount : "Entry " + id), parent, typeof(Image));
			Button b = Btn("Button", entry.transform, null);
			Character_Customization cc = b.gameObject.AddComponent<Character_Customization>();
			cc.id = id; cc.gender = gender;
			b.onClick.AddListener(cc, "Clicked");
			all.Add(cc);
			return cc;
		};
		// The four tabs get ids 1 to 4, named "Skin Tab", "Hair Tab", "Short Tab" and "TShirt
		// Tab".
		for (int t = 0; t < 4; t++) button(tabs.transform, t + 1, 0, categories[t] + " Tab");
		Color32[] colors = { new Color32(22, 121, 159, 255), new Color32(60, 30, 10, 255), new Color32(230, 200, 90, 255), new Color32(20, 20, 20, 255) };
		for (int gender = 0; gender < 2; gender++)
		{
			string g = gender == 0 ? "Male" : "Female";
			// These ids match the model's part names, such as Male_11 to Male_14 under Grp_Skin.
			for (int id = 11; id <= 14; id++) button(panels[g + "Skin"].transform, id, gender, null);
			for (int id = 21; id <= 23; id++) button(panels[g + "Hair"].transform, id, gender, null);
			for (int id = 31; id <= 33; id++) button(panels[g + "Short"].transform, id, gender, null);
			for (int id = 41; id <= 43; id++) button(panels[g + "TShirt"].transform, id, gender, null);
			// Colour buttons have id -1, and the tint goes on the button's own Image, not on its
			// entry.
			foreach (Color32 col in colors) button(panels[g + "Color"].transform, -1, gender, null).GetComponent<Image>().color = col;
			Character_Customization back = Btn("Back", panels[g + "Color"].transform, null).gameObject.AddComponent<Character_Customization>();
			back.gender = gender;
			back.GetComponent<Button>().onClick.AddListener(back, "Back");
			all.Add(back);
		}
		Character_Customization done = Btn("Done", canvas.transform, null).gameObject.AddComponent<Character_Customization>();
		done.GetComponent<Button>().onClick.AddListener(done, "Update_and_Back");
		all.Add(done);
		// Every Character_Customization, tabs, entries, Back and Done, gets the same ten panels.
		foreach (Character_Customization cc in all)
		{
			cc.Male_Skin_Customization_Panel = panels["MaleSkin"]; cc.Female_Skin_Customization_Panel = panels["FemaleSkin"];
			cc.Male_Hair_Customization_Panel = panels["MaleHair"]; cc.Female_Hair_Customization_Panel = panels["FemaleHair"];
			cc.Male_Short_Customization_Panel = panels["MaleShort"]; cc.Female_Short_Customization_Panel = panels["FemaleShort"];
			cc.Male_TShirt_Customization_Panel = panels["MaleTShirt"]; cc.Female_TShirt_Customization_Panel = panels["FemaleTShirt"];
			cc.Male_Hair_Color_Customization_Panel = panels["MaleColor"]; cc.Female_Hair_Color_Customization_Panel = panels["FemaleColor"];
		}
		// Only the two Skin panels start visible.
		foreach (KeyValuePair<string, GameObject> p in panels) p.Value.SetActive(p.Key.EndsWith("Skin"));

		GameObject ninos = Ninos(root.transform);
		ninos.AddComponent<Test>().ObjectToTest = ninos;
		ninos.GetComponent<Test>().SpeedOfRotate = 0.5f;
		Child("ScreenShot Camera", ninos.transform, typeof(Camera));
		foreach (direction d in new[] { direction.LEFT, direction.RIGHT })
		{
			Character_Spin spin = Btn("Spin " + d, canvas.transform, null).gameObject.AddComponent<Character_Spin>();
			spin.target = ninos; spin.Spinning_Direction = d;
			// Each click toggles this button's own spin, captured per iteration.
			spin.GetComponent<Button>().onClick.AddListener(() => spin.Spinning = !spin.Spinning);
			spin.transform.position = new Vector3(d == direction.LEFT ? -100 : 100, 0, 0);
		}
		Child("Rotate Area", canvas.transform, typeof(Image), typeof(Rotate_Character)).GetComponent<Rotate_Character>().target = ninos;
		// The dresser stays hidden until the Customize button shows it.
		root.SetActive(false);
		return root;
	}

	/// <summary>The child model: Grp_Skin, Grp_Hair, Grp_Short and Grp_T-Shirt hold Male_NN / Female_NN parts, one shown per group.</summary>
	public static GameObject Ninos(Transform parent)
	{
		GameObject ninos = Node("Ninos", parent);
		GameObject nino = Node("Grp_Nino", ninos.transform);
		// Part ids per group, the same ids the dresser's buttons carry.
		int[][] ids = { new[] { 11, 12, 13, 14 }, new[] { 21, 22, 23 }, new[] { 31, 32, 33 }, new[] { 41, 42, 43 } };
		for (int g = 0; g < 4; g++)
		{
			GameObject grp = Node(groups[g], nino.transform);
			foreach (string gender in new[] { "Male_", "Female_" })
				foreach (int id in ids[g])
				{
					// Hair parts use a SkinnedMeshRenderer with a "Hair" material of their own;
					// the other parts use a MeshRenderer.
					GameObject part = Node(gender + id, grp.transform, g == 1 ? typeof(SkinnedMeshRenderer) : typeof(MeshRenderer));
					if (g == 1) part.GetComponent<SkinnedMeshRenderer>().sharedMaterial = new Material("Hair");
					if (g == 0)
						foreach (string foot in new[] { "Pie_Largo_Izq", "Pie_Largo_Der", "Pie_Corto_Izq", "Pie_Corto_Der" })
						{
							// Each skin part gets four feet, the "Largo" pair shown and the
							// "Corto" pair hidden.
							Node(foot, part.transform, typeof(MeshRenderer)).SetActive(foot.Contains("Largo"));
						}
					// One part per group is shown at the start: Male_11, Male_21, Male_31 and
					// Male_41.
					part.SetActive(part.name == "Male_" + ids[g][0]);
				}
		}
		return ninos;
	}
}

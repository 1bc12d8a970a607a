// The scenes and prefabs, laid out in code as the level files would lay them out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly List<GameObject> items = new List<GameObject>();
	static readonly List<Material> materials = new List<Material>();
	public static readonly int[] Prices = { 10, 15, 20, 50, 10, 15, 25, 15, 20, 15, 30, 20, 30, 40 };

	/// <summary>Resets the host, makes the prefabs and registers the scenes.</summary>
	public static void Register(string dataPath)
	{
		Host.Reset();
		Application.persistentDataPath = dataPath;
		items.Clear();
		materials.Clear();
		for (int id = 0; id < 15; id++) items.Add(Host.MakePrefab(ItemPrefab(id)));
		for (int i = 0; i < 6; i++) materials.Add(new Material("Upgrade Material " + i));
		Host.RegisterScene("Logos", Logos);
		Host.RegisterScene("Main UI", MainUI);
	}

	static Sprite Blank(string name) { return Sprite.Create(new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

	/// <summary>lista_items[id]: a slot's item button; index 14 is the empty item.</summary>
	static GameObject ItemPrefab(int id)
	{
		GameObject go = new GameObject(id == 14 ? "EmptyItem" : "Item " + id, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Items));
		go.GetComponent<Image>().sprite = Blank(go.name);
		Items item = go.GetComponent<Items>();
		item.id = id == 14 ? -1 : id;
		item.power_time = 5;
		item.pasive = id == 2 || id == 5 || id == 9;
		go.GetComponent<Button>().onClick.AddListener(item, "Clicked");
		Child("Text", go.transform, typeof(Text));
		return go;
	}

	public static GameObject Child(string name, Transform parent, params Type[] components)
	{
		var list = new List<Type>(components) { typeof(RectTransform) };
		GameObject go = new GameObject(name, list.ToArray());
		go.transform.SetParent(parent, false);
		return go;
	}

	static Button Btn(string name, Transform parent, Action click)
	{
		Button b = Child(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	static AudioSource Audio(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(AudioSource));
		go.transform.SetParent(parent, false);
		return go.GetComponent<AudioSource>();
	}

	static void Logos()
	{
		GameObject logo = new GameObject("Logos");
		logos l = logo.AddComponent<logos>();
		l.timeDuration = 1;
		l.Logos = new[] { Child("Logo 1", logo.transform, typeof(Animator)).GetComponent<Animator>(), Child("Logo 2", logo.transform, typeof(Animator)).GetComponent<Animator>() };

		DataManager dm = new GameObject("DataManager").AddComponent<DataManager>();
		dm.lista_items = new List<GameObject>(items);
		dm.lista_upgrades_materials = new List<Material>(materials);
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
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

	static void Slot(Transform parent, string name, int invId, Color32 tint)
	{
		GameObject slot = Child(name, parent, typeof(Image));
		slot.GetComponent<Image>().color = tint;
		GameObject empty = (GameObject)UnityEngine.Object.Instantiate(items[14]);
		empty.name = "EmptyItem";
		empty.transform.SetParent(slot.transform, false);
		empty.GetComponent<Items>().typeitem = typeItem.inventory;
		empty.GetComponent<Items>().inv_id = invId;
		empty.GetComponent<Button>().interactable = invId < 12;
	}

	static void Panel(GameObject panel, GameObject menu) { panel.SetActive(true); }

	static void MainUI()
	{
		GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
		GameObject menu = Child("Main Menu", canvas.transform);
		Transform c = canvas.transform;

		GameObject showLog = Child("ShowLog", c, typeof(Text));
		showLog.GetComponent<Text>().text = "Trial time is over";
		showLog.SetActive(false);
		Button play = Btn("PlayButton", menu.transform, () => DataManager.instance.LoadLevel("Race"));
		Segurity seg = play.gameObject.AddComponent<Segurity>();
		seg.PlayButton = play;
		seg.ShowLog = showLog;

		// Store: items 0..13 with their descriptions and prices.
		GameObject store = Child("Store Panel", c);
		for (int id = 0; id < 14; id++)
		{
			GameObject s = Child("Store Item " + id, store.transform, typeof(Image), typeof(Button), typeof(Items), typeof(Description));
			s.GetComponent<Button>().interactable = false;
			Items it = s.GetComponent<Items>();
			it.typeitem = typeItem.store; it.id = id; it.value = Prices[id];
			Description d = s.GetComponent<Description>();
			d.description = Child("Description", s.transform, typeof(Text)).GetComponent<Text>();
			d.price = Child("Price", s.transform, typeof(Text)).GetComponent<Text>();
			d.item_lock_Spanish = "Bloqueado"; d.item_lock_English = "Locked";
			d.item_unlock_Spanish = "Objeto " + id; d.item_unlock_English = "Item " + id;
			s.GetComponent<Button>().onClick.AddListener(it, "Clicked");
		}
		// Upgrades: 0..3 cart pieces, 4..9 materials 0..5.
		GameObject upgrades = Child("Upgrades Panel", c);
		for (int id = 0; id < 10; id++)
		{
			GameObject u = Child("Upgrade " + id, upgrades.transform, typeof(Image), typeof(Button), typeof(Items), typeof(Description));
			u.GetComponent<Button>().interactable = false;
			Items it = u.GetComponent<Items>();
			it.typeitem = typeItem.upgrade; it.id = id; it.value = id < 4 ? 30 : 20; it.inv_id = id < 4 ? id : id - 4;
			Description d = u.GetComponent<Description>();
			d.description = Child("Description", u.transform, typeof(Text)).GetComponent<Text>();
			d.price = Child("Price", u.transform, typeof(Text)).GetComponent<Text>();
			d.item_lock_Spanish = "Bloqueado"; d.item_lock_English = "Locked";
			d.item_unlock_Spanish = "Mejora " + id; d.item_unlock_English = "Upgrade " + id;
			u.GetComponent<Button>().onClick.AddListener(it, "Clicked");
		}
		// Inventory: 12 bag slots and the race row (slots 12..15).
		GameObject inventory = Child("Inventory Panel", c);
		GameObject bag = Child("Bag", inventory.transform);
		for (int i = 0; i < 12; i++) Slot(bag.transform, "Slot " + i, i, new Color32(255, 255, 255, 255));
		GameObject row = Child("Race Row", inventory.transform);
		for (int i = 12; i < 16; i++) Slot(row.transform, "Slot " + i, i, new Color32(240, 205, 150, 255));
		Button delete = Btn("DeleteInvetoryItem", inventory.transform, null);
		Organize_Delete_Inventory_Items del = delete.gameObject.AddComponent<Organize_Delete_Inventory_Items>();
		delete.onClick.AddListener(del, "Delete_Inventory_Item");
		GameObject dragged = Child("Dragged Icon", c, typeof(Image));
		dragged.GetComponent<Image>().enabled = false;
		Child("Icon", dragged.transform, typeof(Image)).GetComponent<Image>().enabled = false;
		Child("Money", c, typeof(ItemsStoreMoney));
		Child("Text", c.FindChild("Money"), typeof(Text));

		GameObject dialogs = Child("Informations Dialogs", c, typeof(Image));
		dialogs.GetComponent<Image>().enabled = false;
		foreach (string n in new[] { "Money", "Inventory", "Full Race Slots", "Already_Have", "Activate_Upgrade" })
		{
			GameObject d = Child(n, dialogs.transform, typeof(Text));
			d.GetComponent<Text>().text = n;
			Btn("OK", d.transform, () => { d.SetActive(false); dialogs.GetComponent<Image>().enabled = false; });
			d.SetActive(false);
		}

		// Profile and settings.
		GameObject profile = Child("Profile Panel", c);
		Language_Selector lang = Btn("Language", profile.transform, null).gameObject.AddComponent<Language_Selector>();
		lang.Esp = Blank("Esp"); lang.Eng = Blank("Eng");
		lang.GetComponent<Button>().onClick.AddListener(lang, "Clicked");
		Active_Language title = Child("Title", profile.transform, typeof(Text), typeof(Active_Language)).GetComponent<Active_Language>();
		title.Spanish = "Perfil"; title.English = "Profile";
		Child("Welcome Text", profile.transform, typeof(Text), typeof(Player_Name));
		GameObject input = Child("Player Name", profile.transform, typeof(InputField), typeof(Player_Name));
		Player_Name pn = input.GetComponent<Player_Name>();
		input.GetComponent<InputField>().onEndEdit.AddListener(text => pn.Set_Player_Name());
		Child("Character_Image", profile.transform, typeof(Image), typeof(Character_Image));
		GameObject settings = Child("Settings Panel", c);
		MusicOnOff music = Btn("Music", settings.transform, null).gameObject.AddComponent<MusicOnOff>();
		music.On = Blank("On"); music.Off = Blank("Off");
		music.GetComponent<Button>().onClick.AddListener(music, "Switch");
		SFXOnOff sfx = Btn("SFX", settings.transform, null).gameObject.AddComponent<SFXOnOff>();
		sfx.On = music.On; sfx.Off = music.Off;
		sfx.GetComponent<Button>().onClick.AddListener(sfx, "Switch");

		Child("Flecha", menu.transform, typeof(Image), typeof(flecha));
		Btn("Exit", menu.transform, () => DataManager.instance.CloseApp());
		GameObject title2 = Child("Game Title", menu.transform, typeof(Text), typeof(Gradient));
		title2.GetComponent<Text>().text = "Cart Runner";

		// The scene's own GameManager hands its first-run buttons to the kept one.
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		var gated = new List<Button> { play };
		foreach (string n in new[] { "Store", "Upgrades", "Inventory" })
			gated.Add(Btn(n + " Button", menu.transform, null));
		gm.Botones = gated.ToArray();
		Btn("Customize Button", menu.transform, () => GameManager.Instance.Customization());
	}
}

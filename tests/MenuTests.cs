/*
 * Runs the main-menu scenes end to end and checks their effects on saved data and on the scene.
 * Each test calls Game.Start, which uses a fresh save directory unless one is passed, registers
 * the scenes and runs "Logos" until "Main UI". It then issues text commands (click, press, drag,
 * type, frames) through Game.Run and asserts on DataManager.instance, on objects found by
 * hierarchy path, and on Host.Errors. Most tests call Game.PastFirstRun first, because the store
 * and other buttons stay non-interactable until the dresser has been opened and closed once.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Checks the first-run gate: the "Flecha" image shows and the store refuses clicks until
	/// PastFirstRun; after that, the flag clears and Gamedata.dat exists in the save directory.
	/// </summary>
	[Fact]
	public void FirstRunGatesTheMenuUntilTheCharacterIsDressed()
	{
		string dir = Game.Start();
		Assert.Equal("Main UI", Application.loadedLevelName);
		Assert.True(DataManager.instance.FirstTime);
		Assert.True(GameObject.Find("Flecha").GetComponent<Image>().enabled);
		Assert.StartsWith("not interactable", Game.Run("click Main Menu/Store Button"));

		Game.PastFirstRun();
		Assert.False(DataManager.instance.FirstTime);
		Assert.False(GameObject.Find("Flecha").GetComponent<Image>().enabled);
		Assert.StartsWith("clicked", Game.Run("click Main Menu/Store Button"));
		Assert.True(File.Exists(Path.Combine(dir, "Gamedata.dat")));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// F5 saves and F9 loads. Starting again over the same dir must bring back the saved money and
	/// the cleared first-run flag.
	/// </summary>
	[Fact]
	public void SavesComeBackWithF9AndOnTheNextStart()
	{
		string dir = Game.Start();
		Game.PastFirstRun();
		DataManager.instance.money = 40;
		Game.Run("press F5");
		DataManager.instance.money = 0;
		Game.Run("press F9");
		Assert.Equal(40, DataManager.instance.money);

		Game.Start(dir);
		Assert.Equal(40, DataManager.instance.money);
		Assert.False(DataManager.instance.FirstTime);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Overwrites the save with a serialized ArrayList, a type the loader is expected to reject.
	/// </summary>
	[Fact]
	public void LoadRefusesAForeignTypeInTheSaveFile()
	{
		string dir = Game.Start();
		Game.PastFirstRun();
		DataManager.instance.money = 7;
#pragma warning disable SYSLIB0011
		// SYSLIB0011 is the .NET obsolescence warning for BinaryFormatter; it is silenced only
		// around the write of the foreign payload.
		using (FileStream f = File.Create(Path.Combine(dir, "Gamedata.dat")))
			new BinaryFormatter().Serialize(f, new ArrayList { 1 });
#pragma warning restore SYSLIB0011
		Game.Run("press F9");
		// The rejected load logs a SerializationException and leaves the money in memory at 7.
		Assert.Contains(Host.Errors, e => e.Contains("SerializationException"));
		Assert.Equal(7, DataManager.instance.money);
		Game.Run("press F5");
		DataManager.instance.money = 0;
		Game.Run("press F9");
		Assert.Equal(7, DataManager.instance.money);
		// The save and load that follow on the same file must not log an IOException.
		Assert.DoesNotContain(Host.Errors, e => e.Contains("IOException"));
	}

	/// <summary>
	/// Starts the game, gets past the first run, sets the given money and opens the store panel.
	/// </summary>
	static void OpenStore(int money)
	{
		Game.Start();
		Game.PastFirstRun();
		DataManager.instance.money = money;
		Game.Run("click Main Menu/Store Button");
	}

	/// <summary>
	/// With 0 money, the first purchase shows the Money dialog. With 25, two purchases leave 5, so
	/// item 0 costs 10 here, and both units stack in bag entry 0 with a count of 2.
	/// </summary>
	[Fact]
	public void StoreBuysAndStacksOrShowsTheMoneyDialog()
	{
		OpenStore(0);
		Assert.Equal("Objeto 0", GameObject.Find("Store Item 0/Description").GetComponent<Text>().text);
		Game.Run("click Store Panel/Store Item 0");
		Assert.True(Game.Shown("Informations Dialogs/Money"));
		Game.Run("click Informations Dialogs/Money/OK");
		DataManager.instance.money = 25;
		Game.Run("click Store Panel/Store Item 0");
		Game.Run("click Store Panel/Store Item 0");
		Assert.Equal(5, DataManager.instance.money);
		Assert.Equal(0, DataManager.instance.inventory_id[0]);
		Assert.Equal(2, DataManager.instance.inventory_id_cant[0]);
		Assert.False(Game.Shown("Informations Dialogs/Money"));
		Assert.Equal("5", GameObject.Find("Canvas/Money/Text").GetComponent<Text>().text);
		// DefaultConfiguration is expected to reset all 16 item counts to zero.
		DataManager.instance.DefaultConfiguration();
		Assert.Equal(new int[16], DataManager.instance.inventory_id_cant);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The test treats inventory_id indices 0–11 as the bag, so filling them with ids 20–31 leaves
	/// no free entry. Four true race_slots_status entries make the race row full. Neither refusal
	/// may take money.
	/// </summary>
	[Fact]
	public void StoreRefusesAFullBagAndAFullRaceRow()
	{
		OpenStore(1000);
		for (int i = 0; i < 12; i++) DataManager.instance.inventory_id[i] = 20 + i;
		Game.Run("click Store Panel/Store Item 0");
		Assert.True(Game.Shown("Informations Dialogs/Inventory"));
		for (int i = 0; i < 4; i++) DataManager.instance.race_slots_status[i] = true;
		Game.Run("click Store Panel/Store Item 3");
		Assert.True(Game.Shown("Informations Dialogs/Full Race Slots"));
		Assert.Equal(1000, DataManager.instance.money);
	}

	/// <summary>
	/// Upgrade 0 costs 30 here (60 leaves 30) and moves its status from 1 to 2. Upgrade 5 stays
	/// non-interactable until then.
	/// </summary>
	[Fact]
	public void UpgradesArePurchasedOnceAndMaterialsActivate()
	{
		Game.Start();
		Game.PastFirstRun();
		DataManager.instance.money = 60;
		Game.Run("click Main Menu/Upgrades Button");
		Assert.StartsWith("not interactable", Game.Run("click Upgrades Panel/Upgrade 5"));
		Game.Run("click Upgrades Panel/Upgrade 0");
		Assert.Equal(30, DataManager.instance.money);
		Assert.Equal(new[] { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, DataManager.instance.upgrade_status);
		// A second purchase of the same upgrade only shows the Already_Have dialog.
		Game.Run("click Upgrades Panel/Upgrade 0");
		Assert.True(Game.Shown("Informations Dialogs/Already_Have"));
		Game.Run("click Upgrades Panel/Upgrade 5");
		Assert.Equal(1, DataManager.instance.current_Upgrade_material);
		// Only 30 money is left, so upgrade 6 shows the Money dialog instead.
		Game.Run("click Upgrades Panel/Upgrade 6");
		Assert.True(Game.Shown("Informations Dialogs/Money"));
		// Clicking the owned upgrade 5 again after the material is reset shows Activate_Upgrade
		// and selects material 1 again.
		DataManager.instance.current_Upgrade_material = 0;
		Game.Run("click Upgrades Panel/Upgrade 5");
		Assert.True(Game.Shown("Informations Dialogs/Activate_Upgrade"));
		Assert.Equal(1, DataManager.instance.current_Upgrade_material);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Buys two of item 0, which stack in one entry, and one of item 4, then goes back and opens
	/// the inventory. This leaves item 0 in bag slot 0 and item 4 in slot 1.
	/// </summary>
	static void OpenInventory()
	{
		OpenStore(100);
		Game.Run("click Store Panel/Store Item 0");
		Game.Run("click Store Panel/Store Item 0");
		Game.Run("click Store Panel/Store Item 4");
		Game.Run("click Store Panel/Back");
		Game.Run("click Main Menu/Inventory Button");
	}

	[Fact]
	public void InventoryDragsSwapMoveToTheRaceRowAndDelete()
	{
		OpenInventory();
		Assert.True(Game.Shown("Bag/Slot 0/Item 0(Clone)"));
		Game.Run("drag Bag/Slot 0/Item 0(Clone) to Bag/Slot 5/EmptyItem");
		// Dragging onto an empty slot moves the item: slot 0 becomes -1 and slot 5 holds id 0.
		Assert.Equal(new[] { -1, 4, -1, -1, -1, 0 }, DataManager.instance.inventory_id.Take(6));
		Game.Run("drag Bag/Slot 5/Item 0(Clone) to Race Row/Slot 12/EmptyItem");
		Assert.Equal(0, DataManager.instance.race_id[0]);
		// A drop on DeleteInvetoryItem clears the bag entry to -1.
		Game.Run("drag Bag/Slot 1/Item 4(Clone) to Inventory Panel/DeleteInvetoryItem");
		Assert.Equal(-1, DataManager.instance.inventory_id[1]);
		// A drag with no drop target leaves the item in the race row.
		Game.Run("drag Race Row/Slot 12/Item 0(Clone)");
		Assert.Equal(0, DataManager.instance.race_id[0]);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The 40 frames between the clicks on slots 0 and 1 make them a select-then-swap, giving {4,
	/// 0}.
	/// </summary>
	[Fact]
	public void InventoryClicksSelectSwapDoubleClickAndDelete()
	{
		OpenInventory();
		Game.Run("click Bag/Slot 0/Item 0(Clone)");
		Game.Run("frames 40");
		Game.Run("click Bag/Slot 1/Item 4(Clone)");
		Assert.Equal(new[] { 4, 0 }, DataManager.instance.inventory_id.Take(2));
		Game.Run("frames 3");
		// Two clicks with no frames between act as a double click. They move one unit into
		// inventory_id[12] and leave a count of 1 in slot 1.
		Game.Run("click Bag/Slot 1/Item 0(Clone)");
		Game.Run("click Bag/Slot 1/Item 0(Clone)");
		Assert.Equal(0, DataManager.instance.inventory_id[12]);
		Assert.Equal(1, DataManager.instance.inventory_id_cant[1]);
		Game.Run("click Bag/Slot 0/Item 4(Clone)");
		Game.Run("click Inventory Panel/DeleteInvetoryItem");
		Assert.Equal(-1, DataManager.instance.inventory_id[0]);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Turning both switches off clears the GameManager flags, stops the background audio and shows
	/// the "Off" sprite.
	/// </summary>
	[Fact]
	public void SoundSwitchesTurnMusicAndEffectsOff()
	{
		Game.Start();
		Game.Run("click Main Menu/Settings Button");
		Game.Run("frames 15");
		Assert.True(AudioManager.Instance.BackGround.isPlaying);
		Game.Run("click Settings Panel/Music");
		Game.Run("click Settings Panel/SFX");
		Assert.False(GameManager.Instance.BackGround);
		Assert.False(GameManager.Instance.SFX);
		Assert.False(AudioManager.Instance.BackGround.isPlaying);
		Assert.Equal("Off", GameObject.Find("Settings Panel/Music").GetComponent<Image>().sprite.name);
	}

	/// <summary>
	/// The welcome text starts in Spanish. Toggling Language to 1 and typing a name gives "welcome,
	/// Ana", and the panel title switches to English too.
	/// </summary>
	[Fact]
	public void ProfileSetsLanguageAndPlayerName()
	{
		Game.Start();
		Game.Run("click Main Menu/Profile Button");
		Game.Run("frames 1");
		Assert.StartsWith("bienvenido, ", GameObject.Find("Profile Panel/Welcome Text").GetComponent<Text>().text);
		Game.Run("click Profile Panel/Language");
		Game.Run("type Profile Panel/Player Name = Ana");
		Game.Run("frames 1");
		Assert.Equal("welcome, Ana", GameObject.Find("Profile Panel/Welcome Text").GetComponent<Text>().text);
		Assert.Equal(1, DataManager.instance.Language);
		Assert.Equal("Profile", GameObject.Find("Profile Panel/Title").GetComponent<Text>().text);
		Assert.Equal("Ana", DataManager.instance.Player_Name);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Dresser picks are applied at once: the female skin shows its short-feet part and the hair
	/// takes the chosen colour.
	/// </summary>
	[Fact]
	public void DresserChangesPartsAndSavesAPngPortrait()
	{
		string dir = Game.Start();
		Game.Run("click Main Menu/Customize Button");
		Game.Run("click Female_Skin_Customization_Panel/Entry 12/Button");
		Game.Run("click Main Customization Panel/Short Tab/Button");
		Game.Run("click Female_Short_Customization_Panel/Entry 32/Button");
		Game.Run("click Main Customization Panel/Hair Tab/Button");
		Game.Run("click Male_Hair_Customization_Panel/Entry 23/Button");
		Game.Run("click Male_Hair_Color_Customization_Panel/Color 1/Button");
		Assert.True(GameObject.Find("Grp_Skin/Female_12/Pie_Corto_Izq") != null);
		Assert.Equal(new Color(60 / 255f, 30 / 255f, 10 / 255f, 1), GameObject.Find("Grp_Hair/Male_23").GetComponent<SkinnedMeshRenderer>().material.color);
		Game.Run("click Male_Hair_Color_Customization_Panel/Back");
		Assert.True(Game.Shown("Male_Hair_Customization_Panel"));
		Game.Run("click Customization/Canvas/Done");

		character_data c = DataManager.instance.character_configuration;
		// The t-shirt was not touched in this test, so it keeps the value it already had.
		Assert.Equal(new[] { "Female_12", "Male_23", "Female_32", "Male_43" }, new[] { c.gpr_skin_element, c.gpr_hair_element, c.gpr_short_element, c.gpr_tshirt_element });
		// These four bytes are the PNG file signature, so the stored portrait is PNG data.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, DataManager.instance.Character_Image.Take(4));
		// After a restart, the profile shows the decoded 256-pixel portrait. One frame later, the
		// test expects the sprite and its texture to compare equal to null.
		Game.Start(dir);
		Game.Run("click Main Menu/Profile Button");
		Sprite portrait = GameObject.Find("Character_Image").GetComponent<Image>().sprite;
		Assert.Equal(256, portrait.texture.width);
		Game.Run("frames 1");
		Assert.True(portrait == null && portrait.texture == null);
		Assert.True(DataManager.instance.Short_Feet);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CreditsRollAndExtrasOpenOneAtATime()
	{
		Game.Start();
		Game.Run("click Main Menu/Ranking Button");
		Assert.Equal("", GameObject.Find("Ranking Panel/Record").GetComponent<Text>().text);
		Game.Run("click Ranking Panel/Back");
		Game.Run("click Main Menu/Credits Button");
		Game.Run("frames 60");
		// After 60 frames, the credits text is expected 50–70 units above -1032, i.e. y between
		// -982 and -962.
		Assert.InRange(GameObject.Find("Credits Text").transform.position.y, -1032 + 50, -1032 + 70);
		Game.Run("click Credits Panel/Back");
		Game.Run("click Main Menu/Extras Button");
		Game.Run("click Extras 1/Element/Extra Image Background/Extra Image");
		Game.Run("click Extras 2/Element/Extra Image Background/Extra Image");
		// Opening Extras 2 closes the content panel of Extras 1.
		Assert.False(Game.Shown("Extras 1/Content Panel"));
		Assert.True(Game.Shown("Extras 2/Content Panel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TrialLockDisablesPlayOnceTheStoredDayHasPassed()
	{
		// Stores a "Day" that differs from today (2 on the 1st of the month, else 1), so the trial
		// check sees the day as passed.
		string dir = Game.NewDir();
		Application.persistentDataPath = dir;
		PlayerPrefs.SetInt("Day", System.DateTime.Now.Day == 1 ? 2 : 1);
		PlayerPrefs.Save();
		Game.Start(dir);
		Game.PastFirstRun();
		Assert.False(GameObject.Find("PlayButton").GetComponent<Button>().interactable);
		Assert.True(Game.Shown("ShowLog"));
	}

	[Fact]
	public void ExitQuitsAndTheTitleHasItsGradient()
	{
		Game.Start();
		var vertices = GameObject.Find("Game Title").GetComponent<Text>().GetVertices();
		// The lowest vertex of the title is black and the highest is white.
		Assert.Equal(new Color32(0, 0, 0, 255), vertices.OrderBy(v => v.position.y).First().color);
		Assert.Equal(new Color32(255, 255, 255, 255), vertices.OrderBy(v => v.position.y).Last().color);
		Game.Run("click Main Menu/Exit");
		Assert.True(Host.QuitRequested);
	}
}

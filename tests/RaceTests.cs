/*
 * Drives the "Race" scene through the same command host as the menu tests. ToRace gets past the
 * first run, lets a test seed DataManager before PlayButton, and can press Return to start.
 * FramesUntil advances Host.Frame until a condition holds or a frame budget runs out. BlockAt
 * places a rotated copy of one of RaceManager.Instance.Blocks under the player. The tests then
 * watch PlayerManager.Instance, RaceManager.Instance, UIManager.Instance and DataManager.instance
 * as frames run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	/// <summary>Past the first run, data set up as a player would have it, then PlayButton into "Race".</summary>
	static PlayerManager ToRace(Action<DataManager> setup = null, bool start = true)
	{
		// The setup runs after PastFirstRun and before the scene changes, so what it writes is
		// what the race scene reads on load.
		Game.Start();
		Game.PastFirstRun();
		setup?.Invoke(DataManager.instance);
		Game.Run("click Main Menu/PlayButton");
		Game.Run("frames 2");
		Assert.Equal("Race", Application.loadedLevelName);
		if (start) Game.Run("press Return");
		return PlayerManager.Instance;
	}

	static void FramesUntil(Func<bool> done, int max = 3000)
	{
		// The loop stops early once done() holds. The assert after it turns running out of frames
		// into a test failure rather than a silent pass.
		for (int i = 0; i < max && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	/// <summary>Puts a copy of a world block so that what lies at angle on it is under the player, as a Load trigger would build it.</summary>
	static GameObject BlockAt(int index, float angle)
	{
		// The world block is rotated by the negated angle about x. For example, BlockAt(3, -19)
		// gives Euler x = 19.
		GameObject block = (GameObject)UnityEngine.Object.Instantiate(RaceManager.Instance.Blocks[index]);
		block.transform.rotation = Quaternion.Euler(-angle, 0, 0);
		return block;
	}

	/// <summary>
	/// Arrows do nothing before Return. After Return, the first buffered move carries the player
	/// past x 9 within 30 frames, and the second brings it back within 0.5 of x 0 with toTranslate
	/// at 0.
	/// </summary>
	[Fact]
	public void ReturnStartsAndArrowsChangeLaneWithBufferedMoves()
	{
		PlayerManager p = ToRace(start: false);
		Game.Run("press LeftArrow");
		Assert.Equal(PlayerState.Stop, p.State);
		Game.Run("press Return");
		Assert.Equal(PlayerState.Running, p.State);
		Assert.True(RaceManager.Instance.StartRace);
		Assert.False(Game.Shown("RaceUI/Start"));
		Game.Run("press LeftArrow");
		Game.Run("press RightArrow");
		FramesUntil(() => p.transform.position.x > 9, 30);
		FramesUntil(() => p.toTranslate == 0 && p.transform.position.x < 0.5f, 60);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UpJumpsDownCrouchesAndSwipesSteerOnATouchPlatform()
	{
		PlayerManager p = ToRace();
		Game.Run("press UpArrow");
		Game.Run("frames 5");
		Assert.True(AnimationManager.Instance.animator.GetBool("Small Jump"));
		Assert.True(p.GetComponent<Rigidbody>().velocity.y > 0);
		Game.Run("frames 30");
		Game.Run("press DownArrow");
		Game.Run("frames 5");
		Assert.True(p.lower);
		// Crouching during a jump sets gravity to 700 downward. A second Down ends the crouch
		// within 130 frames.
		Assert.Equal(Vector3.down * 700, Physics.gravity);
		Game.Run("press DownArrow");
		Game.Run("frames 130");
		Assert.False(p.lower);
		Game.Run("press DownArrow");
		Game.Run("frames 5");
		Assert.True(p.lower);
		// On Android, the first swipe leaves toTranslate at 0 and the second sets it to -12.5.
		Game.Run("platform Android");
		Game.Run("swipe 100 300 400 310");
		Game.Run("frames 5");
		Assert.Equal(0, p.toTranslate);
		Game.Run("swipe 100 300 400 310");
		Game.Run("frames 5");
		Assert.Equal(-12.5f, p.toTranslate);
		Game.Run("platform WindowsPlayer");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CoinsAndScoreGrowAndTheDeathScoreGoesToTheRanking()
	{
		// The seeded score of 12 gives the ranking an earlier entry. Four coins come with a score
		// between 40 and 45.
		PlayerManager p = ToRace(d => d.score_list.Add(new Score { score = 12, date = "1/1/2026", time = "10:00" }));
		FramesUntil(() => DataManager.instance.money == 4);
		Assert.InRange(DataManager.instance.current_score, 40, 45);
		FramesUntil(() => DataManager.instance.current_score >= 45 + 1);
		DataManager.instance.money = 0;
		FramesUntil(() => p.State == PlayerState.Dead);
		Assert.True(Game.Shown("RaceUI/DeadScreen"));
		Game.Run("frames 4");
		Assert.Equal("12", GameObject.Find("DeadScreen/Score List/0/Score").GetComponent<Text>().text);
		Assert.Equal(DataManager.instance.current_score.ToString("0"), GameObject.Find("RaceUI/ActualScore").GetComponent<Text>().text);
		float score = DataManager.instance.current_score;
		Game.Run("click DeadScreen/Menu");
		Game.Run("frames 2");
		Assert.Equal("Main UI", Application.loadedLevelName);
		// Going back to the menu puts the new rounded score before 12, resets current_score to 0,
		// and Rank 2 shows 12.
		Assert.Equal(new[] { Mathf.RoundToInt(score), 12 }, DataManager.instance.score_list.Select(x => Mathf.RoundToInt(x.score)));
		Assert.Equal(0, DataManager.instance.current_score);
		Game.Run("click Main Menu/Ranking Button");
		Assert.Equal("12", GameObject.Find("Ranking Panel/Rank 2").GetComponent<Text>().text);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// The first crash offers the Curita for 4. Buying it spends all 4 coins and doubles the next
	/// price to 8. A later crash kills, and Restart brings the price back to 4.
	/// </summary>
	[Fact]
	public void TwoCrashesOfferCuritaThenKillAndThePriceDoubles()
	{
		PlayerManager p = ToRace();
		FramesUntil(() => UIManager.Instance.Selected_Curita);
		Assert.Equal(PlayerState.Stop, p.State);
		Game.Run("frames 4");
		Assert.Equal("4", GameObject.Find("Curita/Price").GetComponent<Text>().text);
		Game.Run("click RaceUI/Curita/Curame");
		Assert.Equal(0, DataManager.instance.money);
		Assert.Equal(8, DataManager.instance.current_MoneyCurita);
		Assert.Equal(PlayerState.Curita, p.State);
		Assert.True(RaceManager.Instance.StartRace);
		FramesUntil(() => p.State == PlayerState.Dead);
		Assert.True(Game.Shown("RaceUI/DeadScreen"));
		Game.Run("click DeadScreen/Restart");
		Game.Run("frames 2");
		Assert.Equal(PlayerState.Stop, PlayerManager.Instance.State);
		Assert.Equal(4, DataManager.instance.current_MoneyCurita);
	}

	/// <summary>
	/// If no choice is made within 200 frames, the offer closes, the player dies and the 4 coins
	/// are kept.
	/// </summary>
	[Fact]
	public void AnUnansweredCuritaOfferKills()
	{
		PlayerManager p = ToRace();
		FramesUntil(() => UIManager.Instance.Selected_Curita);
		Game.Run("frames 200");
		Assert.Equal(PlayerState.Dead, p.State);
		Assert.False(Game.Shown("RaceUI/Curita"));
		Assert.Equal(4, DataManager.instance.money);
	}

	[Fact]
	public void ProtectiveStatesSurviveAnObstacleAndNormalSmashesIt()
	{
		// Each state starts a fresh race. The chained assignment sets both PowerOff and
		// TimeToPowerOff to 30 so the state lasts past the obstacle.
		foreach (PlayerState state in new[] { PlayerState.Casco, PlayerState.Defensa, PlayerState.TobilleraRodillera, PlayerState.Curita, PlayerState.Normal })
		{
			PlayerManager p = ToRace();
			FramesUntil(() => DataManager.instance.money == 4);
			DataManager.instance.money = 0;
			p.State = state;
			p.PowerOff = p.TimeToPowerOff = 30;
			float score = DataManager.instance.current_score;
			FramesUntil(() => RaceManager.Instance.Dificulty > 7);
			Assert.NotEqual(PlayerState.Dead, p.State);
			Assert.False(UIManager.Instance.Selected_Curita);
			// Normal smashes the obstacle for at least 10 points. Every state except Curita must
			// also have set a lane move.
			if (state == PlayerState.Normal) Assert.True(DataManager.instance.current_score >= score + 10);
			else if (state != PlayerState.Curita) Assert.NotEqual(0, p.toTranslate);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void RaceItemsFireByKeyAndClickAndTheirPowerExpires()
	{
		PlayerManager p = ToRace(d =>
		{
			d.race_slots_status[1] = true;
			// Race slot 0 and inventory_id[12] hold the same id, as do race slot 1 and index 13.
			// Slot 1 is unlocked through race_slots_status[1].
			d.race_id[0] = 11; d.inventory_id[12] = 11;
			d.race_id[1] = 7; d.inventory_id[13] = 7;
		});
		Game.Run("frames 2");
		Game.Run("press Alpha1");
		Assert.Equal(PlayerState.X2, p.State);
		Assert.Equal(-1, DataManager.instance.race_id[0]);
		Game.Run("frames 2");
		Assert.True(Game.Shown("RaceUI/Crono Background"));
		FramesUntil(() => DataManager.instance.money > 0);
		// Under X2, the first pickup adds 2 money, not 1.
		Assert.Equal(2, DataManager.instance.money);
		Game.Run("press LeftArrow");
		FramesUntil(() => p.State == PlayerState.Running);
		Assert.False(Game.Shown("RaceUI/Crono Background"));
		Game.Run("click Item Container 1/Item 7(Clone)");
		Assert.Equal(PlayerState.Paracaidas, p.State);
		Assert.True(AnimationManager.Instance.Paracaidas.activeSelf);
		// A press ends Paracaidas, hides its model and consumes inventory_id[13].
		Game.Run("press A");
		Game.Run("frames 2");
		Assert.Equal(PlayerState.Running, p.State);
		Assert.False(AnimationManager.Instance.Paracaidas.activeSelf);
		Assert.Equal(-1, DataManager.instance.inventory_id[13]);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Purchased upgrades 0 and 3 and material 1 show on the cart, and the item with id 2 in the
	/// race row shows as a helmet on the character.
	/// </summary>
	[Fact]
	public void TheCartWearsItsUpgradesAndTheCharacterItsClothes()
	{
		ToRace(d =>
		{
			d.upgrade_status[0] = 2; d.upgrade_status[3] = 2;
			d.current_Upgrade_material = 1;
			d.character_configuration.gpr_skin_element = "Female_12";
			d.race_id[0] = 2; d.inventory_id[12] = 2;
		}, false);
		Assert.True(Game.Shown("Upgrades/Aleron"));
		Assert.False(Game.Shown("Upgrades/Asiento"));
		Assert.Equal("Upgrade Material 1", GameObject.Find("Gomas/Goma 0").GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.True(Game.Shown("Grp_Skin/Female_12"));
		Assert.True(Game.Shown("Character/Casco"));
	}

	[Fact]
	public void BlocksAreBuiltAheadAndDestroyedBehindAndTheSpecialLevelComes()
	{
		ToRace();
		// Set_Sate_Manager is called with 4 and 60 before 450 frames run. By then the initial
		// block is gone and only one to three world blocks exist.
		PlayerManager.Instance.Set_Sate_Manager(4, 60);
		Game.Run("frames 450");
		Assert.False(Game.Shown("Initial Block"));
		Assert.InRange(Host.SceneObjects.Count(g => g.GetComponent<WorldBlock>()), 1, 3);
		Assert.True(RaceManager.Instance.WorldSpeed > 0.06f);
		GameObject tilted = BlockAt(0, -89);
		Game.Run("frames 120");
		// The tilted block is expected to settle at a y of 180 (to one decimal place), with 180
		// minus its x angle between 92 and 110.
		Assert.Equal(180, tilted.transform.eulerAngles.y, 1);
		float angle = 180 - tilted.transform.eulerAngles.x;
		Assert.InRange(angle, 92, 110);
		var before = Host.SceneObjects.Where(g => g.GetComponent<WorldBlock>()).ToList();
		tilted.GetComponentInChildren<Costructor>().Invoke("CreateBlock", 0);
		Game.Run("frames 1");
		GameObject built = Host.SceneObjects.Single(g => g.GetComponent<WorldBlock>() && !before.Contains(g));
		// A block built by CreateBlock sits 21.5–23.5 degrees below that angle.
		Assert.InRange(built.transform.eulerAngles.x, angle - 23.5f, angle - 21.5f);
		FramesUntil(() => DataManager.instance.Quality == 4, 300);
		// Once Quality reaches 4, raising Dificulty to 130 brings in the special level, and
		// Dificulty is then expected to be between 60 and 62.
		RaceManager.Instance.Dificulty = 130;
		FramesUntil(() => Game.Shown("Special Level(Clone)"));
		Assert.InRange(RaceManager.Instance.Dificulty, 60, 62);
	}

	[Fact]
	public void TunnelsRampsCarsTrailerAndPowersAct()
	{
		PlayerManager p = ToRace();
		// Each BlockAt below puts a different block under the player: a tunnel, a ramp that lifts
		// the player, a moving car, and coins for the trailer to collect.
		BlockAt(3, -19);
		Game.Run("frames 2");
		Assert.True(RaceManager.Instance.Tunel);

		p.Set_Sate_Manager(6, 10);
		BlockAt(6, -9.3f);
		Game.Run("frames 5");
		Assert.True(p.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(101f, AnimationManager.Instance.animator.GetFloat("IdleIndex"));

		GameObject car = BlockAt(4, -25).transform.FindChild("Car").gameObject;
		float before = car.transform.localRotation.eulerAngles.x;
		Game.Run("frames 10");
		Assert.NotEqual(before, car.transform.localRotation.eulerAngles.x);

		p.Set_Sate_Manager(10, 10);
		Assert.True(p.TrailerTrigger.activeSelf);
		int money = DataManager.instance.money;
		BlockAt(2, -3.5f);
		Game.Run("frames 10");
		Assert.True(DataManager.instance.money > money);

		// Setting PowerOff to 0 ends the power. The trailer trigger hides, and a Bonus no longer
		// yields the Trailer state.
		p.PowerOff = 0;
		Game.Run("frames 2");
		Assert.False(p.TrailerTrigger.activeSelf);
		BlockAt(1, -19.8f).transform.FindChild("Bonus").gameObject.SetActive(true);
		Game.Run("frames 2");
		Assert.NotEqual(PlayerState.Trailer, p.State);
	}

	[Fact]
	public void EscapePausesAndTheScreensButtonsResumeSaveAndRestart()
	{
		PlayerManager p = ToRace();
		Game.Run("press Escape");
		// Pausing sets timeScale to 0, and Dificulty stays the same over 30 frames.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Shown("RaceUI/PauseScreen"));
		float speed = RaceManager.Instance.Dificulty;
		Game.Run("frames 30");
		Assert.Equal(speed, RaceManager.Instance.Dificulty);
		Game.Run("click PauseScreen/Continuar");
		Assert.Equal(1, Time.timeScale);
		Game.Run("click TutoScreen/Pause");
		Assert.Equal(0, Time.timeScale);
		Game.Run("click TutoScreen/Pause");
		Game.Run("click RaceUI/Pause");
		Game.Run("click PauseScreen/Save");
		DataManager.instance.money = 99;
		// Load restores the money saved one click earlier, and score_list holds a single entry.
		Game.Run("click PauseScreen/Load");
		Assert.Equal(0, DataManager.instance.money);
		Assert.Single(DataManager.instance.score_list);
		Game.Run("click PauseScreen/Restart");
		Game.Run("frames 2");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(PlayerState.Stop, PlayerManager.Instance.State);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MenuCharacterAnimatesSpinsAndTurnsByDragAndTouch()
	{
		Game.Start();
		Animator menuCart = GameObject.Find("Menu Cart").GetComponent<Animator>();
		Game.Run("click Main Menu/Customize Button");
		Transform ninos = GameObject.Find("Customization/Ninos").transform;
		Game.Run("click Customization/Canvas/Spin LEFT");
		Game.Run("frames 2");
		Game.Run("click Customization/Canvas/Spin LEFT");
		// Two Spin LEFT clicks give a y of 30. Dragging to Spin RIGHT leaves 20, and a 10-pixel
		// touch move leaves 15.
		Assert.Equal(30, ninos.rotation.eulerAngles.y, 2);
		Game.Run("drag Customization/Canvas/Rotate Area to Customization/Canvas/Spin RIGHT");
		Assert.Equal(20, ninos.rotation.eulerAngles.y, 2);
		Game.Run("touch 0 0 Began");
		Game.Run("touch 10 0 Moved");
		Assert.Equal(15, ninos.rotation.eulerAngles.y, 2);
		Game.Run("frames 70");
		Assert.True(menuCart.GetBool("Empujando") || menuCart.GetBool("Montando"));
	}
}

/*
 * Plays the game end to end through player commands, one test per job, and checks the status line
 * returned by Do, the console text gathered in Printed, the game state and PlayerPrefs. Each test
 * gets a fresh session from the GameTest constructor. State that must last across a relaunch is
 * checked by calling Application.Quit and Launch again without clearing PlayerPrefs. FailLevel1
 * and WinLevel1 put the game on a result screen before that screen's buttons are tried.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the player's commands.
public class JobTests : GameTest
{
	[Theory]
	[InlineData(eEXTERNAL_Build_Type.Premium, "0.9")]
	[InlineData(eEXTERNAL_Build_Type.FreeWithAlphonso, "2.9")]
	public void Launch_opens_the_menu_after_the_loading_screen(eEXTERNAL_Build_Type build, string loading)
	{
		// Premium loads for 0.9 s plus 0.2 s, 1.1 s in all, and FreeWithAlphonso for 2.9 s plus
		// 0.2 s, 3.1 s in all; these are the same waits the Launch helper uses.
		Player.Launch(build);
		Assert.Equal("loading", Do("wait " + loading));
		string menu = Do("wait 0.2");
		Assert.StartsWith("MENU | GUIMENU_android", menu);
		Assert.EndsWith("music bgmMenu playing", menu);
		Assert.Contains("request Hide_Banner_Ads", Printed);
		Assert.Contains("request Show_Banner_Top_Ads", Printed);
		// Only the FreeWithAlphonso build asks to sign in.
		Assert.Equal(build == eEXTERNAL_Build_Type.FreeWithAlphonso, Printed.Contains("request SignIn"));
	}

	[Fact]
	public void Blades_that_stick_win_the_level_and_send_the_score()
	{
		Launch();
		Assert.StartsWith("GAME | GUIGAME_android", Do("click btnPlay"));
		// Each tap followed by a one-second wait lands one blade. The third blade makes the win,
		// and the score sent is the level number, 1.
		Assert.Contains("blades 1", Do("tap", "wait 1"));
		Assert.Contains("sound sfxSpark", Printed);
		string win = Do("tap", "wait 1", "tap", "wait 1");
		Assert.StartsWith("WIN | GUIWIN_android", win);
		Assert.Contains("blades 3", win);
		Assert.Contains("sound sfxGreen", Printed);
		Assert.Contains("request Send_Score 1", Printed);
	}

	[Fact]
	public void A_blade_that_strikes_a_blade_on_the_disc_fails_the_level()
	{
		Assert.StartsWith("FAIL | GUIFAIL_android", FailLevel1());
		Assert.Contains("sound sfxRed", Printed);
	}

	[Fact]
	public void Spokes_land_while_paused_and_then_play_starts()
	{
		PlayLevel(2);
		Assert.Equal(GameState.PAUSED, State);
		Assert.Null(GameObject.Find("Sword"));
		// Level 2 starts paused with no sword while its two spokes land. By 0.5 s both are in and
		// play begins.
		Assert.Contains("blades 2", Do("wait 0.5"));
		Assert.Equal(GameState.GAME, State);
		Assert.NotNull(GameObject.Find("Sword"));
	}

	[Fact]
	public void The_countdown_fails_the_level_at_zero()
	{
		PlayLevel(5);
		// Traced on the clock, the level is still GAME at 0.5 + 14.3 = 14.8 s and is FAIL with the
		// timer at 0 by 15.1 s.
		Assert.Matches(@"^GAME .*\| timer 144\d \|", Do("wait 0.5"));
		Assert.StartsWith("GAME", Do("wait 14.3"));
		string fail = Do("wait 0.3");
		Assert.StartsWith("FAIL", fail);
		Assert.Contains("| timer 0 |", fail);
	}

	[Fact]
	public void The_win_screen_shares_the_best_level_and_goes_to_the_next()
	{
		WinLevel1();
		Assert.Contains("request Show_FullScreen_Ads 3", Printed);
		Assert.Contains("request RateApplication", Printed);
		Do("click btnShare", "click btnRating", "click btnLeader");
		Assert.Contains("request ShareScore 1", Printed);
		Assert.Contains("request DirectRateApplication", Printed);
		Assert.Contains("request Show_Score", Printed);
		// Winning level 1 raises the best level to 2, and Play on the win screen starts that
		// level.
		Assert.Contains("guiLevel=2", Do("click btnPlay"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighLevel"));
	}

	[Theory]
	[InlineData("click btnReplay")]
	[InlineData("key R")]
	public void The_fail_screen_replays_the_level(string command)
	{
		FailLevel1();
		Assert.Contains("request Show_FullScreen_Ads 3", Printed);
		string replay = Do(command);
		Assert.StartsWith("GAME | GUIGAME_android", replay);
		Assert.Contains("guiLevel=1", replay);
		// The replay starts the level with an empty disc, shown by blades 0.
		Assert.Contains("blades 0", replay);
	}

	[Theory]
	[InlineData("a2", "2")]
	[InlineData("9 9", "3")]
	public void The_menu_chooser_plays_the_level_typed_or_else_the_best(string typed, string level)
	{
		PlayerPrefs.SetInt("HighLevel", 3);
		Launch();
		Do("click btnChLevel");
		// With the best level at 3, typing a2 gives level 2, while typing 9 9 falls back to the
		// best level, 3.
		Assert.Contains("txtLevel=" + level, Do("type " + typed));
		Assert.Contains("guiLevel=" + level, Do("click btnChPlay"));
	}

	[Fact]
	public void The_fail_screen_chooser_plays_the_level_typed()
	{
		PlayerPrefs.SetInt("HighLevel", 3);
		FailLevel1();
		Do("click btnChLevel", "type 3");
		Assert.Contains("guiLevel=3", Do("click btnChPlay"));
	}

	[Fact]
	public void The_no_ads_purchase_is_answered_unpaid_and_a_paid_one_is_remembered()
	{
		WinLevel1();
		// Clicking No Ads only sends the request, so the button stays. It goes once InAppPurchase
		// reports the payment with true, and the flag survives the relaunch because PlayerPrefs
		// are not cleared in between.
		Assert.Contains("btnNoAds", Do("click btnNoAds"));
		Assert.Contains("request InAppNonConsumable 1", Printed);
		var screen = (GameWinGUIItemsManager)UnityEngine.Object.FindObjectOfType(typeof(GameWinGUIItemsManager));
		screen.InAppPurchase(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", "true");
		Assert.DoesNotContain("btnNoAds", Player.Status());
		Application.Quit();
		Launch();
		Assert.Equal(1, GameManager.Instance.isNoAds);
	}

	[Fact]
	public void Sound_off_is_remembered_across_launches_and_silences_the_effects()
	{
		Launch();
		Assert.EndsWith("music bgmMenu silent", Do("click btnSFX"));
		Application.Quit();
		Launch();
		Assert.Matches(@"\[btnPlay btnNoSFX .* silent$", Player.Status());
		Do("click btnPlay", "tap", "wait 0.5");
		Assert.DoesNotContain("sound ", Printed);
	}

	[Fact]
	public void Settings_toggle_sound_and_microphone_and_go_back_to_the_screen_that_opened_them()
	{
		FailLevel1(eEXTERNAL_Build_Type.FreeWithAlphonso);
		Assert.Contains("[SoundOn OptOutOn PrivacyPolicy btnHome btnBack]", Do("click btnSettings"));
		// Clicking OptOutOn swaps it for OptOutOff and turns the microphone on.
		Assert.Contains("[SoundOn OptOutOff", Do("click OptOutOn"));
		Assert.True(ExternalInterfaceHandler.Instance.IsMicOn);
		Assert.EndsWith("silent", Do("click SoundOn"));
		Assert.EndsWith("playing", Do("click SoundOff"));
		Do("click PrivacyPolicy");
		Assert.Contains("OpenURL https://", Printed);
		// Back returns to the fail screen that opened settings, not to the menu.
		Assert.StartsWith("FAIL | GUIFAIL_android", Do("click btnBack"));
	}

	[Fact]
	public void Home_and_back_lead_to_the_menu_and_back_on_the_menu_quits()
	{
		FailLevel1(eEXTERNAL_Build_Type.FreeWithAlphonso);
		Assert.StartsWith("MENU", Do("key Escape"));
		Do("click btnPlay");
		Assert.StartsWith("MENU", Do("click btnHome"));
		Assert.Contains("request Show_FullScreen_Ads 2", Printed);
		Do("click btnPlay");
		Assert.StartsWith("MENU", Do("key Escape"));
		Assert.StartsWith("WIN", Do("click btnPlay", "tap", "wait 1", "tap", "wait 1", "tap", "wait 1"));
		Assert.StartsWith("MENU", Do("key Escape"));
		Assert.StartsWith("SETTINGS", Do("click btnSettings"));
		Assert.StartsWith("MENU", Do("key Escape"));
		bool quit = false;
		Action onQuit = () => quit = true;
		// Application.quitting is static, so the handler is removed again at once to keep it from
		// outliving this test.
		Application.quitting += onQuit;
		Do("key Escape");
		Application.quitting -= onQuit;
		Assert.True(quit);
		Assert.Contains("request ApplicationQuit", Printed);
	}

	[Fact]
	public void A_level_is_read_from_its_row_and_scaled_in_a_comma_locale_too()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so the expected values show that the level row is
		// read the same under that locale. The culture is put back before the asserts run.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		PlayLevel(10);
		CultureInfo.CurrentCulture = culture;
		levelParam level = LevelManager.Instance.parameters;
		Assert.Equal(4, level.a);
		Assert.Equal(6, level.b);
		Assert.Equal(20f, level.TimeToFinish, 3);
		Assert.Equal(108f, level.Rotation.leftAt, 3);
		Assert.Equal(252f, level.Rotation.riteAt, 3);
		Assert.Equal(90f, level.Rotation.speed, 3);
		Assert.Equal(30f, level.Dartspeed, 3);
	}

	[Fact]
	public void The_globe_spins_in_place_or_orbits_its_target()
	{
		PlayLevel(1);
		Transform globe = GameObject.Find("GLOBE").transform;
		float before = globe.rotation.eulerAngles.z;
		Do("wait 1");
		// At level 1 the globe turns 20 degrees about z in one second. Then, with its spin
		// stopped, an orbit at 90 per second starting from (0, 0, 1) is expected to reach x = 1
		// after a second.
		Assert.Equal(20f, globe.rotation.eulerAngles.z - before, 1);
		globe.GetComponent<RotaRevolution>().RotationSpeed = 0;
		globe.GetComponent<RotaRevolution>().setOrbitSpeed(90);
		globe.position = new Vector3(0, 0, 1);
		Do("wait 1");
		Assert.Equal(1f, globe.position.x, 2);
	}
}

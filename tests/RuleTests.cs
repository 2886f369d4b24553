/*
 * Checks the disc's motion modes, level numbering and spark placement. After PlayLevel reaches a
 * given level, the tests read transforms, renderers and GameManager speeds frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The disc modes, the level wrap and the rules that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void A_pendulum_disc_turns_back_at_riteAt_and_at_leftAt()
	{
		PlayLevel(3);
		var angles = new List<float>();
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			angles.Add(Disc.transform.rotation.eulerAngles.y);
		}
		// The largest of the 300 frame angles marks the turn near 270, riteAt. The smallest angle
		// after it marks the turn near 90, leftAt.
		int turn = angles.IndexOf(angles.Max());
		Assert.InRange(angles[turn], 270f, 272f);
		Assert.InRange(angles.Skip(turn).Min(), 88f, 90f);
	}

	[Fact]
	public void A_fast_slow_disc_is_slow_between_slowAt_and_fastAt()
	{
		PlayLevel(4);
		Do("wait 0.5");
		for (int i = 0; i < 250; i++)
		{
			Engine.Frame();
			float angle = Disc.transform.rotation.eulerAngles.y;
			// On every frame, an angle from 90 to 270 inclusive must give speed 30, and any other
			// angle must give 120.
			Assert.Equal(angle >= 90 && angle <= 270 ? 30f : 120f, GameManager.Instance.getRingSpeed());
		}
	}

	[Fact]
	public void Taps_flip_the_direction_or_the_speed_which_starts_at_the_level_own()
	{
		PlayLevel(6);
		Do("wait 0.5");
		Assert.Equal(72f, GameManager.Instance.getRingSpeed(), 3);
		Do("tap");
		// At level 6 a tap only flips the sign, from 72 to -72.
		Assert.Equal(-72f, GameManager.Instance.getRingSpeed(), 3);
		GameManager.Instance.gotoLevel(7);
		Engine.Frame();
		Assert.Equal(60f, GameManager.Instance.getRingSpeed(), 3);
		Do("tap");
		// At level 7 a tap moves the speed from 60 to 120, and a later tap half a second on moves
		// it to 36.
		Assert.Equal(120f, GameManager.Instance.getRingSpeed(), 3);
		Do("wait 0.5", "tap");
		Assert.Equal(36f, GameManager.Instance.getRingSpeed(), 3);
	}

	[Fact]
	public void A_flickering_disc_hides_its_blades_and_shows_them_again_on_a_fail()
	{
		PlayLevel(8);
		Do("wait 0.5");
		Renderer[] blades = GameObject.Find("Dummy").GetComponentsInChildren<MeshRenderer>();
		Assert.Equal(3, blades.Length);
		Assert.False(Disc.renderer.enabled);
		// At 0.5 s the disc and all three blades under Dummy are hidden. The disc shows again by
		// 1.5 s, and a FAIL shows all of them.
		Assert.All(blades, blade => Assert.False(blade.enabled));
		Do("wait 1");
		Assert.True(Disc.renderer.enabled);
		Do("wait 0.5");
		EventManager.Instance.setGameState(GameState.FAIL);
		Do("wait 1");
		Assert.True(Disc.renderer.enabled);
		Assert.All(blades, blade => Assert.True(blade.enabled));
	}

	[Fact]
	public void A_mirror_level_fires_two_blades_a_tap()
	{
		PlayLevel(9);
		Assert.Contains("blades 2", Do("tap", "wait 0.3"));
	}

	[Fact]
	public void Winning_level_1000_goes_to_level_1_and_keeps_1000_as_the_best()
	{
		PlayerPrefs.SetInt("HighLevel", 1000);
		PlayLevel(1000);
		// Winning level 1000 wraps to level 1, while the stored best stays at 1000.
		GameManager.Instance.initiateLevelup(true);
		Assert.Equal(1, LevelManager.Instance.getLevel());
		Assert.Equal(1000, PlayerPrefs.GetInt("HighLevel"));
	}

	[Fact]
	public void An_earlier_level_chosen_after_the_last_row_reads_its_own_row()
	{
		PlayLevel(12);
		GameManager.Instance.gotoLevel(2);
		// After level 12, going back to level 2 reads row 2 again, whose a is 2.
		Assert.Equal(2, LevelManager.Instance.parameters.a);
	}

	[Fact]
	public void The_17th_landing_still_places_a_spark()
	{
		PlayLevel(1);
		for (int i = 1; i <= 17; i++)
			SwordManager.Instance.placeSpark(new Vector3(i, 0, 0));
		// After 17 placements, the object named Spark 0 sits at x = 17, the last position given.
		Assert.Equal(17f, GameObject.Find("Spark 0").transform.position.x, 3);
	}
}

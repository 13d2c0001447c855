/*
 * Drives the game through Example.Start and Example.Run and checks substrings of the state line,
 * so the assertions depend on State's field order and number format. Play reaches a level by
 * touching Button4 on the intro, then giving N and 40 steps per level, more than the 32 steps the
 * camera needs to scroll. Frame calls Engine.Step directly with a chosen number of fixed steps,
 * even none, to check keys at other frame rates. Everything is static, so each test starts a fresh
 * play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the game as the example does: its scenes, its input lines, its state line.
public class GameTests {
	/// <summary>
	/// Fourteen steps are 0.28 s, past the quarter-second wait between floor changes, so a press on
	/// the following line is not refused.
	/// </summary>
	const string Down = "touch Platform DownArrow 14", Up = "touch Platform UpArrow 14";

	static string Run(params string[] lines) {
		string state = null;
		foreach (var line in lines) state = Example.Run(line);
		return state;
	}

	// A frame at a frame rate other than the fixed one: a key pressed in it, that many fixed steps, the player on the platform.
	static void Frame(KeyCode key, int fixedSteps) =>
		Engine.Step(new[] { key }, new KeyCode[0], new[] { (Example.Find("Player"), Example.Find("Platform")) }, fixedSteps);

	// From the intro into "All Levels", then N up to the level, its camera scroll done.
	static string Play(int level = 1) {
		Example.Start();
		// Two steps touching Button4 leave the intro; the extra step wakes the new scene's
		// scripts.
		var state = Run("touch Button4 2", "1");
		for (int i = 1; i < level; i++) state = Run("N", "40");
		return state;
	}

	[Fact]
	public void IntroCyclesColoursAndButton4StartsLevel1() {
		Example.Start();
		Assert.Contains("colour gray", Run("Return 2"));
		// Four presses in all bring the colour back to yellow; each line's key is pressed only on
		// its first step.
		Assert.Contains("colour yellow", Run("Return", "Return", "Return", "1"));
		// Return stays pressed through both fixed steps of this frame, yet the colour moves only
		// one place, from yellow to gray.
		Frame(KeyCode.Return, 2);
		Assert.Contains("colour gray", Run("1"));
		Assert.StartsWith("Intro Scene; level 1; floor 1; x -600 y 450", Run("touch Platform DownArrow", Up, "N 40"));
		Assert.StartsWith("All Levels; level 1;", Run("touch Button4 2"));
	}

	[Fact]
	public void WalkingIsHeldWithinTheLevelAndStopsWhileDying() {
		Play();
		Assert.Contains("x -595 y 450", Run("RightArrow 5"));
		// Thirty steps left from -595 would reach -625, but x stops at -614; from there, 1300
		// steps right stop at 624.
		Assert.Contains("x -614 y 450", Run("LeftArrow 30"));
		Assert.Contains("x 624 y 450", Run("RightArrow 1300"));
		Assert.Contains("x 524 y 404; colour red dying", Run("touch Fire", "RightArrow 5"));
	}

	[Fact]
	public void PlatformsChangeFloorsOneAtATimeAfterAQuarterSecond() {
		Play();
		Assert.Contains("floor 2; x -600 y 283.86", Run("touch Platform DownArrow 2"));
		// A press this soon after the last change is refused; one more step, as the next assertion
		// adds, lets it through.
		Assert.Contains("floor 2;", Run("11", "touch Platform DownArrow 2"));
		Assert.Contains("floor 3; x -600 y 123.96", Run("1", Down));
		Assert.Contains("floor 4; x -600 y -33.04", Run(Down, Down, "DownArrow 14"));
		Assert.Contains("floor 3; x -600 y 123.96", Run(Up, "1"));
		// A frame with no fixed step still acts on the press, so the floor key is read in Update.
		Frame(KeyCode.UpArrow, 0);
		Assert.Contains("floor 2; x -600 y 283.86", Run("touch Platform"));
	}

	[Fact]
	public void WaterForbidsOneWayAndNoSecondIsTakenWhileOneIsHeld() {
		Play();
		// While the player holds water up, the WaterDown touch takes nothing (all six copies stay)
		// and Down is refused.
		Assert.Contains("floor 1; x -600 y 450; colour green; water up", Run("touch WaterUp", "touch WaterDown", Down));
		Assert.Equal(6, Engine.Live.Count(o => o.name == "WaterDown"));
		// The fire spends the water, WaterDown is then taken, and of the next two presses only
		// Down is accepted.
		Assert.Contains("floor 2; x -600 y 283.86; colour green; water down", Run("touch Fire", "touch WaterDown", Down, Up));
	}

	[Fact]
	public void FourGreenButtonsFinishTheLevel() {
		Play();
		Run(Down, "touch WaterBoth", "touch Fire", "touch WaterUp");
		Run("touch Button1", "touch Button2", "touch Button3", "touch Button4");
		Assert.Equal(Color.green, Example.Find("Button3").GetComponent<Renderer>().material.color);
		// Level 2 starts at 450 + 1242 = 1692, and the camera at 368.8 + 1242 = 1610.8.
		Assert.Contains("level 2; floor 1; x -600 y 1692; colour yellow; water none; fires 0; bombs 0; camera 1610.8",
			Run("1", "40"));
		Assert.Contains("green []", Run("1"));
	}

	[Fact]
	public void WaterPutsOutFiresAndAFireWithoutWaterKills() {
		Play(2);
		Assert.Contains("colour green; water both", Run("touch WaterBoth", "1"));
		Assert.Contains("colour yellow; water none; fires 1", Run("touch Fire", "1"));
		Assert.Contains("x -700 y 1646; colour red dying", Run("touch Fire"));
		// -0.7071 is sin(-45°), the z that Euler(0, 0, -90) gives.
		Assert.Equal(-0.7071f, Example.Find("Player").transform.rotation.z, 3);
		Assert.Contains("dying", Run("49"));
		Assert.Contains("level 2; floor 1; x -600 y 1692; colour yellow; water none; fires 0", Run("1", "1"));
	}

	[Fact]
	public void PuttingOutTheLevelsCountOfFiresBringsFireEnemies() {
		Play(3);
		// On level 3 the first fire put out brings no enemies and the second brings four, as many
		// as the spawns Build gives level 3.
		Assert.EndsWith("enemies 0", Run("touch WaterBoth", "touch Fire", "1"));
		Assert.EndsWith("enemies 4", Run("touch WaterBoth", "touch Fire", "1"));
		Run("10");
		Assert.True(Example.Find("FireEnemy").transform.position.x > -400f);
		Assert.Contains("green [Button2]", Run("touch FireEnemy Button2"));
		Assert.EndsWith("enemies 3", Run("touch FireEnemy Wall"));
	}

	[Fact]
	public void GreenLaserBreaksTheRedOne() {
		Play(6);
		var state = Run("touch greenLazerLeft");
		Assert.Contains("lasers []", state);
		Assert.Contains("L6text: Good job! Touching green lasers breaks the red ones!", state);
	}

	[Fact]
	public void RedLasersKillEvenWithWaterAndBreakOnlyByTheirGreenLaser() {
		Play(8);
		Assert.Contains("lasers [RedL8-0 RedL8-1 RedL8-2]", Run("touch greenLazerMiddle"));
		Assert.Contains("lasers [RedL8-0 RedL8-1]", Run("touch greenLazerRight"));
		Assert.Contains("colour red dying; water both", Run("touch WaterBoth", "touch RedL8-0"));
	}

	[Fact]
	public void BombsRunOutAndExplodeThenTheLevelRestarts() {
		Play(9);
		// Five floor changes use all five bombs; y 10386 is level 9's start, and 10219.86 is one
		// floor down.
		Assert.Contains("floor 2; x -600 y 10219.86; colour yellow; water none; fires 0; bombs 0", Run(Down, Down, Down, Up, Up));
		Assert.Contains("floor 1; x -600 y 10386; colour yellow; water none; fires 0; bombs -1", Run("touch Platform UpArrow 2"));
		Assert.NotNull(Example.Find("Explosion1"));
		// The explosions follow each other five steps apart, and then the level restarts with five
		// bombs.
		Run("5");
		Assert.Null(Example.Find("Explosion1"));
		Assert.NotNull(Example.Find("Explosion2"));
		Run("15");
		Assert.NotNull(Example.Find("Explosion5"));
		Assert.Contains("level 9; floor 1; x -600 y 10386; colour yellow; water none; fires 0; bombs 5", Run("5", "1"));
	}

	[Fact]
	public void RRestartsTheLevel() {
		Play(9);
		Assert.Contains("floor 2; x -600 y 10219.86; colour yellow; water none; fires 1; bombs 4",
			Run("touch WaterBoth", "touch Fire", "touch Platform DownArrow 2"));
		Assert.Contains("level 9; floor 1; x -600 y 10386; colour yellow; water none; fires 0; bombs 5", Run("R 2", "1"));
		Run("touch WaterBoth", "touch Fire");
		Frame(KeyCode.R, 0);
		Assert.Contains("level 9; floor 1; x -600 y 10386; colour yellow; water none; fires 0; bombs 5", Run("1", "1"));
	}

	[Fact]
	public void HudShowsLevelMovesAndFromLevel9TheBombs() {
		Play();
		Assert.Contains("hud [Level: 1 | You CAN Move Up (green) | You CAN Move Down (green)]", Run("1"));
		Assert.Contains("hud [Level: 1 | You CAN Move Up (green) | You Can NOT Move Down (red)]", Run("touch WaterUp", "1"));
		Assert.Contains("hud [Level: 1 | You Can NOT Move Up (red) | You CAN Move Down (green)]",
			Run("touch Fire", "touch WaterDown", "1"));
		Assert.Contains("hud [Level: 8 | You CAN", Play(8));
		Assert.Contains("hud [Level: 9 | bombs 5 at x 300 |", Run("N", "40"));
		Assert.Contains("hud [Level: 11 | bombs 11 at x 282 |", Run("N", "40", "N", "40"));
		Assert.Contains("bombs 10 at x 282", Run(Down));
		Assert.Contains("bombs 9 at x 300", Run(Down));
	}

	[Fact]
	public void TutorialTextsFollowTheirLevels() {
		Play();
		Assert.Contains("texts [L1text: Use the up or down arrow keys on green platforms to switch floors]", Run("touch Button1", "1"));
		Play(2);
		Assert.Contains("texts [L2text: When your player is green he has water. Run into a fire to put it out!]",
			Run("touch WaterBoth", "1"));
		Play(4);
		Assert.Contains("texts [L4TopText: As indicated above, you can now only move down on platforms.]",
			Run("touch WaterDown", "1"));
		Assert.Contains("texts []", Run("touch Fire"));
	}

	[Fact]
	public void FinishingLevel13WinsAndReturnGoesBackToTheIntro() {
		Play(13);
		// Finishing level 13 loads the Win Scene, and the level shown is back to 1.
		Assert.StartsWith("Win Scene; level 1;", Run("N 2"));
		var state = Run("N 40");
		Assert.StartsWith("Win Scene; level 1;", state);
		Assert.Contains("camera 368.8;", state);
		// Return is read in Update too; the intro is loaded at the end of that frame.
		Frame(KeyCode.Return, 0);
		Assert.StartsWith("Intro Scene; level 1;", Run("1"));
	}

	[Fact]
	public void OneGlobalControlKeepsLevelAndColourAcrossLoads() {
		Example.Start();
		Assert.Contains("level 2; floor 1; x -600 y 1692; colour gray",
			Run("Return", "touch Button4 2", "1", "N", "40", "R 2", "1"));
		// Each load builds another camera with a GlobalControl, yet only one stays live.
		Assert.Single(Engine.Live, o => o.GetComponent<GlobalControl>() != null);
	}
}

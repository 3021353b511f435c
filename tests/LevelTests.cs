/*
 * Runs the level the way the console does: each test builds the scene through Program.Register and
 * Engine.Load, types command lines into Program.Command, then reads objects, components, captured
 * console text and the PlayerPrefs.txt file. The engine's objects, timers, clock and input are
 * static, so each test loads a fresh scene first; that kills the previous objects and clears
 * pending timers and destroys, but leaves Time.time and Time.timeScale as they were. Start sends
 * the objective's BtnOk and destroys the dangers a test does not name, so only the behaviour under
 * test can hurt the player or end the level. Tests that read saved progress delete PlayerPrefs.txt
 * first, since the file outlives each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in holds one scene for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the level through the start's scene list and types the start's commands, as a player would.
public class LevelTests
{
	/// <summary>
	/// gunner is left out, so after Start one Enemy-tagged object remains;
	/// WinningShowsSuccessAndSavesProgress destroys it to clear the last one.
	/// </summary>
	static readonly string[] killers = { "lion", "soldier", "runaway", "tiger", "heli", "heli1", "hostage" };

	static void Load(int level = 3)
	{
		// Engine.scenes is static and builds nothing until Register sets it, so it is set again
		// before every load.
		Program.Register();
		Engine.Load(level);
	}

	// Starts the level with only the named ones of the enemies, helicopters and hostage that end it left.
	static void Start(params string[] keep)
	{
		Load();
		Play("send Canvas BtnOk");
		Play(killers.Except(keep).Select(k => "destroy " + k).ToArray());
	}

	static void Play(params string[] lines) => Array.ForEach(lines, Program.Command);

	/// <summary>
	/// Only standard output is captured; errors from the scripts go to standard error through
	/// Engine.Call.
	/// </summary>
	static string Output(params string[] lines)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Play(lines);
		Console.SetOut(console);
		return log.ToString();
	}

	/// <summary>
	/// Destroyed objects leave Engine.objects, so this gives null for them, and Get&lt;T&gt; on
	/// such a name throws NullReferenceException.
	/// </summary>
	static GameObject Get(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	static T Get<T>(string name) => Get(name).GetComponent<T>();

	static int Health => Get<PlayerHeathScript>("Player").health;

	static bool Failed => Get("dia_failed").activeSelf;

	[Fact]
	public void StartingHidesTheObjectiveAndStartsTheClock()
	{
		Load();
		Assert.True(Get("objective").activeSelf);
		Play("send Canvas BtnOk", "wait 1.5");
		Assert.DoesNotContain(new[] { "objective", "Stop", "ActionCamera" }, n => Get(n).activeSelf);
		Assert.All(new[] { "shootbutton", "zoombutton", "btn_pause", "timebar" }, n => Assert.True(Get(n).activeSelf));
		Assert.Equal("58", Get<Text>("timeText").text);
	}

	[Fact]
	public void ClockCountsDownAndFailsBelowZero()
	{
		Start();
		Play("wait 2.5");
		Assert.All(new[] { "timeText", "timeText2", "mainTimeText" }, n => Assert.Equal("57", Get<Text>(n).text));
		// 2.5 + 57 = 59.5 s of the 60 leaves the level running; the next second passes the limit.
		Play("wait 57");
		Assert.False(Failed);
		Play("wait 1");
		Assert.True(Failed);
	}

	[Fact]
	public void HitsLowerHealthOnceASecondAndFailBelowOne()
	{
		Start("heli");
		Play("wait 0.5");
		Assert.Equal(90, Health);
		Assert.Equal(90f, Get<Slider>("Slider").value);
		Get<PlayerHeathScript>("Player").PlayerHealth(50);
		Assert.Equal(90, Health);
		Play("wait 1.1");
		Assert.Equal(80, Health);
		Assert.False(Failed);
		// From 80, at the pace of 10 points a second seen above, eight more hits reach zero well
		// within 13 s.
		Play("wait 13");
		Assert.True(Failed);
	}

	[Fact]
	public void FailDialogStopsTheLevel()
	{
		Load();
		Play("send Canvas BtnOk");
		// Zoom and death1 are set first so that the fail dialog's resetting of them can be seen.
		Get<GunHanddle>("Player").Zoom(true);
		Get("death1").SetActive(true);
		Assert.Contains("interstitial", Output("send Canvas Dia_Failed"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Failed);
		Assert.False(Get<FPSInputController>("Player").enabled || Get<CharacterMotor>("Player").enabled);
		Assert.Equal(60f, Camera.main.fieldOfView);
		Assert.DoesNotContain(new[] { "Slider", "death1", "death2", "btn_pause" }, n => Get(n).activeSelf);
	}

	[Fact]
	public void DialogsRunOnceAndOnlyWhileStartedUnpausedAndNotOver()
	{
		Load();
		Assert.Equal("", Output("send Canvas Dia_Failed", "send Canvas Dia_Success"));
		Play("send Canvas BtnOk", "send Canvas Btn_Paused");
		Assert.Equal("", Output("send Canvas Dia_Failed", "send Canvas Dia_Success"));
		Play("send Canvas Btn_Resume");
		// Of two fail calls and a success call after resuming, only the first may end the level,
		// so one interstitial is printed and the success dialog stays hidden.
		Assert.Single(Regex.Matches(Output("send Canvas Dia_Failed", "send Canvas Dia_Failed", "send Canvas Dia_Success"), "interstitial"));
		Assert.False(Get("dia_success").activeSelf);
	}

	[Fact]
	public void WinningShowsSuccessAndSavesProgress()
	{
		File.Delete("PlayerPrefs.txt");
		Start();
		// Destroying gunner clears the last Enemy-tagged object; success is expected between 0.9
		// and 1.1 s later.
		Play("destroy gunner", "wait 0.9");
		Assert.False(Get("dia_success").activeSelf);
		Play("wait 0.2");
		Assert.True(Get("dia_success").activeSelf);
		// In both saving tests the unlocked count is the won level's number minus 2: level 3 gives
		// 1 here and level 8 gives 6 below.
		Assert.Equal(1, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(500, PlayerPrefs.GetInt("totalScore"));
		Assert.False(Get<FPSInputController>("Player").enabled || Get<CharacterMotor>("Player").enabled);
	}

	[Fact]
	public void UnlockedLevelsAreNeverLoweredAndEachWinScoresOnce()
	{
		File.Delete("PlayerPrefs.txt");
		// Level 8 is won before level 4, so winning 4 afterwards must not lower the saved 6, while
		// each win adds 500 to the total.
		foreach (int level in new[] { 8, 4 })
		{
			Load(level);
			Play("send Canvas BtnOk");
			Play(Engine.objects.Where(o => o.tag == "Enemy").Select(o => "destroy " + o.name).ToArray());
			Play("wait 3");
		}
		Assert.Equal(6, PlayerPrefs.GetInt("unlockedLevels"));
		Assert.Equal(1000, PlayerPrefs.GetInt("totalScore"));
	}

	[Fact]
	public void PauseFreezesAndResumeUndoesIt()
	{
		Load();
		Play("send Canvas BtnOk", "send Canvas Btn_Paused", "wait 1");
		Assert.Equal(60f, Get<UIScript>("Canvas").gametime);
		Assert.True(Get("dia_pause").activeSelf);
		Assert.False(Get<FPSInputController>("Player").enabled || Get("btn_pause").activeSelf);
		Play("send Canvas Btn_Resume", "wait 1");
		Assert.True(Get<UIScript>("Canvas").gametime < 60f);
		Assert.False(Get("dia_pause").activeSelf);
		Assert.True(Get<FPSInputController>("Player").enabled && Get("btn_pause").activeSelf);
	}

	[Fact]
	public void ButtonsLeaveTheLevel()
	{
		Load();
		GameObject canvas = Get("Canvas");
		// LoadLevel only records the level and Engine.Frame loads it at its end, so one 0.02 s
		// frame is needed before each check.
		Play("send Canvas Btn_Restart", "wait 0.02");
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotSame(canvas, Get("Canvas"));
		Play("send Canvas Btn_Next", "wait 0.02");
		Assert.Equal(4, Application.loadedLevel);
		Play("send Canvas Btn_MainMenu", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		// Scene 1 has no builder, so the main menu leaves no objects; Load then rebuilds level 3
		// for the last button.
		Assert.Empty(Engine.objects);
		Load();
		Play("send Canvas BtnLevels", "wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LionRoarsThenRunsAndLeaps()
	{
		Start("lion");
		Play("wait 0.5");
		Assert.Equal("roar", Get<Animation>("lion").playing);
		Assert.Equal(20f, Get("lion").transform.position.z);
		Play("wait 1");
		Assert.Equal("run", Get<Animation>("lion").playing);
		Assert.True(Get("lion").transform.position.z < 20f);
		Play("wait 0.6");
		Get("Player").transform.position = new Vector3(10f, 0f, 0f);
		Play("wait 0.02");
		Assert.Equal(Get("Player").transform.position, Get<NavMeshAgent>("lion").destination);
		while (Get<Animation>("lion").playing != "jumpAttack")
		{
			Play("wait 0.02");
		}
		Assert.True(Get("death1").activeSelf && Get("death2").activeSelf);
		Play("wait 1");
		Assert.Equal(0, Health);
		Assert.True(Failed);
	}

	[Fact]
	public void NotIdleSkipsTheRoar()
	{
		Start("lion");
		Get<FollowPlayer>("lion").notIdle = true;
		Play("wait 0.5");
		Assert.NotEqual("roar", Get<Animation>("lion").playing);
		Assert.NotEqual(0f, Get<NavMeshAgent>("lion").speed);
	}

	[Fact]
	public void SoldierWalksUpAndShootsThenIdlesBeyondRange()
	{
		Start("soldier");
		string log = Output("wait 8");
		// The soldier starts about 26.9 units away (√(10² + 25²)) and is expected within its
		// minRange of 5 after 8 s.
		Assert.True(Vector3.Distance(Get("soldier").transform.position, Get("Player").transform.position) <= 5f);
		Assert.Contains("soldier plays firesound", log);
		Assert.True(Get<Animator>("soldier").bools["fire"]);
		Assert.Equal(85, Health);
		Assert.False(Get<AIChecking>("soldier").enabled);
		Get("Player").transform.position = new Vector3(0f, 0f, -100f);
		Play("wait 0.02");
		Assert.True(Get<AIChecking>("soldier").enabled);
		Assert.False(Get<Animator>("soldier").bools["fire"]);
		Get("Player").transform.position = Get("soldier").transform.position + new Vector3(0f, 0f, -2f);
		Play("wait 0.04");
		Get("Player").transform.position = new Vector3(0f, 0f, -100f);
		Play("wait 0.2");
		Assert.False(Get<EnemyShooting1>("soldier").firing || Get("soldierflash").activeSelf);
	}

	[Fact]
	public void GunnerFiresForATenthOfASecond()
	{
		Load();
		Assert.Contains("gunner plays firesound", Output("send gunner Shooting"));
		Assert.Equal("stand_Fshot", Get<Animation>("gunner").playing);
		Assert.True(Get<EnemyShooting>("gunner").firing);
		Play("wait 0.12");
		Assert.False(Get<EnemyShooting>("gunner").firing);
		Play("send gunner Shooting", "wait 0.02", "send gunner Shooting", "wait 0.2");
		Assert.False(Get<EnemyShooting>("gunner").firing || Get("gunnerflash").activeSelf);
	}

	[Fact]
	public void RunawayReachingTheEscapeFailsTheLevel()
	{
		Start("runaway");
		// The escape object is 20 units from the runaway; the level must still run at 4 s and be
		// failed by 6 s.
		Play("wait 4");
		Assert.False(Failed);
		Play("wait 2");
		Assert.True(Failed);
	}

	[Fact]
	public void TigerCatchesTheStagAndThePlayerPays()
	{
		Start("tiger");
		Play("wait 6");
		Assert.Equal("death", Get<Animation>("stag").playing);
		Assert.True(Get<StagRun>("stag").chk);
		Vector3 stag = Get("stag").transform.position;
		Play("wait 1");
		Assert.Equal(stag, Get("stag").transform.position);
		Assert.Equal(0, Health);
	}

	[Fact]
	public void StagStandsStillBeforeTheStartThenLoopsItsRoute()
	{
		Load();
		Play("destroy tiger", "wait 1");
		Assert.Equal(new Vector3(-30f, 0f, 40f), Get("stag").transform.position);
		// Start reloads the scene and destroys the tiger again, so the earlier destroy and wait do
		// not carry over.
		Start();
		// Positions are compared as ToString text, rounded to two decimals; the fifth entry is
		// waypoint0 again, so the route must loop.
		string[] route = Enumerable.Range(0, 5).Select(i => Get("waypoint" + i % 4).transform.position.ToString()).ToArray();
		List<string> seen = new List<string>();
		for (int i = 0; i < 600; i++)
		{
			Play("wait 0.02");
			string to = Get<NavMeshAgent>("stag").destination.ToString();
			if (seen.LastOrDefault() != to)
			{
				seen.Add(to);
			}
		}
		Assert.Equal(route, seen.Take(5));
	}

	[Fact]
	public void HelicoptersFaceThePlayerAndFireBulletsThatGo()
	{
		Start("heli");
		Assert.Contains("heli plays tank fire", Output("wait 0.02"));
		// A dot product above 0.999 means the helicopter faces within about 2.6 degrees of the
		// player.
		Assert.True(Vector3.Dot(Get("heli").transform.forward, (Get("Player").transform.position - Get("heli").transform.position).normalized) > 0.999f);
		Assert.True(Get("heliflash").activeSelf);
		Assert.Single(Engine.objects, o => o.name == "bullet(Clone)");
		Assert.Equal(90, Health);
		Play("wait 0.48");
		Assert.False(Get("heliflash").activeSelf);
		Assert.DoesNotContain(Engine.objects, o => o.name == "bullet(Clone)");
		// After 25 frames, a yaw of 500 degrees is 20 degrees a frame.
		Assert.Equal(500f, Get("helifan").transform.rotation.yaw, 0.5f);
		Play("wait 1.1");
		Assert.Equal(80, Health);
	}

	[Fact]
	public void TankBlastsStopTheirHelicopters()
	{
		Load();
		Assert.Contains("tank plays blast sound", Output("send tank TankBlast", "wait 0.1"));
		Assert.True(Get("tankfire").activeSelf);
		Assert.True(Get("tank").transform.position.y < 0f);
		Assert.False(Get<HeliFire>("heli").enabled);
		Assert.True(Get<HeliFire>("heli1").enabled);
		Play("send tank TankBlast1");
		Assert.False(Get<HeliFire>("heli1").enabled);
	}

	[Fact]
	public void HostageDiesAfterThirtySecondsAndFailsTheLevel()
	{
		Start("hostage");
		Play("wait 30.1");
		Assert.Equal("death backward", Get<Animation>("hostage").playing);
		Assert.False(Failed);
		Play("wait 1");
		Assert.True(Failed);
		Assert.Null(Get("hostage"));
	}

	[Fact]
	public void HealthBarFollowsTheLionAndGoesWithIt()
	{
		Start("lion");
		Play("wait 1.5");
		Get<DamageManager>("lion").hp = 40;
		Vector3 lion = Get("lion").transform.position;
		Play("wait 0.02");
		// Engine.Frame runs Update before it walks the NavMeshAgents, so the lion position read
		// before the frame is where it stands during that frame's Update calls.
		Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(lion.x, lion.y + 2f, lion.z)), Get("lionbar").transform.position);
		Assert.Equal(40f, Get<Slider>("lionbar").value);
		Play("destroy lion", "wait 0.02");
		Assert.Null(Get("lionbar"));
	}

	[Fact]
	public void HealthBarHidesWhileTheLionIsOffScreenOrBehind()
	{
		Load();
		// The camera stands at the origin looking along +z: z −10 is behind it, and (100, 10)
		// falls at viewport x ≈ 0.5 + 100 / (10 × tan 30° × 1280/720) / 2 ≈ 5.4, far right of the
		// screen.
		foreach ((float x, float z, bool shown) in new[] { (0f, -10f, false), (0f, 20f, true), (100f, 10f, false) })
		{
			Get("lion").transform.position = new Vector3(x, 0f, z);
			Play("wait 0.02");
			Assert.Equal(shown, Get("lionbar").activeSelf);
		}
	}

	[Fact]
	public void EnterSavesNumberedScreenshots()
	{
		File.Delete("PlayerPrefs.txt");
		File.Delete("transport1.png");
		Load();
		Play("key Return", "wait 0.04");
		Assert.False(File.Exists("transport1.png"));
		Play("key Return", "wait 0.02");
		byte[] png = File.ReadAllBytes("transport1.png");
		// Bytes 16 to 23 are the IHDR chunk's width and height, each written big-endian by
		// Application.Int after the 8-byte signature, the chunk length and the type.
		Assert.Equal(new byte[] { 0, 0, 30, 0, 0, 0, 16, 224 }, png.Skip(16).Take(8));
		Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
	}

	[Fact]
	public void ClickPlacesTheMarkerOnTheSurface()
	{
		Load();
		// The screen's centre gives a ray straight along +z; the first sphere on it is the lion's,
		// radius 0.5 at z 20 and entered at z 19.5, and the marker is expected 1.5 units short of
		// that.
		Play("click 640 360", "wait 0.02");
		Assert.Equal(18f, Get("marker").transform.position.z, 0.001f);
	}

	[Fact]
	public void BackgroundRectIsScaledToTheScreen()
	{
		Load();
		Play("wait 0.02");
		// With Utils' factors on this screen, 1280 / 800 = 1.6 and 720 / 480 = 1.5, these values
		// are 640 and 360 on the 800 × 480 layout.
		Assert.Equal(new Rect(1024f, 540f, 1024f, 540f), Get<rece>("background").sizes);
	}

	[Fact]
	public void TargetJumpsEveryThreeHundredFramesAndRunnerRuns()
	{
		Load();
		Get<Animation>("runner").Play("idle");
		// 6 s is 300 frames; one frame more is expected to move the target.
		Play("wait 6");
		Assert.Equal("run", Get<Animation>("runner").playing);
		Assert.Equal(new Vector3(10f, 0f, 50f), Get("target").transform.position);
		Play("wait 0.02");
		Assert.Equal(new Vector3(34f, 0f, 60f), Get("target").transform.position);
	}
}

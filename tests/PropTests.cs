/*
 * Prop tests check the items picked up or used during a race, in two ways. PropTests drive the
 * host process through menus and read printed screens. PropRuleTests run the engine inside the
 * test process: a static Race method boots settings, resources and the scene builder once, opens
 * fresh prefs, loads a level and runs frames until the race is frozen at the start-prop picker,
 * then continues past it. Each rule test then calls components such as PropsController and
 * CarTools directly and runs frames to let timers expire. InRace holds the SavedPrefs lock around
 * all of this, because PlayerPrefs and the engine are static and shared with tests that write
 * prefs files.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
	[Fact]
	public void PropPointGivesASpeedUpThatTheUseButtonFires()
	{
		// Steering 0.33 on the timed level drives the kart through a prop point within five
		// seconds, where it picks up one speed-up.
		string output = RaceTests.Race(RaceTests.Player(), 1, "Level#2", "wait 5.5", "click Skip", "steer 0.33", "wait 5", "show",
			"click Prop", "wait 2", "show");
		// The trailing newline keeps this search from matching any longer wait argument that
		// begins with 5.
		string picked = output.Substring(output.IndexOf("> wait 5\n"));
		Assert.Contains("sprite Prop: speedUp", picked);
		Assert.Contains("label Num: x1", picked);
		Assert.Contains(", speed 25.0", HostRun.LastScreen(output));
	}

	[Fact]
	public void StartPropsFromTheSaleAreUsedAtTheStartAndCounted()
	{
		string prefs = RaceTests.Player();
		string output = HostRun.Run(prefs, "wait 4", "click Close", "click Play", "click Gift", "click Buy", "click GetSaleObj", "click Mission",
			"click Level#4", "click GameStart", "wait 5.5", "show", "click SeekerMissile", "wait 0.1", "show", "click Pause", "click Exit", "wait 1",
			"click Level#4", "click GameStart", "wait 5.5", "show", "quit");
		// Splitting on "> show" puts text before the first show in shows[0]; shows[1] runs from
		// the first show up to the second and includes the missile click's output.
		string[] shows = output.Split("> show");
		// Searching after the prop's name keeps the x2 count tied to the missile and not to
		// another prop's count.
		Assert.Contains("label Num: x2", shows[1].Substring(shows[1].IndexOf("SeekerMissile")));
		Assert.Contains("is Blew UP!!", shows[1].Substring(shows[1].IndexOf("> click SeekerMissile")));
		Assert.Contains("label Attack: 你用追踪导弹攻击了", shows[2]);
		Assert.Contains("label Num: x1", shows[3].Substring(shows[3].IndexOf("SeekerMissile")));
	}
}

/// <summary>
/// The rules of each prop, played in a race that runs in the test's own process: the player's
/// kart starts last, behind five AI karts.
/// </summary>
public class PropRuleTests
{
	/// <summary>
	/// Boot steps run once per test process; later races only reopen prefs and reload the level.
	/// </summary>
	static bool booted;

	/// <summary>
	/// Each race uses a new prefs file, level 2 and a finished tutorial, so no tutorial windows
	/// appear.
	/// </summary>
	static void Race()
	{
		if (!booted)
		{
			Settings.Load(Path.Combine(AppContext.BaseDirectory, "ProjectSettings.json"));
			UnityEngine.Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
			Engine.SceneBuilder = Scenes.Build;
			booted = true;
		}
		PlayerPrefs.Open(HostRun.NewPrefs());
		PlayerPrefs.SetInt("PlayerTutorialState", (int)PlayerTutorialState.Finished);
		PlayerPrefs.SetInt("FirstEnter", 1);
		GlobalData.SelectedLevel = 2;
		Engine.LoadLevelNow(1);
		// Frames are run until racing has started and time has been frozen at zero, which is the
		// start-prop picker's pause.
		while (!GameManager.Instance.startRacing || Time.timeScale != 0f)
		{
			Engine.RunFrame();
		}
		// The picker is passed by calling OnStartPropSelect directly, then half a second is run so
		// the karts are moving before the test acts.
		GameManager.Instance.OnStartPropSelect();
		Frames(0.5f);
	}

	static void Frames(float seconds)
	{
		// The loop runs ceil(seconds / FrameTime) frames; with a FrameTime of 0.02, 0.5 seconds
		// gives 25 frames and 0.51 gives 26.
		for (int i = 0; i < seconds / Engine.FrameTime; i++) Engine.RunFrame();
	}

	static GameObject Player { get { return CarsManager.Instance.GetUserCar(); } }
	static PropsController Props(GameObject car) { return car.GetComponent<PropsController>(); }
	static CarTools Tools(GameObject car) { return car.GetComponent<CarTools>(); }
	static float Speed(GameObject car) { return car.GetComponent<CarController>().speedFactor; }
	internal static GameObject Ranked(int rank) { CarsManager.Instance.CheckCarsRank(); return CarsManager.Instance.GetGameObjectByRank(rank); }
	static string Attack() { return UIManager.Instance.GetWindow(WindowName.GameUI).GetComponent<GameUIWin>().showPropAttack.label.text; }

	internal static void InRace(Action test)
	{
		// The lock serialises in-process races with each other and with SavedPrefs.Write, since
		// both open the shared PlayerPrefs.
		lock (SavedPrefs.gate)
		{
			Race();
			test();
		}
	}

	[Fact]
	public void MissilesBlowUpTheKartInFrontOrTheLeaderWhoComesBack() => InRace(() =>
	{
		// The kart just ahead and the leader are taken before firing, as the ranks may change once
		// karts are blown up.
		GameObject front = CarsManager.Instance.GetFrontCar(Player), leader = Ranked(1);
		Props(Player).UseProp(PropType.SimpleMissile);
		Props(Player).UseProp(PropType.SeekerMissile);
		Assert.True(Tools(front).isDead && Tools(leader).isDead);
		// The message is the missile text followed by a name containing no Latin letters.
		Assert.Matches("^你用追踪导弹攻击了[^A-Za-z]+$", Attack());
		// A kart that was neither the front kart nor the leader must be untouched; rank 3 is
		// checked if rank 2 was the front kart.
		Assert.False(Tools(Ranked(2) == front ? Ranked(3) : Ranked(2)).isDead);
		Frames(5f);
		Assert.False(Tools(front).isDead || Tools(leader).isDead);
		Props(Player).OnPropAttack(PropType.SimpleMissile, leader);
		Assert.Matches("^[^A-Za-z]+用导弹攻击了你$", Attack());
	});

	[Fact]
	public void ShieldInvincibilityAndInvisibilityBlockAttacks() => InRace(() =>
	{
		GameObject shielded = Ranked(1), invincible = Ranked(2), invisible = Ranked(3);
		Props(shielded).UseProp(PropType.Shield);
		Props(invincible).UseProp(PropType.InvincibleSpeedUp);
		Props(invisible).UseProp(PropType.Invisible);
		// Each protected kart is hit by a missile from the player, and none of the three dies.
		foreach (GameObject car in new[] { shielded, invincible, invisible }) Props(car).OnPropAttack(PropType.SimpleMissile, Player);
		Assert.False(Tools(shielded).isDead || Tools(invincible).isDead || Tools(invisible).isDead);
		Assert.True(Speed(invincible) > 1f);
	});

	[Fact]
	public void LightningSlowsEveryKartInFrontForItsTime() => InRace(() =>
	{
		Props(Player).UseProp(PropType.Lightning);
		// All five karts ahead are at half speed while the lightning lasts and back to full once
		// its time plus a frame margin has run.
		Assert.All(Enumerable.Range(1, 5).Select(Ranked), car => Assert.Equal(0.5f, Speed(car)));
		Frames(PropsSystem.Instance.lightningTime + 0.1f);
		Assert.All(Enumerable.Range(1, 5).Select(Ranked), car => Assert.Equal(1f, Speed(car)));
	});

	[Fact]
	public void BalloonSlowsTheKartInFrontUnderASwingingBalloon() => InRace(() =>
	{
		GameObject front = CarsManager.Instance.GetFrontCar(Player);
		StringWriter log = new StringWriter();
		// Console output is captured during the balloon's first second so that a logged exception
		// can be found; the console is restored before the asserts.
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Props(Player).UseProp(PropType.Balloon);
		Frames(1f);
		Console.SetOut(console);
		Assert.Equal(0.1f, Speed(front));
		Assert.NotNull(front.GetComponentInChildren<Balloon>());
		Assert.DoesNotContain("Exception", log.ToString());
	});

	[Fact]
	public void MinesAndBananasLieBehindTheirOwnerAndBoomerang() => InRace(() =>
	{
		// Picking up a mine gives two of them.
		Props(Player).GetProp(PropType.Mine);
		Assert.Equal(2, Props(Player).numberOfProp);
		Props(Player).Use();
		Mine mine = UnityEngine.Object.FindObjectOfType(typeof(Mine)) as Mine;
		Assert.Equal(Player, mine.owner);
		// The dropped mine lies more than two units from its owner, so it lands behind rather than
		// under the kart.
		Assert.True((mine.transform.position - Player.transform.position).magnitude > 2f);
		Frames(3.1f);
		// After 3.1 seconds the mine is moved under its own owner, which it then blows up.
		mine.transform.position = Player.transform.position;
		Frames(0.1f);
		Assert.True(Tools(Player).isDead);
		Assert.Contains("地雷", Attack());

		GameObject ai = Ranked(1);
		Props(ai).UseProp(PropType.banana);
		Banana banana = UnityEngine.Object.FindObjectOfType(typeof(Banana)) as Banana;
		banana.transform.position = Ranked(2).transform.position;
		// The kart hit is taken after the banana is moved, so it is the kart whose position the
		// banana now shares.
		GameObject hit = Ranked(2);
		Frames(0.1f);
		// Every wheel of the hit kart carries the banana flag.
		Assert.True(hit.GetComponent<Axles>().allWheels.All(w => w.banana));
	});

	[Fact]
	public void InvisibilityTurnsTheKartTransparentOnTheStealthLayer() => InRace(() =>
	{
		Props(Player).UseProp(PropType.Invisible);
		Assert.True(Tools(Player).isTransparent);
		Assert.Equal(LayerMask.NameToLayer(LayerName.StealthLayer), Player.layer);
		Frames(PropsSystem.Instance.ninjutsuTime + 0.1f);
		Assert.False(Tools(Player).isTransparent);
		Assert.Equal(LayerMask.NameToLayer(CarTools.LAYER_CAR), Player.layer);
	});

	[Fact]
	public void SpeedUpFiresAndRunsFasterForItsTime() => InRace(() =>
	{
		Props(Player).UseProp(PropType.SpeedUpItem);
		Assert.True(Speed(Player) > 1f);
		Assert.True(Tools(Player).fire1.GetComponent<ParticleSystem>().isPlaying);
		Frames(PropsSystem.Instance.speedUpTime + 0.1f);
		Assert.Equal(1f, Speed(Player));
		Assert.False(Tools(Player).fire1.GetComponent<ParticleSystem>().isPlaying);
	});

	[Fact]
	public void RobberTakesThePropOfTheKartInFront() => InRace(() =>
	{
		GameObject front = CarsManager.Instance.GetFrontCar(Player);
		Props(front).currentProp = PropType.Lightning;
		Props(front).numberOfProp = 1;
		Props(Player).UseProp(PropType.Robber);
		Assert.Equal(PropType.Lightning, Props(Player).currentProp);
		Assert.Equal(PropType.NULL, Props(front).currentProp);
	});

	[Fact]
	public void AiKartUsesItsPropAMomentAfterPickingItUp() => InRace(() =>
	{
		GameObject ai = Ranked(1);
		Props(ai).GetProp(PropType.Shield);
		Assert.Equal(PropType.Shield, Props(ai).currentProp);
		Frames(Props(ai).aiUseDelay + 0.1f);
		Assert.Equal(PropType.NULL, Props(ai).currentProp);
	});

	[Fact]
	public void PropPointServesAKartHoldingNoneAndComesBack() => InRace(() =>
	{
		// The first prop point found is used; karts are teleported onto it and run for 0.04
		// seconds to trigger it.
		PropPoint point = UnityEngine.Object.FindObjectsOfType(typeof(PropPoint)).Cast<PropPoint>().First();
		GameObject holder = Ranked(1), empty = Ranked(2);
		Props(holder).currentProp = PropType.Charm;
		Props(holder).numberOfProp = 1;
		Props(empty).currentProp = PropType.NULL;
		// A kart already holding a prop keeps it, so the point stays available for the empty kart
		// next.
		holder.transform.position = point.transform.position;
		Frames(0.04f);
		Assert.Equal(PropType.Charm, Props(holder).currentProp);
		empty.transform.position = point.transform.position;
		Frames(0.04f);
		Assert.NotEqual(PropType.NULL, Props(empty).currentProp);
		Props(empty).currentProp = PropType.NULL;
		// Moving ten units up takes the kart off the point so that returning triggers it again.
		empty.transform.position = point.transform.position + Vector3.up * 10f;
		Frames(0.04f);
		empty.transform.position = point.transform.position;
		Frames(0.04f);
		Assert.Equal(PropType.NULL, Props(empty).currentProp);
		empty.transform.position = point.transform.position + Vector3.up * 10f;
		// Only after the respawn time does the point serve the empty kart again.
		Frames(point.respawnTime);
		empty.transform.position = point.transform.position;
		Frames(0.04f);
		Assert.NotEqual(PropType.NULL, Props(empty).currentProp);
	});
}

// The start: does Unity's part for the game's scripts. It registers the scenes, loads a level and runs it from
// typed commands, one a line: wait S, send OBJECT METHOD, key KEY, click X Y, destroy OBJECT, show OBJECT.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

public static class Program
{
	/// <summary>
	/// Register must run before Engine.Load, because Load builds the scene through Engine.scenes,
	/// which otherwise gives an empty one. Game time moves only on wait commands; every other
	/// command acts at once between frames, and the loop ends when standard input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Register();
		// The level comes from the first argument, else 3; 1 or 2 gives a scene with no objects,
		// and a non-integer argument throws before any command is read.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 3);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Command(line);
		}
	}

	// Scenes 1 and 2 (main menu, level list) hold no script of this code; 3 and up are the level.
	public static void Register() => Engine.scenes = n => n > 2 ? Level : null;

	public static void Command(string line)
	{
		// After trimming, words are split on single spaces, so an empty line gives one empty word
		// and falls to the help text, and doubled spaces leave empty words inside an object name.
		string[] w = line.Trim().Split(' ');
		string rest = string.Join(" ", w.Skip(1));
		try
		{
			switch (w[0])
			{
				case "wait":
					// Seconds become whole frames of Engine.step: wait 1.5 is 1.5 / 0.02 = 75
					// frames, rounded to absorb float error, and zero or a negative count runs
					// none. Frames are counted, not game time, so they still run while
					// Time.timeScale is 0.
					for (int i = (int)Math.Round(float.Parse(rest) / Engine.step); i > 0; i--)
					{
						Engine.Frame();
					}
					break;
				case "send":
					// The last word is the method and the words between are the object's name, so
					// send Main Camera X reaches the object named Main Camera; the message carries
					// no value, and with no object found nothing is sent.
					Find(string.Join(" ", w.Skip(1).SkipLast(1)))?.SendMessage(w.Last());
					break;
				case "key":
					// The key counts as pressed only during the next frame, since Engine.Frame
					// clears it at the end; a name that is no KeyCode member throws
					// ArgumentException, reported by the catch below.
					Input.keyDown = Enum.Parse<KeyCode>(rest);
					break;
				case "click":
					// X and Y are screen pixels; a missing number is caught as
					// IndexOutOfRangeException. The press, like a key, lasts one frame.
					Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f);
					Input.mouseDown = true;
					break;
				case "destroy":
					GameObject gone = Find(rest);
					if (gone != null)
					{
						// Removed at once, unlike Destroy, which waits for a frame, so the next
						// command no longer finds the object.
						UnityEngine.Object.DestroyImmediate(gone);
					}
					break;
				case "show":
					Show(Find(rest));
					break;
				default:
					Console.WriteLine("commands: wait S, send OBJECT METHOD, key KEY, click X Y, destroy OBJECT, show OBJECT");
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("cannot read: " + line);
		}
	}

	static GameObject Find(string name)
	{
		// The first live object whose name matches exactly, in creation order, so a duplicated
		// name reaches only the earlier one.
		GameObject g = Engine.objects.FirstOrDefault(o => o.name == name);
		if (g == null)
		{
			Console.WriteLine("no object named " + name);
		}
		return g;
	}

	static void Show(GameObject g)
	{
		if (g == null)
		{
			return;
		}
		Console.WriteLine($"{g.name}: active {g.activeSelf}, position {g.transform.position}");
		foreach (Component c in g.GetComponents<Component>())
		{
			// Public fields and properties, static ones included, leaving out those declared by
			// Component and Object (gameObject, transform, name).
			var members = c.GetType().GetMembers().Where(m => (m is FieldInfo || m is PropertyInfo) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object));
			Console.WriteLine("  " + c.GetType().Name + ":" + string.Concat(members.Select(m => " " + m.Name + "=" + Text(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)))));
		}
	}

	/// <summary>
	/// Non-string collections print as bracketed lists, so hideAll shows as [btn_pause, timebar]
	/// because an Object prints its name; null prints as nothing.
	/// </summary>
	static string Text(object v) => v is IEnumerable e && !(v is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : v + "";

	/// <summary>
	/// Every object sits at height 0; components are added in the given order, which is the order
	/// GetComponent searches and Engine calls Start and Update in.
	/// </summary>
	static GameObject New(string name, float x, float z, string tag = "Untagged", params Type[] components)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, 0f, z);
		foreach (Type t in components)
		{
			g.AddComponent(t);
		}
		return g;
	}

	static GameObject Hidden(string name)
	{
		GameObject g = New(name, 0f, 0f);
		g.SetActive(false);
		return g;
	}

	static Text Label(string name) => New(name, 0f, 0f, "Untagged", typeof(Text)).GetComponent<Text>();

	// The level as its Unity scene holds it: the player and camera at the origin looking along +z, the enemies
	// in front, each script wired by its public fields.
	static void Level()
	{
		GameObject player = New("Player", 0f, 0f, "Player", typeof(PlayerHeathScript), typeof(FPSInputController), typeof(CharacterMotor), typeof(GunHanddle));
		New("Main Camera", 0f, 0f, "MainCamera", typeof(Camera), typeof(ScreenCap));
		// The slider shows the player's health, so its maximum is raised from the default 1, which
		// would clamp 90 to 1.
		New("Slider", 0f, 0f, "Slider", typeof(Slider)).GetComponent<Slider>().maxValue = 100f;
		New("GameManager", 0f, 0f, "GameManager", typeof(ScoreManager)).GetComponent<ScoreManager>().scorePlus = 500;
		New("Stop", 0f, 0f, "Stop");
		New("ActionCamera", 0f, 0f, "ActionCamera");
		UIScript ui = New("Canvas", 0f, 0f, "Canvas", typeof(UIScript)).GetComponent<UIScript>();
		ui.timeText = Label("timeText");
		ui.ScoreText = Label("ScoreText");
		ui.mainTimeText = Label("mainTimeText");
		ui.timeText2 = Label("timeText2");
		ui.gametime = 60f;
		ui.objective = New("objective", 0f, 0f);
		ui.deZoom = player.GetComponent<GunHanddle>();
		ui.dia_pause = Hidden("dia_pause");
		ui.dia_success = Hidden("dia_success");
		ui.dia_failed = Hidden("dia_failed");
		ui.loading = Hidden("loading");
		ui.timebar = Hidden("timebar");
		ui.btn_pause = Hidden("btn_pause");
		// The same two objects as btn_pause and timebar, not copies, so hiding them either way
		// changes the same objects.
		ui.hideAll = new[] { ui.btn_pause, ui.timebar };
		ui.death1 = Hidden("death1");
		ui.death2 = Hidden("death2");
		ui.shootbutton = Hidden("shootbutton");
		ui.zoombutton = Hidden("zoombutton");

		GameObject lion = New("lion", 0f, 20f, "Enemy", typeof(NavMeshAgent), typeof(Animation), typeof(AIChecking), typeof(SphereCollider), typeof(DamageManager), typeof(CheckingRendering), typeof(FollowPlayer));
		FollowPlayer fp = lion.GetComponent<FollowPlayer>();
		fp.target = player.transform;
		fp.minRange = 3f;
		fp.maxRange = 40f;
		fp.spc = lion.GetComponent<SphereCollider>();
		fp.death = ui.death1;
		fp.death2 = ui.death2;
		GameObject bar = New("lionbar", 0f, 0f, "Untagged", typeof(Slider), typeof(HealthBar));
		bar.GetComponent<HealthBar>().target = lion.transform;
		bar.GetComponent<HealthBar>().position = 2f;
		lion.GetComponent<CheckingRendering>().lifebar1 = bar;

		GameObject soldier = Chaser("soldier", -10f, 25f, player, 5, 35, 3f);
		soldier.AddComponent<EnemyShooting1>().flash = Hidden("soldierflash");
		// The runaway chases the enemyescape object, 20 units ahead of it at (40, 0, 60), rather
		// than the player.
		Chaser("runaway", 40f, 40f, New("enemyescape", 40f, 60f, "enemyescape", typeof(SphereCollider)), 0, 50, 4f).AddComponent<EnemyEscape>();
		New("gunner", 10f, 30f, "Enemy", typeof(Animation), typeof(EnemyShooting)).GetComponent<EnemyShooting>().flash = Hidden("gunnerflash");

		// The four waypoints form a 20-unit square whose last corner, (-30, 0, 40), is the stag's
		// own starting point.
		GameObject stag = New("stag", -30f, 40f, "Untagged", typeof(NavMeshAgent), typeof(Animation), typeof(StagRun));
		stag.GetComponent<StagRun>().Targets = new[] { New("waypoint0", -30f, 60f), New("waypoint1", -50f, 60f), New("waypoint2", -50f, 40f), New("waypoint3", -30f, 40f) };
		FollowPlayer2 tiger = New("tiger", -30f, 20f, "Enemy", typeof(NavMeshAgent), typeof(Animation), typeof(AIChecking), typeof(FollowPlayer2)).GetComponent<FollowPlayer2>();
		tiger.target = stag.transform;
		tiger.minRange = 3f;
		tiger.maxRange = 40f;
		tiger.speed = 12f;

		Rigidbody bullet = New("bullet", 0f, 100f, "Untagged", typeof(Rigidbody)).GetComponent<Rigidbody>();
		foreach ((string name, string tag, float x) in new[] { ("heli", "helifire", 20f), ("heli1", "helifire1", -20f) })
		{
			HeliFire heli = New(name, x, 80f, tag, typeof(HeliFire)).GetComponent<HeliFire>();
			heli.helibullet = bullet;
			heli.gun = heli.transform;
			heli.firerate = 1.5f;
			heli.flash = Hidden(name + "flash");
			heli.target = player.transform;
			New(name + "fan", x, 80f, "Untagged", typeof(RotateFan));
		}
		New("tank", 30f, 60f, "Untagged", typeof(Tankblast)).GetComponent<Tankblast>().fire = Hidden("tankfire");

		New("hostage", 5f, 15f, "hostage", typeof(Animation), typeof(DeathScript));
		New("runner", -5f, 15f, "Untagged", typeof(Animation), typeof(RunScript));
		New("target", 10f, 50f, "Untagged", typeof(Targethange));
		New("marker", 0f, 10f, "Untagged", typeof(PlaceTargetWithMouse));
		New("background", 0f, 0f, "Untagged", typeof(rece)).GetComponent<rece>().ImgBG = new Texture2D(1, 1);
	}

	// A FollowPlayer1 enemy that walks at target.
	static GameObject Chaser(string name, float x, float z, GameObject target, int minRange, int maxRange, float speed)
	{
		// Unlike the lion, a chaser has a CharacterController and an Animator and no NavMeshAgent;
		// its own SphereCollider is handed over as spc.
		GameObject g = New(name, x, z, "Enemy", typeof(CharacterController), typeof(Animator), typeof(AIChecking), typeof(SphereCollider), typeof(FollowPlayer1));
		FollowPlayer1 f = g.GetComponent<FollowPlayer1>();
		f.target = target.transform;
		f.minRange = minRange;
		f.maxRange = maxRange;
		f.speed = speed;
		f.spc = g.GetComponent<SphereCollider>();
		return g;
	}
}

/*
 * Exercises the level's blast scripts (TNT, loosening walls, wall charges, the explosion button,
 * rockets and portals). Each test builds objects with Make, declares contacts with Touch, steps
 * frames and asserts on Global.TotalScore, the number of "boom" objects, which sounds play and
 * where objects end up. Prefab fields are filled with EngineHost.MakePrefab copies of small named
 * objects, so the tests find or count the spawned copies by name. Several tests run in stages
 * without resetting anything in between, so each expected score builds on the totals before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlastTests : GameTest
{
	/// <summary>
	/// The detonator prefab is named "boom", which is the name Booms counts.
	/// </summary>
	static GameObject Explosion() { return EngineHost.MakePrefab(Make("boom", 0, 0, null, typeof(Detonator))); }

	/// <summary>
	/// Twelve bricks at x = 0 to 11 on row y = 9, with no Rigidbody at first, so a later mass of 10
	/// shows the wall gave them one.
	/// </summary>
	static GameObject[] Bricks() { return Enumerable.Range(0, 12).Select(i => Make("brick", i, 9, "brick", typeof(BoxCollider))).ToArray(); }

	static wallScript Wall(out AudioSource[] crash)
	{
		GameObject wall = Make("wall", 6, 9, "wall", typeof(BoxCollider), typeof(wallScript));
		wall.GetComponent<BoxCollider>().isTrigger = true;
		crash = Sounds(wall.GetComponent<wallScript>(), "Wall_Crash");
		return wall.GetComponent<wallScript>();
	}

	static int Booms() { return EngineHost.Objects.Count(g => g.name == "boom"); }

	[Fact]
	public void TntBlowsUpOnADummyOnly()
	{
		Level(1);
		TNT tnt = Make("tnt", 4, 4, "TNT", typeof(BoxCollider), typeof(TNT)).GetComponent<TNT>();
		tnt.explosionPrefab = Explosion().transform;
		AudioSource[] s = Sounds(tnt, "TNT");
		Touch(tnt.gameObject, Make("crate", 4, 5, null, typeof(BoxCollider)), 0, 1);
		Frames(1);
		Assert.Equal(0, Booms());
		// The dummy touch is declared twice before the boom count is read, while the crate before
		// it must leave the count at 0.
		Touch(tnt.gameObject, Dummy(4, 5), 0, 1);
		Touch(tnt.gameObject, Dummy(4, 5), 0, 1);
		Assert.Equal(1, Booms());
		Assert.Equal(new Vector3(4, 4, Scenes.Z), Find("boom").transform.position);
		Assert.Equal(1, Playing(s));
		Frames(1);
		// This uses == rather than Assert.Null because the destroyed TNT is still a live reference
		// and only the Object operator treats it as null.
		Assert.True(tnt == null);
	}

	[Fact]
	public void WallsComeLooseOnceByWeightButtonOrTnt()
	{
		Level(1);
		GameObject[] bricks = Bricks();
		AudioSource[] crash;
		wallScript wall = Wall(out crash);
		Frames(1);
		// A crate on the wall adds nothing, while a girya adds 1000 and plays one crash sound.
		Touch(wall.gameObject, Make("crate", 6, 9, null, typeof(BoxCollider)), 0, 1);
		Frames(1);
		Assert.Equal(0, Global.TotalScore);
		Touch(wall.gameObject, Make("girya", 6, 9, "girya", typeof(BoxCollider)), 0, 1);
		Assert.Equal(1000, Global.TotalScore);
		Assert.Equal(1, Playing(crash));
		Frames(1);
		// One frame later every brick has a Rigidbody of mass 10.
		Assert.All(bricks, b => Assert.Equal(10f, b.rigidbody.mass));
		GameObject rocket = Make("rocket", 6, 9, "Rocket", typeof(BoxCollider));
		// A rocket touch on the already loosened wall keeps the score at 1000, so the wall comes
		// loose only once.
		Touch(wall.gameObject, rocket, 0, 1);
		Assert.Equal(1000, Global.TotalScore);

		TNTwallScript tnt = Make("tntwallprefab", 6, 8, null, typeof(BoxCollider), typeof(TNTwallScript)).GetComponent<TNTwallScript>();
		tnt.explosionPrefab = Explosion().transform;
		AudioSource[] s = Sounds(tnt, "TNT");
		GameObject button = Make("button", 2, 2, null, typeof(Animation), typeof(BoxCollider), typeof(button_explosion));
		AudioSource[] clicks = Sounds(button.GetComponent<button_explosion>(), "Button");
		Frames(1);
		// The crash sounds are stopped so that the later check for one playing crash passes only
		// if the charge plays it again.
		foreach (AudioSource a in crash) a.Stop();
		Touch(button, Dummy(2, 3), 0, 1);
		Touch(button, Dummy(2, 3), 0, 1);
		// The button touch adds 500 (1000 to 1500), plays one click and starts the button's
		// animation.
		Assert.Equal(1500, Global.TotalScore);
		Assert.Equal(1, Playing(clicks));
		Assert.True(button.animation.isPlaying);
		Frames(1);
		// Either the wall's addbody flag is set or the first brick carries a second Rigidbody, and
		// both states pass.
		Assert.True(wall.addbody || bricks[0].GetComponents<Rigidbody>().Length == 2);
		Assert.Equal(1, Playing(s));
		Assert.Equal(1, Playing(crash));
		Frames(1);
		Assert.Equal(1, Booms());
		// The charge's blast adds 400 (1500 to 1900) and makes one boom, and the charge itself is
		// destroyed.
		Assert.Equal(1900, Global.TotalScore);
		Assert.True(tnt == null);

		TNTwallScript second = Make("tntwallprefab", 6, 8, null, typeof(BoxCollider), typeof(TNTwallScript)).GetComponent<TNTwallScript>();
		second.explosionPrefab = Explosion().transform;
		Sounds(second, "TNT");
		Frames(1);
		Touch(second.gameObject, Dummy(6, 7), 0, 1);
		Touch(second.gameObject, Dummy(6, 7), 0, 1);
		// The second charge is fired through its push_the_button field instead of the button. The
		// wall is already flagged, and the blast adds another 400 for 2300 and a second boom.
		second.push_the_button = true;
		Assert.True(wall.addbody);
		Frames(1);
		Assert.Equal(2300, Global.TotalScore);
		Assert.Equal(2, Booms());
	}

	[Fact]
	public void FreeTntOpensTheWallOnlyFromInsideIt()
	{
		Level(1);
		GameObject[] bricks = Bricks();
		AudioSource[] crash;
		wallScript wall = Wall(out crash);
		GameObject[] sfx = Enumerable.Range(1, 3).Select(i => Make("SFX_TNT_00" + i, 0, 0, null, typeof(AudioSource))).ToArray();
		TNTwallScriptFree[] tnt = new TNTwallScriptFree[2];
		for (int i = 0; i < 2; i++)
		{
			tnt[i] = Make("tnt", 5, 8, null, typeof(BoxCollider), typeof(TNTwallScriptFree)).GetComponent<TNTwallScriptFree>();
			tnt[i].explosionPrefab = Explosion().transform;
		}
		Frames(1);
		// The first free charge is touched away from the wall. It still blasts for 400 and plays
		// one of the three SFX_TNT sounds, but the wall keeps its collider and the bricks stay
		// without a Rigidbody.
		Touch(tnt[0].gameObject, Dummy(5, 9), 0, 1);
		Touch(tnt[0].gameObject, Dummy(5, 9), 0, 1);
		Frames(1);
		Assert.Equal(400, Global.TotalScore);
		Assert.Equal(1, Booms());
		Assert.Equal(1, Playing(sfx.Select(g => g.GetComponent<AudioSource>()).ToArray()));
		Assert.NotNull(wall.GetComponent<BoxCollider>());
		Assert.Null(bricks[0].rigidbody);

		// The second charge touches the wall first. Its blast then removes the wall's collider,
		// gives the bricks mass 10 and lifts the score from 400 to 800.
		Touch(wall.gameObject, tnt[1].gameObject, 0, 1);
		Frames(1);
		Touch(tnt[1].gameObject, Dummy(5, 9), 0, 1);
		Frames(1);
		Assert.Null(wall.GetComponent<BoxCollider>());
		Assert.Equal(10f, bricks[11].rigidbody.mass);
		Assert.Equal(800, Global.TotalScore);
	}

	static GameObject Rocket<TBurner, TRocket>(out TBurner burner, out AudioSource[] fire) where TBurner : MonoBehaviour, new() where TRocket : MonoBehaviour, new()
	{
		GameObject rocket = Make("rocket", 3, 3, "Rocket", typeof(Rigidbody), typeof(BoxCollider), typeof(TRocket));
		rocket.rigidbody.isKinematic = true;
		GameObject zone = Make("burner", 3, 2, null, typeof(BoxCollider), typeof(TBurner));
		zone.GetComponent<BoxCollider>().isTrigger = true;
		burner = zone.GetComponent<TBurner>();
		Sounds(burner, "Rocket");
		GameObject flame = Make("flame", 3, 2, null);
		flame.active = false;
		// The burner and rocket script types are generic, so their public fields are set by name
		// through reflection. A renamed field makes GetField return null, and SetValue then
		// throws.
		typeof(TBurner).GetField("Flame").SetValue(burner, flame);
		typeof(TBurner).GetField("Rocket").SetValue(burner, rocket);
		TRocket script = rocket.GetComponent<TRocket>();
		typeof(TRocket).GetField("Burn_Rocket_Script").SetValue(script, burner);
		typeof(TRocket).GetField("FireWorkPrefab").SetValue(script, EngineHost.MakePrefab(Make("firework", 0, 0, null, typeof(FireWorks))));
		fire = Sounds(script, "FireWork_Explosion");
		return rocket;
	}

	[Fact]
	public void RocketsIgniteOnceFlyAndBurstOnAButtonOrWall()
	{
		Level(1);
		BurnRocket_up up;
		AudioSource[] fire;
		GameObject rocket = Rocket<BurnRocket_up, Rocket>(out up, out fire);
		Touch(up.gameObject, Make("crate", 3, 3, null, typeof(BoxCollider)), 0, 1);
		Frames(1);
		Assert.False(up.rocketlaunhed);
		Touch(up.gameObject, rocket, 0, 1);
		Assert.Equal(1, Playing(up.Rocket_001, up.Rocket_002, up.Rocket_003));
		Assert.True(up.Flame.active);
		Frames(2);
		Assert.False(rocket.rigidbody.isKinematic);
		// The expected upward velocity after two frames is 2 × 50 × 0.02 = 2.
		Near(new Vector3(0, 2 * 50 * 0.02f, 0), rocket.rigidbody.velocity);
		// The upward rocket scores nothing on a wall but 800 on a button. There its sounds stop,
		// one firework sound plays, and the firework appears at the rocket's position.
		Touch(rocket, Make("wallbit", 3, 9, "wall", typeof(BoxCollider)), 0, 1);
		Assert.Equal(0, Global.TotalScore);
		Touch(rocket, Make("button", 3, 9, "Button", typeof(BoxCollider)), 0, 1);
		Assert.Equal(800, Global.TotalScore);
		Assert.Equal(0, Playing(up.Rocket_001, up.Rocket_002, up.Rocket_003));
		Assert.Equal(1, Playing(fire));
		Assert.False(up.rocketlaunhed);
		Assert.Equal(rocket.transform.position, Find("firework").transform.position);
		Frames(1);
		Assert.True(rocket == null);
		// The firework is still present 98 frames after the blast and is gone by frame 100.
		Frames(97);
		Assert.NotNull(Find("firework"));
		Frames(2);
		Assert.Null(Find("firework"));

		BurnRocket_right right;
		rocket = Rocket<BurnRocket_right, Rocket_right>(out right, out fire);
		Touch(right.gameObject, rocket, 0, 1);
		Frames(1);
		// The sideways rocket expects 50 × 0.02 = 1 along x after one frame, and it bursts on a
		// wall for 1200 (800 to 2000).
		Near(new Vector3(50 * 0.02f, 0, 0), rocket.rigidbody.velocity);
		Touch(rocket, Make("wallbit", 3, 9, "wall", typeof(BoxCollider)), 0, 1);
		Assert.Equal(2000, Global.TotalScore);
		Assert.Equal(1, Playing(fire));
	}

	[Fact]
	public void PortalsMoveTheTouchersRootOnTheirFaceOnly()
	{
		Level(1);
		GameObject exit = Make("exit", 20, 8, null);
		Portalin_L_in_R_Out left = Make("portal", 10, 5, "PortalIn", typeof(BoxCollider), typeof(Portalin_L_in_R_Out)).GetComponent<Portalin_L_in_R_Out>();
		left.OtherPortal = exit;
		left.TeleportOffset = 2;
		AudioSource[] s = Sounds(left, "Portal");
		GameObject dummy = Dummy(9.7f, 5.5f), part = Make("head", 9.7f, 5.5f, null, typeof(BoxCollider));
		part.transform.parent = dummy.transform;
		// A touch with normal (-1, 0) leaves the dummy in place. Only (1, 0) teleports, and it
		// moves the dummy root rather than the touched head part.
		Touch(left.gameObject, part, -1, 0);
		Assert.Equal(new Vector3(9.7f, 5.5f, Scenes.Z), dummy.transform.position);
		Touch(left.gameObject, part, 1, 0);
		Near(new Vector3(20.6f, 8.5f, Scenes.Z), dummy.transform.position);
		Assert.Equal(1, Playing(s));

		// The mirrored portal works the other way round: normal (1, 0) does nothing and (-1, 0)
		// teleports.
		Portalin_R_in_L_Out right = Make("portal", 10, 5, "PortalOut", typeof(BoxCollider), typeof(Portalin_R_in_L_Out)).GetComponent<Portalin_R_in_L_Out>();
		right.OtherPortal = exit;
		right.TeleportOffset = 3;
		Sounds(right, "Portal");
		dummy.transform.position = new Vector3(10.5f, 4, Scenes.Z);
		Touch(right.gameObject, part, 1, 0);
		Near(new Vector3(10.5f, 4, Scenes.Z), dummy.transform.position);
		Touch(right.gameObject, part, -1, 0);
		Near(new Vector3(21.5f, 7, Scenes.Z), dummy.transform.position);
	}
}

/*
 * Drives the laser gun scripts against box colliders in level 1 and checks the beam they publish.
 * The beam shows up as LineRenderer points, a mesh strip, and the flags that lock and rocket
 * scripts react to. Laser nests the emitter under a root whose tag sets the direction: LaserGunLR
 * fires toward +x and LaserGunRL toward −x. Box builds a rotated, resized collider, and Mirror is
 * a 45-degree slab tagged Mirror. Lock and the rocket test wire scripts to LaserGunImproved's
 * LaserLockEnable and LaunchRocket flags.
 */
using UnityEngine;
using Xunit;

public class LaserTests : GameTest
{
	static GameObject Laser<T>(string side) where T : MonoBehaviour, new()
	{
		// The side tag sits on the root, and moving or rotating that root later moves the beam's
		// origin and direction.
		GameObject root = Make("laser", 0, 0, side);
		GameObject gun = Make("emitter", 0, 0, null, typeof(LineRenderer), typeof(MeshFilter), typeof(T));
		gun.transform.parent = root.transform;
		return gun;
	}

	static GameObject Box(string name, float x, float y, string tag, float z, float w, float h)
	{
		GameObject box = Make(name, x, y, tag, typeof(BoxCollider));
		box.transform.rotation = Quaternion.Euler(0, 0, z);
		box.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return box;
	}

	/// <summary>
	/// A 2 by 0.2 slab at 45 degrees, which sends a beam travelling along +x straight up.
	/// </summary>
	static GameObject Mirror(float x, float y) { return Box("mirror", x, y, "Mirror", 45, 2, 0.2f); }

	[Fact]
	public void LaserGunReflectsOffAMirrorOnce()
	{
		Level(1);
		GameObject gun = Laser<LaserGun>("LaserGunLR");
		GameObject mirror = Mirror(5, 0);
		GameObject ceiling = Box("ceiling", 5, 6, null, 0, 4, 1);
		Frames(2);
		Vector3[] line = gun.GetComponent<LineRenderer>().Points;
		// Three points: the muzzle, the hit on the mirror's face between x 4 and 5, and the
		// ceiling's underside directly above at 6 − 0.5.
		Assert.Equal(3, line.Length);
		Assert.Equal(gun.transform.position, line[0]);
		Assert.InRange(line[1].x, 4, 5);
		Assert.Equal(line[1].x, line[2].x, 3);
		Assert.Equal(5.5f, line[2].y, 3);

		mirror.active = false;
		Box("wallbox", 9, 0, null, 0, 1, 4);
		Frames(1);
		line = gun.GetComponent<LineRenderer>().Points;
		Assert.Equal(2, line.Length);
		// Without the mirror, the beam stops on the wall box's near face at 9 − 0.5.
		Assert.Equal(8.5f, line[1].x, 3);

		GameObject back = Laser<LaserGun>("LaserGunRL");
		back.transform.parent.position = new Vector3(12, 0, Scenes.Z);
		Frames(1);
		// The right-to-left gun at x 12 hits the same box's far face at 9 + 0.5.
		Assert.Equal(9.5f, back.GetComponent<LineRenderer>().Points[1].x, 3);

		Find("wallbox").active = false;
		Frames(1);
		// When nothing is hit, each beam ends 100 units out: 0 + 100 and 12 − 100 = −88.
		Near(new Vector3(100, 0, Scenes.Z), gun.GetComponent<LineRenderer>().Points[1]);
		Near(new Vector3(-88, 0, Scenes.Z), back.GetComponent<LineRenderer>().Points[1]);
		mirror.active = true;
		ceiling.active = false;
		Frames(1);
		line = gun.GetComponent<LineRenderer>().Points;
		// A reflected leg with nothing above it is also 100 units long.
		Near(line[1] + new Vector3(0, 100, 0), line[2]);
	}

	[Fact]
	public void ImprovedLaserEndsOnLensOrFuseAfterMirrors()
	{
		Level(1);
		LaserGunImproved gun = Laser<LaserGunImproved>("LaserGunLR").GetComponent<LaserGunImproved>();
		GameObject lens = Box("lens", 5, 0, "Lens", 0, 1, 1);
		GameObject backstop = Box("backstop", 9, 0, null, 0, 1, 4);
		Frames(2);
		// A Lens-tagged box sets LaserLockEnable and stops the beam at its near face, 5 − 0.5.
		Assert.True(gun.LaserLockEnable);
		Assert.Equal(4.5f, gun.GetComponent<LineRenderer>().Points[1].x, 3);
		lens.active = false;
		Frames(1);
		Assert.False(gun.LaserLockEnable);
		lens.active = true;
		Frames(1);
		lens.active = backstop.active = false;
		Frames(1);
		Assert.False(gun.LaserLockEnable);
		// With nothing hit, the lock flag is off and the beam runs out to x 100.
		Assert.Equal(100f, gun.GetComponent<LineRenderer>().Points[1].x, 3);
		backstop.active = true;
		backstop.tag = "Fitil";
		Frames(1);
		// A hit on a box tagged Fitil sets LaunchRocket. The test then clears the tag and the flag
		// itself before the next case.
		Assert.True(gun.LaunchRocket);
		backstop.tag = null;
		gun.LaunchRocket = false;

		GameObject mirror = Mirror(5, 0);
		GameObject fuse = Box("fuse", 5, 6, "Fitil", 0, 4, 1);
		Frames(1);
		Vector3[] line = gun.GetComponent<LineRenderer>().Points;
		// Mirror followed by the Fitil box gives four points, and the last one lies on that box's
		// underside directly above the third. LaunchRocket is set and the lock flag is not.
		Assert.Equal(4, line.Length);
		Assert.Equal(5.5f, line[3].y, 3);
		Assert.Equal(line[2].x, line[3].x, 3);
		Assert.True(gun.LaunchRocket);
		Assert.False(gun.LaserLockEnable);

		fuse.tag = "Lens";
		Frames(1);
		// Retagging the end box as Lens turns the lock flag on, even after a mirror.
		Assert.True(gun.LaserLockEnable);
	}

	[Fact]
	public void MeshLaserBuildsAStripAndAQuadMoreAfterAMirror()
	{
		Level(1);
		GameObject gun = Laser<LaserGunImprovedMesh>("LaserGunLR");
		GameObject wall = Box("wallbox", 9, 0, null, 0, 1, 4);
		Frames(2);
		Mesh mesh = gun.GetComponent<MeshFilter>().mesh;
		// The strip is a quad 0.1 wide centred on the beam, in the emitter's local space at z 0.
		// It runs from the muzzle to the wall face at 8.5 and is wound 0,1,2 then 2,3,0.
		Assert.Equal(new[] { new Vector3(0, -0.05f, 0), new Vector3(0, 0.05f, 0), new Vector3(8.5f, 0.05f, 0), new Vector3(8.5f, -0.05f, 0) }, mesh.vertices);
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, mesh.triangles);
		Assert.Equal(4, mesh.normals.Length);

		wall.active = false;
		GameObject mirror = Mirror(5, 0);
		GameObject ceiling = Box("ceiling", 5, 6, null, 0, 4, 1);
		Frames(1);
		Assert.Equal(6, mesh.vertices.Length);
		// The mirror adds two vertices at the ceiling underside and a second quad, 3,4,5 and
		// 5,2,3, joined to the end of the first.
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0, 3, 4, 5, 5, 2, 3 }, mesh.triangles);
		Assert.Equal(5.5f, mesh.vertices[4].y, 3);
		Assert.Equal(5.5f, mesh.vertices[5].y, 3);
		Assert.Equal(6, mesh.normals.Length);
		Vector3[] line = gun.GetComponent<LineRenderer>().Points;
		Assert.Equal(3, line.Length);
		Assert.Equal(5.5f, line[2].y, 3);

		mirror.active = ceiling.active = false;
		wall.active = true;
		Frames(1);
		// Going back to a single wall shrinks the vertex array to four.
		Assert.Equal(4, mesh.vertices.Length);
		mirror.active = ceiling.active = true;
		wall.active = false;
		Frames(1);
		ceiling.active = false;
		Frames(1);
		// With a mirror and nothing beyond it, the second quad's six indices are zero, so that
		// quad covers no area.
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0, 0, 0, 0, 0, 0, 0 }, mesh.triangles);

		mirror.active = false;
		Frames(1);
		Assert.Equal(new Vector3(100, 0.05f, 0), mesh.vertices[2]);
		// With no hit, the strip ends 100 out. Mesh vertices stay local at z 0, while the
		// LineRenderer point lies at Scenes.Z.
		Assert.Equal(new Vector3(100, 0.05f, Scenes.Z), gun.GetComponent<LineRenderer>().Points[1]);

		mirror.active = true;
		Mirror(5, 6);
		Box("wallbox", 12, 6, null, 0, 1, 4);
		Frames(1);
		// Two mirrors and a wall give two turns, and each turn adds two vertices and a quad that
		// shares the previous pair.
		Assert.Equal(new[] { 0, 1, 2, 2, 3, 0, 2, 3, 4, 4, 5, 2, 5, 6, 7, 7, 4, 5 }, mesh.triangles);
		Assert.Equal(0.05f, mesh.vertices[2].y, 3);
		Assert.InRange(mesh.vertices[5].y, 5.5f, 6f);
		Assert.Equal(11.5f, mesh.vertices[6].x, 3);
		// The third leg ends at the wall face, 12 − 0.5, and every normal faces −z.
		Assert.All(mesh.normals, n => Assert.Equal(-1f, n.z, 3));

		gun.transform.parent.rotation = Quaternion.Euler(0, 0, 90);
		gun.transform.parent.position = new Vector3(-20, 0, Scenes.Z);
		Box("roof", -20, 9, null, 0, 4, 1);
		Frames(1);
		// After the root is turned 90 degrees, vertices keep their ±0.05 local y, so the strip is
		// built in the emitter's rotated frame.
		Assert.Equal(0.05f, mesh.vertices[2].y, 3);
		Assert.Equal(-0.05f, mesh.vertices[3].y, 3);
	}

	/// <summary>
	/// Fills the fields both lock types share. The three optional sound fields are set only when T
	/// declares them, because GetField returns null otherwise.
	/// </summary>
	static GameObject Lock<T>(LaserGunImproved gun) where T : MonoBehaviour, new()
	{
		GameObject root = Make("lock", 6, 1, null, typeof(Animation), typeof(T));
		T script = root.GetComponent<T>();
		typeof(T).GetField("Laser_Gun_Script").SetValue(script, gun);
		typeof(T).GetField("Emiter").SetValue(script, root.AddComponent<ParticleEmitter>());
		Sounds(script, "Laser_touch_lense");
		foreach (string f in new[] { "Laser_Lock_Open", "Gravi_Def", "Gravi_Def_OFF" })
			if (typeof(T).GetField(f) != null) typeof(T).GetField(f).SetValue(script, Sounds(1)[0]);
		return root;
	}

	[Fact]
	public void LaserLocksOpenWhenTheBeamStaysHalfASecond()
	{
		MainScript main = Level(1);
		LaserGunImproved gun = Laser<LaserGunImproved>("LaserGunLR").GetComponent<LaserGunImproved>();
		GameObject lens = Box("lens", 5, 0, "Lens", 0, 1, 1);
		Box("backstop", 9, 0, null, 0, 1, 4);
		lens.active = false;
		GameObject panelLock = Lock<LaserLockAutoOpenPanelDown>(gun);
		LaserLockAutoOpenPanelDown script = panelLock.GetComponent<LaserLockAutoOpenPanelDown>();
		script.open_panel = Make("panel", 6, 3, null, typeof(Rigidbody)).transform;
		script.open_panel.rigidbody.isKinematic = true;
		Frames(2);

		lens.active = true;
		Frames(2);
		Assert.True(script.Emiter.emit);
		Assert.Equal(1, Playing(script.Laser_touch_lense_001, script.Laser_touch_lense_002, script.Laser_touch_lense_003));
		// When the beam reaches the lens, the lock starts emitting, plays one touch sound and
		// scores 200.
		Assert.Equal(200, Global.TotalScore);
		lens.active = false;
		Frames(25);
		Assert.False(script.Emiter.emit);
		// Losing the beam for 25 frames stops the emitter without releasing the panel.
		Assert.True(script.open_panel.rigidbody.isKinematic);

		lens.active = true;
		Frames(27);
		// Holding the beam for 27 frames, more than 25 steps of 0.02, opens the lock. That scores
		// 200 for the new touch plus 500 for the opening.
		Assert.Equal(200 + 200 + 500, Global.TotalScore);
		Assert.True(panelLock.animation.isPlaying && script.Laser_Lock_Open.isPlaying);
		Assert.False(script.open_panel.rigidbody.isKinematic);
		Frames(2);
		// Two frames after opening, the freed panel falls faster than 0.6.
		Assert.True(script.open_panel.rigidbody.velocity.y < -0.4f * 1.5f);
		// After opening, the emitter stays on every frame, and further frames add no score.
		for (int i = 0; i < 30; i++)
		{
			Frames(1);
			Assert.True(script.Emiter.emit);
		}
		Assert.Equal(900, Global.TotalScore);
		main.targettouchflag = true;
		Frames(25);
		Assert.Equal(900, Global.TotalScore);

		GameObject fieldLock = Lock<LaserLockDisableGraviDef>(gun);
		LaserLockDisableGraviDef field = fieldLock.GetComponent<LaserLockDisableGraviDef>();
		field.ForceFieldEmitter = Make("field", 0, 0, null, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		field.ForceFieldEmitter.emit = true;
		field.colliderFF = Make("fieldbox", 0, 0, null, typeof(BoxCollider));
		field.Gravi_Def.Play();
		Frames(27);
		// A second lock on the same beam, LaserLockDisableGraviDef, scores 500 after 27 frames. It
		// switches off the field emitter, the field collider object and Gravi_Def, then plays
		// Gravi_Def_OFF and its animation.
		Assert.Equal(1400, Global.TotalScore);
		Assert.False(field.ForceFieldEmitter.emit || field.colliderFF.active || field.Gravi_Def.isPlaying);
		Assert.True(field.Gravi_Def_OFF.isPlaying && fieldLock.animation.isPlaying);
	}

	[Fact]
	public void LaserRocketLaunchesOnTheFuseAndBurstsOnAButton()
	{
		Level(1);
		LaserGunImproved gun = Laser<LaserGunImproved>("LaserGunLR").GetComponent<LaserGunImproved>();
		GameObject rocket = Make("rocket", 20, 0, "Rocket", typeof(Rigidbody), typeof(BoxCollider), typeof(RocketFromLaser));
		rocket.rigidbody.isKinematic = true;
		RocketFromLaser script = rocket.GetComponent<RocketFromLaser>();
		script.LaserGunImproved_Script = gun;
		script.Rocket = rocket;
		script.Flame = Make("flame", 20, 0, null);
		script.Flame.active = false;
		script.FireWorkPrefab = EngineHost.MakePrefab(Make("firework", 0, 0, null, typeof(FireWorks)));
		AudioSource[] launch = Sounds(script, "Rocket"), fire = Sounds(script, "FireWork_Explosion");
		Frames(2);
		// Before any beam reaches a Fitil box, the rocket has not launched.
		Assert.False(script.rocketlaunhed);
		Mirror(5, 0);
		Box("fuse", 5, 6, "Fitil", 0, 4, 1);
		Frames(2);
		Assert.Equal(500, Global.TotalScore);
		Assert.True(script.Flame.active);
		// The beam, turned by the mirror onto the Fitil box, launches the rocket: it scores 500,
		// shows the flame and plays one launch sound.
		Assert.Equal(1, Playing(launch));
		Frames(1);
		Assert.False(rocket.rigidbody.isKinematic);
		// A frame later the rocket is dynamic and rising.
		Assert.True(rocket.rigidbody.velocity.y > 0);
		Touch(rocket, Make("button", 20, 9, "Button", typeof(BoxCollider)), 0, 1);
		// Touching a Button-tagged object adds 800, stops the launch sounds and plays one
		// explosion sound.
		Assert.Equal(1300, Global.TotalScore);
		Assert.Equal(0, Playing(launch));
		Assert.Equal(1, Playing(fire));
		Assert.NotNull(Find("firework"));
		Frames(1);
		// The rocket object is destroyed on the next frame, which Unity's == null reports.
		Assert.True(rocket == null);
	}
}

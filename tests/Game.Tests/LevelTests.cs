/*
 * Plays whole levels through the host. It covers loading with stored prefs, aiming and firing the
 * active cannon, switching cannons by touching them with a dummy, target hits and result panels,
 * the result and pause buttons, camera limits, and per-root scoring. Dummies collects launched
 * dummies as parentless objects tagged Doll. MousePoint moves the mouse and returns where the
 * camera ray through it meets the Scenes.Z plane.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Only parentless Doll objects are counted.
	/// </summary>
	static GameObject[] Dummies() { return EngineHost.Objects.Where(g => g.tag == "Doll" && g.transform.parent == null).ToArray(); }

	static Vector3 MousePoint(float x, float y)
	{
		EngineHost.SetMouse(x, y);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float d;
		// The plane's normal is +z and it passes through z = Scenes.Z; the hit distance d gives
		// the world point under the cursor.
		new Plane(Vector3.forward, new Vector3(0, 0, Scenes.Z)).Raycast(ray, out d);
		return ray.GetPoint(d);
	}

	[Fact]
	public void EnteringALevelRestoresTheScoreAndAppliesTheSettings()
	{
		PlayerPrefs.SetInt("FirstLaunch", 1);
		PlayerPrefs.SetInt("ScoreInLevel_004", 1234);
		PlayerPrefs.SetInt("Levelavalable", 3);
		PlayerPrefs.SetFloat("SoundVolume", 0.5f);
		PlayerPrefs.SetFloat("MusicVolume", 0.25f);
		PlayerPrefs.SetString("Player", "Fastest");
		PlayerPrefs.SetInt("Vsync", 1);
		Level(5);
		// Scene 5 restores the score saved under ScoreInLevel_004 and raises Levelavalable from 3
		// to 5. The stored volumes and the Fastest quality are applied, and Fastest also means no
		// vsync, vertex-lit rendering and no glow.
		Assert.Equal(1234, Global.TotalScore);
		Assert.Equal(5, PlayerPrefs.GetInt("Levelavalable"));
		Assert.Equal(0.5f, Find("SFX_Gun").GetComponent<AudioSource>().volume);
		Assert.Equal(0.25f, Find("Menu_Music").GetComponent<AudioSource>().volume);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(RenderingPath.VertexLit, Camera.main.renderingPath);
		Assert.False(Camera.main.GetComponent<GlowEffect>().enabled);

		PlayerPrefs.SetInt("Levelavalable", 9);
		Level(2);
		Assert.Equal(9, PlayerPrefs.GetInt("Levelavalable"));
		// A stored Levelavalable of 9 is not lowered by entering scene 2, and no saved score gives
		// 0.
		Assert.Equal(0, Global.TotalScore);
	}

	[Fact]
	public void TheBarrelAimsAtTheMouse()
	{
		MainScript main = Level(1);
		Pushka_script gun = main.PushkaScript;
		Vector3 aim = MousePoint(900, 700) - gun.transform.position;
		Frames(60);
		float z = gun.transform.rotation.eulerAngles.z;
		// The barrel's z angle is atan2(x, y) of the aim, measured from +y toward +x.
		Assert.Equal((float)(System.Math.Atan2(aim.x, aim.y) * 180 / System.Math.PI), z, 2);
		Assert.Equal(new Vector3(Mathf.Sin(z * Mathf.Deg2Rad), Mathf.Cos(z * Mathf.Deg2Rad), 0), gun.ShootingVector);
		Assert.Equal(gun.transform.position + gun.ShootingVector * 2.5f, gun.RagdollStartPosition);
		Assert.Equal(gun.transform.position + gun.ShootingVector * 2f, gun.ExplosionStartPosition);
		// This aim yields a finalforce of 15.38485, which fills StraightBar completely.
		Assert.Equal(15.38485f, gun.finalforce);
		Assert.Equal(1f, Find("StraightBar").GetComponent<UIProgressBar>().Value, 4);
		// The gear shesternya_02 turns 1.6 times the barrel angle, wrapped at 360.
		Assert.Equal(z * 1.6f % 360, Find("shesternya_02").transform.rotation.eulerAngles.z, 2);

		MousePoint(235, 252);
		Frames(60);
		Assert.True(gun.transform.rotation.eulerAngles.z > 270);
		Assert.True(gun.finalforce < 15.38485f);
		// A low-left aim wraps past 270 and lowers the force, and the bar shows the force as a
		// fraction of 15.38485.
		Assert.Equal(gun.finalforce / 15.38485f, Find("StraightBar").GetComponent<UIProgressBar>().Value, 4);
	}

	[Fact]
	public void FiringLaunchesADummyKeepsFourteenAndNotInsideTheWindow()
	{
		MainScript main = Level(1);
		Pushka_script gun = main.PushkaScript;
		MousePoint(900, 700);
		Frames(60);
		Key(KeyCode.Mouse0);
		Assert.Equal(1, Playing(Find("SFX_Gun").GetComponents<AudioSource>()));
		Assert.Equal(gun.ShootingVector.y * 100, main.shoot_explosion.GetComponent<Detonator>().upwardsBias, 3);
		// The explosion's upward and forward biases are ShootingVector times 100, and it is placed
		// at ExplosionStartPosition.
		Assert.Equal(gun.ShootingVector.x * 100, Find("explosion").GetComponent<Detonator>().forwardBias, 3);
		Assert.Equal(gun.ExplosionStartPosition, Find("explosion").transform.position);
		GameObject first = Dummies().Single();
		Near(gun.ShootingVector * gun.finalforce * gun.shootForce * 0.02f, first.rigidbody.velocity);
		// One step after firing, the dummy has velocity ShootingVector · finalforce · shootForce ·
		// 0.02 and has moved one step from RagdollStartPosition.
		Near(gun.RagdollStartPosition + first.rigidbody.velocity * 0.02f, first.transform.position);
		Assert.Equal("1", Text("DollCountText"));

		for (int i = 0; i < 14; i++) Key(KeyCode.Mouse0);
		Assert.Equal(14, Dummies().Length);
		Assert.True(first == null);
		// After fourteen more shots, 14 dummies remain and the first is destroyed, while the
		// counter shows all 15 launched.
		Assert.Equal("15", Text("DollCountText"));

		MousePoint(40, 10);
		Frames(60);
		Key(KeyCode.Mouse0);
		// Aiming at (40, 10) falls outside the firing window, so the shot is refused and the count
		// stays at 15.
		Assert.Equal("15", Text("DollCountText"));
	}

	[Fact]
	public void ADummyOnAnotherCannonMakesItTheActiveOne()
	{
		MainScript main = Level(1);
		GameObject second = GameObject.Find("secondpushka/stvol");
		Touch(second, Dummy(14, 5), 0, 1);
		Frames(2);
		// A dummy on secondpushka's stvol makes it player 2 within two frames. It becomes
		// PushkaScript, its first effect emits and one change sound plays, and 26 frames later its
		// second effect is off.
		Assert.Equal(2, main.whoisplayer);
		Assert.Same(second.GetComponent<secondpuskascript>(), main.PushkaScript);
		Assert.True(second.GetComponent<Pushka_script>().GunEffect_001.emit);
		Assert.Equal(1, Playing(Find("SFX_GunChange").GetComponents<AudioSource>()));
		Frames(26);
		Assert.False(second.GetComponent<Pushka_script>().GunEffect_002.emit);

		Quaternion first = GameObject.Find("pushka/stvol").transform.rotation;
		MousePoint(100, 700);
		Frames(30);
		// While another cannon is active, the first cannon's barrel ignores the mouse.
		Assert.Equal(first, GameObject.Find("pushka/stvol").transform.rotation);
		Assert.NotEqual(Quaternion.Euler(0, 180, 0), second.transform.rotation);

		Touch(GameObject.Find("pushka/stvol"), Dummy(2, 5), 0, 1);
		Frames(2);
		Assert.Equal(1, main.whoisplayer);
		// Touching the first cannon again switches back to player 1.
		Assert.True(main.PushkaScript.GunEffect_001.emit);
		Touch(GameObject.Find("thirdpushka/stvol"), Dummy(22, 10), 0, 1);
		Frames(1);
		Assert.IsType<thirdpuskascript>(main.PushkaScript);
		Touch(GameObject.Find("fourthpushka/stvol"), Dummy(30, 6), 0, 1);
		Frames(1);
		// The third and fourth cannons switch in the same way, each after one frame.
		Assert.IsType<fourthpushkascript>(main.PushkaScript);
	}

	[Fact]
	public void HittingTheTargetShowsTheResultAndTheBonus()
	{
		Global.RestartButtonPressedTimes = 2;
		MainScript main = Level(1);
		Key(KeyCode.Mouse0);
		Key(KeyCode.Mouse0);
		Frames(100);
		GameObject target = Find("target"), dummy = Dummies().Last();
		Touch(target, dummy, 0, 1);
		Assert.Equal(10f, target.rigidbody.mass);
		Assert.Equal(1, Playing(Find("SFX_Target").GetComponents<AudioSource>()));
		Assert.True(main.targettouchflag);
		Assert.Equal(0, main.UI_Panel_Manager.Shown);
		Frames(1);
		// The result text uses the two dummies fired and the restart count that was set before
		// loading.
		Assert.Equal("launched on 2 dummies", Text("DummyLaunched"));
		Assert.Equal("restart button has been pressed 2 times", Text("RestartButtonPressed"));
		Assert.Equal("You time = 00:03", Text("YouTime"));
		Assert.Equal("Score Bonus = 7000", Text("Bonus"));
		Touch(Find("head"), target, 0, 1);
		// After the hit, touching a head to the target adds nothing.
		Assert.Equal(0, Global.TotalScore);

		Global.RestartButtonPressedTimes = 0;
		main = Level(30);
		Key(KeyCode.Mouse0);
		target = Find("target");
		Touch(target, Dummies().Last(), 0, 1);
		Frames(1);
		Assert.Equal(5, main.UI_Panel_Manager.Shown);
		// Level 30 shows panel 5 and a bonus of 19500. Once the panel is dismissed, another hit
		// brings no panel back.
		Assert.Equal("Score Bonus = 19500", main.Bonus.GetComponent<SpriteText>().Text);
		main.UI_Panel_Manager.Dismiss();
		Touch(target, Dummies().Last(), 0, 1);
		Assert.Equal(-1, main.UI_Panel_Manager.Shown);
	}

	[Fact]
	public void ARigidTargetReleasesItsJointOnTheFirstHit()
	{
		MainScript main = Level(3);
		GameObject target = Make("targetrb", 20, 3, null, typeof(Rigidbody), typeof(BoxCollider), typeof(Targetrbscript));
		Sounds(target.GetComponent<Targetrbscript>(), "Target");
		GameObject holder = Make("holder", 20, 5, null, typeof(CharacterJoint), typeof(removejoint));
		Frames(1);
		Touch(target, Dummy(20, 3), 0, 1);
		// On its first hit, Targetrbscript tags itself Target, sets targettouchflag and shows
		// panel 0.
		Assert.Equal("Target", target.tag);
		Assert.True(main.targettouchflag);
		Assert.Equal(0, main.UI_Panel_Manager.Shown);
		Assert.NotNull(holder.GetComponent<CharacterJoint>());
		Frames(1);
		// removejoint removes the holder's CharacterJoint one frame after the hit.
		Assert.Null(holder.GetComponent<CharacterJoint>());
		Assert.Equal(Scenes.Z, target.transform.position.z);
	}

	[Fact]
	public void ResultButtonsStoreTheScoreAndLoadTheNextLevelWithoutFiring()
	{
		MainScript main = Level(1);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Frames(1);
		Global.TotalScore = 100;
		Click("RepeatButton");
		Assert.Null((object)main.instanceRagdoll);
		Assert.Equal(1, Global.RestartButtonPressedTimes);
		Assert.Equal(1, EngineHost.LoadedLevel);
		// Repeat drops the ragdoll reference, counts one restart and reloads scene 1 with a fresh
		// MainScript.
		Assert.NotSame(main, Find("MainScriptObject").GetComponent<MainScript>());

		main = Level(1);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Frames(1);
		Click("NextLevelButton");
		Assert.Null((object)main.instanceRagdoll);
		// NextLevel saves the score plus 10000 − 1000 + 5000, clears the restart count and loads
		// scene 2 with the menu music kept.
		Assert.Equal(100 + 10000 - 1000 + 5000, PlayerPrefs.GetInt("ScoreInLevel_001"));
		Assert.Equal(0, Global.RestartButtonPressedTimes);
		Assert.Equal(2, EngineHost.LoadedLevel);
		Assert.NotNull(Find("Menu_Music"));

		main = Level(2);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Frames(1);
		Global.TotalScore = 50;
		Click("MainMenuButton");
		Assert.Null((object)main.instanceRagdoll);
		// From level 2, MainMenu saves 50 + 20000 and sets Levelavalable to 3. It returns to scene
		// 0 with exactly one Menu_Music.
		Assert.Equal(50 + 20000, PlayerPrefs.GetInt("ScoreInLevel_002"));
		Assert.Equal(3, PlayerPrefs.GetInt("Levelavalable"));
		Assert.Equal(0, EngineHost.LoadedLevel);
		Assert.Single(EngineHost.Objects, g => g.name == "Menu_Music");
		Level(1);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Frames(1);
		Click("MainMenuButton");
		// The same button in level 1 leaves Levelavalable at 3 rather than lowering it.
		Assert.Equal(3, PlayerPrefs.GetInt("Levelavalable"));

		main = Level(30);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Frames(1);
		Global.TotalScore = 0;
		Click("StatsButton");
		// StatsButton in level 30 sets the score from 0 to 20000.
		Assert.Equal(20000, Global.TotalScore);
		Assert.Null((object)main.instanceRagdoll);
	}

	[Fact]
	public void EscapePausesUntilResumedAndItsButtonsLeave()
	{
		MainScript main = Level(1);
		Key(KeyCode.Escape);
		Assert.Equal(1, main.UI_Panel_Manager.Shown);
		Assert.Equal(0f, Time.timeScale);
		// Escape shows panel 1 and freezes time, and while paused a click launches nothing.
		Key(KeyCode.Mouse0);
		Assert.Empty(Dummies());
		Click("ResumeButton");
		Assert.Equal(-1, main.UI_Panel_Manager.Shown);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Dummies());
		Key(KeyCode.Mouse0);
		// Resume hides the panel and restores time, and the next click fires one dummy.
		Assert.Single(Dummies());

		Key(KeyCode.Escape);
		Click("PauseMainMenuButton");
		Assert.Equal(0, EngineHost.LoadedLevel);
		Assert.Equal(1f, Time.timeScale);
		// PauseMainMenuButton loads the menu, restores timeScale 1 and leaves one Menu_Music.
		Assert.Single(EngineHost.Objects, g => g.name == "Menu_Music");

		main = Level(1);
		Touch(Find("target"), Dummy(26, 3), 0, 1);
		Key(KeyCode.Escape);
		// After a target hit, Escape keeps the result panel 0 shown. Bringing in panel 1 by hand
		// lets PauseQuitButton end the host.
		Assert.Equal(0, main.UI_Panel_Manager.Shown);
		main.UI_Panel_Manager.BringIn(1);
		Click("PauseQuitButton");
		Assert.True(EngineHost.Ended);
	}

	[Fact]
	public void TheCamerasScrollCentreAndFollowInsideTheirBoxes()
	{
		MainScript main = Level(1);
		Transform cam = Camera.main.transform;
		Key(KeyCode.RightArrow, 10);
		// The camera scrolls 10 units per second: 10 frames from x 12 give 12 + 10 · 10 · 0.02 =
		// 14.
		Assert.Equal(12 + 10 * 10 * 0.02f, cam.position.x, 3);
		Key(KeyCode.D, 200);
		Assert.Equal(34.51f, cam.position.x);
		Key(KeyCode.S, 100);
		// Longer presses clamp the camera at x 34.51 and y 2.821145.
		Assert.Equal(2.821145f, cam.position.y);
		Key(KeyCode.W, 2);
		Assert.Equal(2.821145f + 2 * 10 * 0.02f, cam.position.y, 3);
		Key(KeyCode.Mouse1);
		// Mouse1 recentres the camera at (2, 4, −40).
		Assert.Equal(new Vector3(2, 4, -40), cam.position);
		Key(KeyCode.LeftArrow, 100);
		Key(KeyCode.UpArrow, 200);
		// The left and top limits are −1.013053 and 22.81.
		Assert.Equal(new Vector3(-1.013053f, 22.81f, -40), cam.position);

		Transform follow = Find("RagdollCamera").transform;
		Key(KeyCode.Mouse0);
		GameObject dummy = Dummies().Last();
		Assert.Equal(new Vector3(dummy.transform.position.x, dummy.transform.position.y, -40), follow.position);
		dummy.transform.position = new Vector3(80, -10, Scenes.Z);
		Frames(1);
		// RagdollCamera follows the newest dummy at z −40. When the dummy is moved to (80, −10),
		// the camera clamps at (67, −2.622036).
		Assert.Equal(new Vector3(67, -2.622036f, -40), follow.position);
	}

	[Fact]
	public void DummyPartsScoreByTheTouchedRootsTag()
	{
		MainScript main = Level(1);
		Key(KeyCode.Mouse0);
		GameObject head = Find("head"), arm = Find("arm"), elbow = Find("elbow");
		GameObject pushka = GameObject.Find("pushka/stvol"), portal = Make("portal", 5, 5, "PortalIn", typeof(BoxCollider));
		Touch(head, pushka, 0, 1);
		Touch(head, pushka, 0, 1);
		// Touching pushka's stvol with the head scores 100, and repeating the same touch adds
		// nothing.
		Assert.Equal(100, Global.TotalScore);
		Touch(arm, portal, 0, 1);
		Touch(arm, portal, 0, 1);
		Assert.Equal(100 + 400, Global.TotalScore);
		Touch(elbow, Make("tnt", 5, 5, "TNT", typeof(BoxCollider)), 0, 1);
		Touch(arm, GameObject.Find("secondpushka/stvol"), 0, 1);
		// After the portal's 400, TNT adds 250 and secondpushka's stvol adds 80.
		Assert.Equal(500 + 250 + 80, Global.TotalScore);
		Touch(head, Make("mirror", 5, 5, "MirrorScore", typeof(BoxCollider)), 0, 1);
		Touch(head, Make("spring", 5, 5, "SpringUp", typeof(BoxCollider)), 0, 1);
		Touch(head, Make("gear", 5, 5, "woodshesternya", typeof(BoxCollider)), 0, 1);
		// MirrorScore adds 25, SpringUp 300 and woodshesternya 25.
		Assert.Equal(830 + 25 + 300 + 25, Global.TotalScore);
		Touch(elbow, Find("target"), 0, 1);
		// The target adds 500.
		Assert.Equal(1180 + 500, Global.TotalScore);

		Touch(head, portal, 0, 1);
		Touch(arm, Find("target"), 0, 1);
		// Once the target has been hit, these further touches add nothing.
		Assert.Equal(1680, Global.TotalScore);
	}
}

/*
 * Exercises the panel and lift button scripts by building bare objects in level 1, wiring their
 * public fields directly or by reflection, then driving them with simulated touches and frame
 * steps. The checks cover score, animations, sounds and rigidbody motion. Button and Panel build a
 * pressable object and a kinematic panel. LiftButton hangs a button under an inactive animated
 * root. Guide places the rotated markers that the lift scripts move toward. GameTest resets the
 * engine and the score for every test, so score totals count from zero within one test.
 */
using UnityEngine;
using Xunit;

public class ButtonTests : GameTest
{
	/// <summary>
	/// The Animation and BoxCollider are added before T, so both already exist on the object when
	/// the script is attached.
	/// </summary>
	static GameObject Button<T>(float x, float y) where T : MonoBehaviour, new()
	{
		return Make(typeof(T).Name, x, y, null, typeof(Animation), typeof(BoxCollider), typeof(T));
	}

	/// <summary>
	/// The panel starts kinematic so that a press which releases it shows up as isKinematic turning
	/// false.
	/// </summary>
	static GameObject Panel() { GameObject p = Make("panel", 3, 3, null, typeof(Rigidbody)); p.rigidbody.isKinematic = true; return p; }

	[Fact]
	public void PanelButtonsFreeThePanelOnceAndTheAutoOnePushesIt()
	{
		Level(1);
		GameObject button = Button<button_open_panel>(1, 1), panel = Panel();
		button.GetComponent<button_open_panel>().open_panel = panel.transform;
		// The first dummy touch must start the animation and free the panel. After the animation
		// is stopped, a second touch must not restart it, so the button acts only once.
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.True(button.animation.isPlaying);
		Assert.False(panel.rigidbody.isKinematic);
		button.animation.Stop();
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.False(button.animation.isPlaying);

		GameObject auto = Button<button_auto_open_panel_down>(1, 1);
		panel = Panel();
		button_auto_open_panel_down script = auto.GetComponent<button_auto_open_panel_down>();
		script.open_panel = panel.transform;
		// Fills Button_001 to Button_003 with fresh sources; exactly one of the three should play
		// on a press.
		AudioSource[] s = Sounds(script, "Button");
		Frames(1);
		// Without a touch, a frame leaves the panel at rest.
		Assert.Equal(Vector3.zero, panel.rigidbody.velocity);
		Touch(auto, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.Equal(1, Playing(s));
		Assert.False(panel.rigidbody.isKinematic);
		Frames(1);
		// One frame after the press, the downward speed is 20 · 0.02 = 0.4, one 0.02 step of a
		// constant push of 20.
		Near(new Vector3(0, -20 * 0.02f, 0), panel.rigidbody.velocity);
		Frames(60);
		Vector3 v = panel.rigidbody.velocity;
		// After 61 frames in all, the speed is between 49 and 51 steps' worth, so the push has run
		// about 50 frames. Five more frames must leave the velocity exactly unchanged.
		Assert.InRange(v.y, -20 * 0.02f * 51, -20 * 0.02f * 49);
		Frames(5);
		Assert.Equal(v, panel.rigidbody.velocity);
		Touch(auto, Dummy(1, 2), 0, 1);
		// The second press adds nothing to the 500 from the first.
		Assert.Equal(500, Global.TotalScore);
	}

	/// <summary>
	/// The root is deactivated before the button script is added, so the script does not start
	/// until the test activates it. Fields are set by name through reflection. A field name that T
	/// lacks makes GetField return null, and SetValue then throws.
	/// </summary>
	static GameObject LiftButton<T>(string side, GameObject lift, string guideField, GameObject guide, string soundField) where T : MonoBehaviour, new()
	{
		GameObject root = Make("pannel_with_button_up_down_anim_" + side, 0, 0, null, typeof(Animation));
		root.active = false;
		GameObject button = Make("button", 0, 0, null, typeof(BoxCollider));
		button.transform.parent = root.transform;
		T script = button.AddComponent<T>();
		typeof(T).GetField("lift_panel").SetValue(script, lift.transform);
		typeof(T).GetField(guideField).SetValue(script, guide.transform);
		Sounds(script, "Button");
		typeof(T).GetField(soundField).SetValue(script, Sounds(1)[0]);
		return button;
	}

	static GameObject Guide(float x, float y, float ex, float ey)
	{
		GameObject g = Make("guide", x, y, null);
		g.transform.rotation = Quaternion.Euler(ex, ey, 0);
		return g;
	}

	[Fact]
	public void LiftButtonsMoveTheLiftToItsGuideAndResetTheOpposite()
	{
		MainScript main = Level(1);
		GameObject lift = Make("lift", 5, 0, null, typeof(BoxCollider));
		GameObject up = LiftButton<button_lift_up>("Up", lift, "Upper_napr", Guide(5, 1, 90, 0), "Lift_Up");
		GameObject down = LiftButton<button_lift_down>("Down", lift, "Lower_napr", Guide(5, -1, 90, 0), "Lift_Down");
		GameObject left = LiftButton<button_lift_left>("Left", lift, "Left_napr", Guide(4, 0, 0, 90), "Lift_Down");
		GameObject right = LiftButton<button_lift_right>("Right", lift, "Right_napr", Guide(6, 0, 0, 90), "Lift_Up");
		// All four roots are activated only after every field is wired.
		foreach (GameObject b in new[] { up, down, left, right }) b.transform.parent.gameObject.active = true;
		Frames(1);
		button_lift_up upScript = up.GetComponent<button_lift_up>();
		button_lift_down downScript = down.GetComponent<button_lift_down>();

		// Pressing up scores 500 and plays the root animation, one Button sound and Lift_Up.
		Touch(up, Dummy(5, 1), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.True(up.transform.root.animation.isPlaying);
		Assert.Equal(1, Playing(upScript.Button_001, upScript.Button_002, upScript.Button_003));
		Assert.True(upScript.Lift_Up.isPlaying);
		Frames(5);
		// After five frames the lift is at y 0.5, halfway from 0 to the guide at 1, which is 0.1
		// per frame.
		Assert.Equal(0.5f, lift.transform.position.y, 3);
		Frames(10);
		Assert.InRange(lift.transform.position.y, 1f, 1.1f);
		// By 15 frames the lift sits at the guide and Lift_Up has stopped; pressing up again
		// scores nothing.
		Assert.False(upScript.Lift_Up.isPlaying);
		Touch(up, Dummy(5, 1), 0, 1);
		Assert.Equal(500, Global.TotalScore);

		// With targettouchflag set, down still moves the lift but scores nothing. It also sets the
		// up button's push_the_button, clears its move_panel and plays its root's "Up" clip.
		main.targettouchflag = true;
		Touch(down, Dummy(5, 1), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.True(upScript.push_the_button);
		Assert.False(upScript.move_panel);
		Assert.True(up.transform.root.animation.IsPlaying("Up"));
		Assert.True(downScript.Lift_Down.isPlaying);
		// Thirty frames cover the two-unit trip from y 1 to −1.
		Frames(30);
		Assert.InRange(lift.transform.position.y, -1.1f, -1f);

		main.targettouchflag = false;
		// With the flag cleared, right and then left each score 500, which makes 1500 together
		// with the first up press. Pressing left also sets push_the_button on the right button.
		Touch(right, Dummy(5, 1), 0, 1);
		Frames(15);
		Assert.InRange(lift.transform.position.x, 6f, 6.1f);
		Touch(left, Dummy(5, 1), 0, 1);
		Assert.True(right.GetComponent<button_lift_right>().push_the_button);
		Frames(30);
		Assert.InRange(lift.transform.position.x, 3.9f, 4f);
		Assert.Equal(1500, Global.TotalScore);
	}

	[Fact]
	public void LiftPanelsShuttleAndCarryTheirLoad()
	{
		MainScript main = Level(1);
		GameObject lift = Make("lift", 0, 0, null, typeof(BoxCollider), typeof(LiftPanelScore));
		LiftPanelUpDown updown = Make("shuttle", 0, 0, null, typeof(LiftPanelUpDown)).GetComponent<LiftPanelUpDown>();
		updown.lift_panel = lift.transform;
		updown.Upper_napr = Guide(0, 1, 90, 0).transform;
		updown.Lower_napr = Guide(0, -1, 90, 0).transform;
		GameObject gun = Make("gun", 0, 3, null, typeof(GunOnLift));
		gun.GetComponent<GunOnLift>().LiftPanel = lift.transform;
		GameObject fixedPanel = Make("fixed", 7, 7, null, typeof(fixedpanel));
		// LiftPanelUpDown heads for Upper_napr first, and GunOnLift keeps the gun its starting 3
		// units above the lift.
		Frames(10);
		Assert.InRange(lift.transform.position.y, 0.99f, 1.01f);
		Assert.InRange(gun.transform.position.y - lift.transform.position.y, 2.89f, 3.11f);
		Frames(20);
		// Twenty more frames bring the lift to the lower guide; 12 frames after that it is already
		// back above −0.9.
		Assert.InRange(lift.transform.position.y, -1.11f, -0.89f);
		Frames(12);
		Assert.True(lift.transform.position.y > -0.9f);

		fixedPanel.transform.position = new Vector3(1, 1, 1);
		Frames(1);
		// fixedpanel puts itself back at (7, 7) on the Scenes.Z plane within one frame of being
		// moved.
		Assert.Equal(new Vector3(7, 7, Scenes.Z), fixedPanel.transform.position);

		LiftPanelLeftRight leftright = Make("shuttle", 0, 0, null, typeof(LiftPanelLeftRight)).GetComponent<LiftPanelLeftRight>();
		GameObject cage = Make("cage", 0, 0, null);
		leftright.lift_panel = cage.transform;
		leftright.Right_napr = Guide(1, 0, 0, 90).transform;
		leftright.Left_napr = Guide(-1, 0, 0, 90).transform;
		// LiftPanelLeftRight does the same along x, going to Right_napr first.
		Frames(10);
		Assert.InRange(cage.transform.position.x, 0.99f, 1.01f);
		Frames(20);
		Assert.InRange(cage.transform.position.x, -1.11f, -0.89f);

		GameObject dummy = Dummy(0, 1);
		int before = Global.TotalScore;
		Touch(lift, dummy, 0, 1);
		Frames(3);
		// A single touch followed by three frames adds 3, one point per frame; once
		// targettouchflag is set, the count stops.
		Assert.Equal(before + 3, Global.TotalScore);
		main.targettouchflag = true;
		Frames(3);
		Assert.Equal(before + 3, Global.TotalScore);
	}
}

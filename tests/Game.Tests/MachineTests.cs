/*
 * Tests for in-level machine buttons: burner, gravity-field shutdown, weight dispenser, engines
 * and the cart push zone. Each test builds its objects with the GameTest helpers, wires the
 * script's public fields by hand, then drives it with touches and frame steps. Each test checks
 * score, sounds, animation and physics state at set frame counts. The score counts in steps of 500
 * per accepted press, so an unchanged total shows that a repeated touch was ignored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MachineTests : GameTest
{
	/// <summary>
	/// Builds an object at (1, 1) holding an Animation, a BoxCollider and the button script T. The
	/// Animation is there because the assertions read the "Up" and "Down" clips or isPlaying.
	/// </summary>
	static GameObject Button<T>() where T : MonoBehaviour, new()
	{
		return Make(typeof(T).Name, 1, 1, null, typeof(Animation), typeof(BoxCollider), typeof(T));
	}

	/// <summary>
	/// Yields the ParticleEmitter itself rather than its object, so it can be assigned straight to
	/// the scripts' emitter fields.
	/// </summary>
	static ParticleEmitter Emitter() { return Make("emitter", 0, 0, null, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>(); }

	[Fact]
	public void BurnerBurnsForItsTimeThenRearms()
	{
		// Every test starts from Level(1) so that Global.TotalScore and the level's main script
		// are in place before the button is built.
		Level(1);
		GameObject button = Button<button_burner>();
		button_burner burner = button.GetComponent<button_burner>();
		AudioSource[] clicks = Sounds(burner, "Button"), flames = Sounds(burner, "Burner");
		burner.FlameAndCollider = Make("flame", 1, 2, null, typeof(BoxCollider));
		// The flame starts inactive, so the later active check proves that the press switched it
		// on.
		burner.FlameAndCollider.SetActiveRecursively(false);
		burner.LeftCore = Emitter();
		burner.RightCore = Emitter();
		Frames(1);
		Touch(button, Dummy(1, 2), 0, 1);
		// The second touch lands while the burner is still burning; the total stays 500 and only
		// one click plays, so the repeat is ignored.
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.Equal(1, Playing(clicks));
		Assert.Equal(1, Playing(flames));
		Assert.True(burner.FlameAndCollider.active && burner.LeftCore.emit && burner.RightCore.emit);
		// After 101 frames everything is off and the button plays "Up", so a third press is
		// accepted again and the total reaches 1000.
		Frames(101);
		Assert.False(burner.FlameAndCollider.active || burner.LeftCore.emit || burner.RightCore.emit);
		Assert.True(button.animation.IsPlaying("Up"));
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(1000, Global.TotalScore);
	}

	[Fact]
	public void GravityButtonShutsTheFieldForThreeSeconds()
	{
		Level(1);
		GameObject button = Button<button_ShutDownGraviDef>();
		button_ShutDownGraviDef script = button.GetComponent<button_ShutDownGraviDef>();
		AudioSource[] clicks = Sounds(script, "Button");
		// Each Sounds(1)[0] call supplies a separate source, so the three states can be told apart
		// by isPlaying.
		script.Gravi_Def = Sounds(1)[0];
		script.Gravi_Def_ON = Sounds(1)[0];
		script.Gravi_Def_OFF = Sounds(1)[0];
		script.ForceFieldEmitter = Emitter();
		script.ForceFieldEmitter.emit = true;
		script.colliderFF = Make("field", 5, 5, null, typeof(BoxCollider));
		// The defence sound is started by hand so that the press can be seen stopping it.
		script.Gravi_Def.Play();
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.Equal(1, Playing(clicks));
		Assert.False(script.Gravi_Def.isPlaying || script.ForceFieldEmitter.emit || script.colliderFF.active);
		Assert.True(script.Gravi_Def_OFF.isPlaying && button.animation.isPlaying);
		// A touch during the shutdown is ignored, and the score stays at 500.
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		// By 150 frames the field, its collider and the ON sound are back. The base sound resumes
		// only by 219 frames in total, when push_the_button is true again.
		Frames(150);
		Assert.True(script.ForceFieldEmitter.emit && script.colliderFF.active && script.Gravi_Def_ON.isPlaying);
		Assert.True(button.animation.IsPlaying("Up"));
		Assert.False(script.Gravi_Def.isPlaying);
		Frames(69);
		Assert.True(script.Gravi_Def.isPlaying);
		Assert.True(script.push_the_button);
	}

	[Fact]
	public void WeightDispenserKeepsFourWeightsAndTheyRememberTheirHits()
	{
		MainScript main = Level(1);
		GameObject button = Button<button_girya_instance>();
		button_girya_instance script = button.GetComponent<button_girya_instance>();
		AudioSource[] clicks = Sounds(script, "Button"), drops = Sounds(script, "Instance");
		script.TubeForInstance = Make("tube", 8, 9, null).transform;
		GameObject weight = Make("girya", 0, 0, "girya", typeof(Rigidbody), typeof(BoxCollider), typeof(girya), typeof(girya_sound));
		script.Giryaprefab = EngineHost.MakePrefab(weight);
		// The three wood-hit sources are found by the names SFX_WoodHit_001 to 003; the test later
		// expects exactly one of them to play per hit sequence.
		GameObject[] wood = Enumerable.Range(1, 3).Select(i => Make("SFX_WoodHit_00" + i, 0, 0, null, typeof(AudioSource))).ToArray();
		Frames(1);
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.Equal(1, Playing(clicks));
		Assert.Equal(1, Playing(drops));
		Assert.True(button.animation.IsPlaying("Down"));
		Touch(button, Dummy(1, 2), 0, 1);
		// The weight is not spawned at 49 frames but is spawned by 51, at the tube's x and y on
		// the Scenes.Z plane.
		Frames(49);
		Assert.Null(Find("girya"));
		Frames(2);
		GameObject first = Find("girya");
		Assert.Equal(new Vector3(8, 9, Scenes.Z), first.transform.position);
		Assert.True(button.animation.IsPlaying("Up"));
		// Four more presses, each followed by 51 frames, make five weights in all. Only four
		// remain, and the first one compares equal to null because Unity's equality treats a
		// destroyed object as null.
		for (int i = 0; i < 4; i++)
		{
			Touch(button, Dummy(1, 2), 0, 1);
			Frames(51);
		}
		Assert.Equal(4, EngineHost.Objects.Count(g => g.name == "girya"));
		Assert.True(first == null);
		// 2500 is five accepted presses at 500 each.
		Assert.Equal(2500, Global.TotalScore);
		// With targettouchflag set, a further press adds nothing.
		main.targettouchflag = true;
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(2500, Global.TotalScore);

		GameObject last = Find("girya");
		Frames(1);
		Touch(last, Make("plank", 0, 0, "katapulta", typeof(BoxCollider)), 0, 1);
		// Two plank hits in a row play only one wood sound.
		Touch(last, Make("plank", 0, 0, "katapulta", typeof(BoxCollider)), 0, 1);
		Assert.Equal(1, Playing(wood.Select(w => w.GetComponent<AudioSource>()).ToArray()));
		Touch(last, Make("brick", 0, 0, "brick", typeof(BoxCollider)), 0, 1);
		// addscoreflag is private, so it is read by reflection; a brick hit sets it to true.
		Assert.True((bool)typeof(girya).GetField("addscoreflag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(last.GetComponent<girya>()));
	}

	[Fact]
	public void EnginesStartOnceAndPushTheCart()
	{
		Level(1);
		GameObject button = Make("engine", 1, 1, null, typeof(BoxCollider), typeof(button_start_engine));
		// This engine's collider is a trigger, unlike the other buttons, so the press arrives
		// through trigger contact.
		button.GetComponent<BoxCollider>().isTrigger = true;
		button_start_engine engine = button.GetComponent<button_start_engine>();
		AudioSource[] clicks = Sounds(engine, "Button");
		engine.pannel_with_button = Make("panel", 0, 0, null, typeof(Animation)).transform;
		engine.propellerAnim = Make("propeller", 0, 0, null, typeof(Animation)).transform;
		engine.propellerEmiter = Emitter();
		engine.addforcecollider = Make("force", 0, 0, null, typeof(BoxCollider));
		engine.addforcecollider.active = false;
		engine.Cart = Make("cart", 0, 0, null, typeof(Rigidbody)).rigidbody;
		engine.CartForce = 10;
		Frames(1);
		// The cart is checked at rest first, so any later velocity comes from the engine.
		Assert.Equal(Vector3.zero, engine.Cart.velocity);
		Touch(button, Dummy(1, 2), 0, 1);
		Touch(button, Dummy(1, 2), 0, 1);
		Assert.Equal(500, Global.TotalScore);
		Assert.Equal(1, Playing(clicks));
		Assert.True(engine.pannel_with_button.animation.isPlaying && engine.propellerAnim.animation.isPlaying);
		Assert.True(engine.propellerEmiter.emit && engine.addforcecollider.active);
		Frames(3);
		// Three frames at CartForce 10 are expected to give 3 * 10 * 0.02 = 0.6 along x.
		Near(new Vector3(3 * 10 * 0.02f, 0, 0), engine.Cart.velocity);

		GameObject simple = Make("engine", 1, 1, null, typeof(Animation), typeof(BoxCollider), typeof(button_start_engine_simple));
		button_start_engine_simple s = simple.GetComponent<button_start_engine_simple>();
		s.propellerAnim = Make("propeller", 0, 0, null, typeof(Animation)).transform;
		s.propellerEmiter = Emitter();
		s.addforcecollider = Make("force", 0, 0, null, typeof(BoxCollider));
		s.addforcecollider.active = false;
		Touch(simple, Dummy(1, 2), 0, 1);
		Touch(simple, Dummy(1, 2), 0, 1);
		// The simple engine also pays once for two touches, taking the total from 500 to 1000.
		Assert.Equal(1000, Global.TotalScore);
		Assert.True(simple.animation.isPlaying && s.propellerAnim.animation.isPlaying && s.propellerEmiter.emit && s.addforcecollider.active);

		GameObject zone = Make("zone", 0, 0, null, typeof(BoxCollider), typeof(ColliderAddForceOnCart));
		zone.GetComponent<BoxCollider>().isTrigger = true;
		ColliderAddForceOnCart push = zone.GetComponent<ColliderAddForceOnCart>();
		push.CartForceFirstTouch = 100;
		push.CartForce = 50;
		GameObject cart = Make("gun cart", 0, 0, "CartWithGun", typeof(Rigidbody));
		GameObject wheel = Make("wheel", 0, 0, null, typeof(BoxCollider));
		wheel.transform.parent = cart.transform;
		// The crate produces no push. The wheel does, because its parent cart was made with
		// CartWithGun and has the Rigidbody that gets pushed.
		Touch(zone, Make("crate", 0, 0, null, typeof(Rigidbody), typeof(BoxCollider)), 0, 1);
		Touch(zone, wheel, 0, 1);
		// The first wheel contact adds 2, matching 100 * 0.02 from CartForceFirstTouch. The next
		// adds 1, matching 50 * 0.02 from CartForce, for 3 in total.
		Near(new Vector3(2, 0, 0), cart.rigidbody.velocity);
		Touch(zone, wheel, 0, 1);
		Near(new Vector3(3, 0, 0), cart.rigidbody.velocity);
	}
}

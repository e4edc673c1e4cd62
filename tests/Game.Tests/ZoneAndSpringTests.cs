/*
 * Tests for wind and gravity zones and for the spring scripts. Step places a trigger zone, lets a
 * body enter and leave it, and checks the pushed body's velocity change and the score change. The
 * spring tests check that only contact from the working side, and for the cart spring only a
 * dummy, starts the animation and sound and gives a single push of 1500 * 0.02 = 30.
 */
using UnityEngine;
using Xunit;

public class ZoneAndSpringTests : GameTest
{
	/// <summary>
	/// The velocity is read before the zone acts and compared afterwards, so dv is a change and not
	/// an absolute value. The body that enters and the body that is pushed can differ, for the
	/// Root_Rigidbody zones.
	/// </summary>
	static void Step<T>(GameObject body, GameObject pushed, float x, float y, Vector3 dv, int score) where T : MonoBehaviour, new()
	{
		GameObject zone = Make("zone", x, y, null, typeof(BoxCollider), typeof(T));
		zone.GetComponent<BoxCollider>().isTrigger = true;
		int before = Global.TotalScore;
		Vector3 v = pushed.rigidbody.velocity;
		Frames(1);
		// Entering, one frame inside and then leaving is a single pass through the zone. It yields
		// one push, and the score check expects at most one point.
		EngineHost.Touch(zone, body, Vector3.up);
		Frames(1);
		EngineHost.Part(zone, body);
		Frames(1);
		Near(v + dv, pushed.rigidbody.velocity);
		Assert.Equal(before + score, Global.TotalScore);
	}

	[Fact]
	public void ZonesPushWhatIsInsideEachStepAndPayDummyParts()
	{
		MainScript main = Level(1);
		GameObject dummy = Dummy(0, 0), crate = Make("crate", 12, 10, null, typeof(Rigidbody), typeof(BoxCollider));
		GameObject part = Make("part", 0, 0, null, typeof(BoxCollider));
		part.transform.parent = dummy.transform;
		Step<addwindforceDU>(dummy, dummy, 0, 0, new Vector3(0, 1, 0), 1);
		Step<addwindforceLR>(crate, crate, 0, 0, new Vector3(1, 0, 0), 0);
		Step<addwindforceRL>(dummy, dummy, 0, 0, new Vector3(-1, 0, 0), 1);
		// The part has no Rigidbody of its own; the Root_Rigidbody zones push its parent dummy and
		// still pay one point.
		Step<addwindforceLR_Root_Rigidbody>(part, dummy, 0, 0, new Vector3(1, 0, 0), 1);
		Step<addwindforceRL_Root_Rigidbody>(part, dummy, 0, 0, new Vector3(-1, 0, 0), 1);
		// The crate is reset to rest at (12, 10) so that the gravity step starts from a known
		// state after the earlier LR push.
		crate.rigidbody.velocity = Vector3.zero;
		crate.transform.position = new Vector3(12, 10, Scenes.Z);
		// With the zone at (10, 10) and the crate 2 units to its right, the expected change is -2
		// * 35 * 0.02 = -1.4 along x, toward the zone.
		Step<GravitationDeformator>(crate, crate, 10, 10, new Vector3(-2 * 35 * 0.02f, 0, 0), 0);
		main.targettouchflag = true;
		// With targettouchflag set, the zone still pushes but pays nothing.
		Step<addwindforceDU>(dummy, dummy, 0, 0, new Vector3(0, 1, 0), 0);
	}

	[Fact]
	public void SpringLeftPushesADummyOnceOnItsFaceOnly()
	{
		Level(1);
		spring_left spring = Make("spring", 5, 5, null, typeof(Animation), typeof(BoxCollider), typeof(spring_left)).GetComponent<spring_left>();
		AudioSource[] s = Sounds(spring, "Spring");
		GameObject dummy = Dummy(6, 5);

		// A 0, 1 contact does nothing: no animation, no sound and no velocity.
		Touch(spring.gameObject, dummy, 0, 1);
		Frames(1);
		Assert.False(spring.animation.isPlaying);
		Assert.Equal(0, Playing(s));
		Assert.Equal(Vector3.zero, dummy.rigidbody.velocity);

		Touch(spring.gameObject, dummy, 1, 0);
		Assert.True(spring.animation.isPlaying);
		Assert.Equal(1, Playing(s));
		Frames(1);
		// The push is -1500 * 0.02 = -30 along x, and the unchanged value on the next frame shows
		// it is applied only once.
		Assert.Equal(new Vector3(-1500 * 0.02f, 0, 0), dummy.rigidbody.velocity);
		Frames(1);
		Assert.Equal(new Vector3(-1500 * 0.02f, 0, 0), dummy.rigidbody.velocity);
	}

	[Fact]
	public void SpringRightAndUpPushOnTheirFaces()
	{
		Level(1);
		GameObject right = Make("spring", 5, 5, null, typeof(Animation), typeof(BoxCollider), typeof(spring_right));
		GameObject dummy = Dummy(4, 5);
		Touch(right, dummy, 1, 0);
		Frames(1);
		Assert.Equal(Vector3.zero, dummy.rigidbody.velocity);
		// spring_right reacts to a -1, 0 contact, not to 1, 0, and pushes +30 along x.
		Touch(right, dummy, -1, 0);
		Assert.True(right.animation.isPlaying);
		Frames(1);
		Near(new Vector3(30, 0, 0), dummy.rigidbody.velocity);

		spring_up up = Make("spring", 5, 5, null, typeof(Animation), typeof(BoxCollider), typeof(spring_up)).GetComponent<spring_up>();
		AudioSource[] s = Sounds(up, "Spring");
		dummy.rigidbody.velocity = new Vector3(3, -4, 0);
		Touch(up.gameObject, dummy, 0, -1);
		Assert.Equal(1, Playing(s));
		Frames(1);
		// Starting from (3, -4), the expected velocity is (3 - 0.6 * 30, -4 + 30) = (-15, 26).
		// Here 0.6 * 1500 * 0.02 = 18 is taken off x, while 30 is added to y.
		Near(new Vector3(3 - 0.6f * 1500 * 0.02f, -4 + 1500 * 0.02f, 0), dummy.rigidbody.velocity);
	}

	[Fact]
	public void SpringOnCartLaunchesADummyFromAboveAndRidesAlong()
	{
		Level(1);
		GameObject cart = Make("cart", 0, 0, null);
		GameObject spring = Make("spring", 0, 1, null, typeof(Animation), typeof(BoxCollider), typeof(spring_up_on_cart));
		spring_up_on_cart script = spring.GetComponent<spring_up_on_cart>();
		script.Cart = cart.transform;
		script.Spring_up = spring.transform;
		AudioSource[] s = Sounds(script, "Spring");
		Frames(1);
		GameObject crate = Make("crate", 0, 2, null, typeof(Rigidbody), typeof(BoxCollider));
		Touch(spring, crate, 0, -1);
		Frames(1);
		// A crate landing from above gets no push and starts no animation; only the dummy does.
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);
		Assert.False(spring.animation.isPlaying);

		GameObject dummy = Dummy(0, 2);
		Touch(spring, dummy, 0, -1);
		Assert.Equal(1, Playing(s));
		Assert.True(spring.animation.isPlaying);
		Frames(1);
		Near(new Vector3(0, 1500 * 0.02f, 0), dummy.rigidbody.velocity);

		cart.transform.position += new Vector3(2, 1, 0);
		Frames(1);
		// The spring started at (0, 1), and after the cart moves by (2, 1) it sits at (2, 2),
		// keeping its offset from the cart.
		Near(new Vector3(2, 2, Scenes.Z), spring.transform.position);
	}
}

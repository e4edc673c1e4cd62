/*
 * Checks the cart scripts and a few scene helpers. Each cart is created tilted and at z 3, and one
 * frame must return it to the Scenes.Z plane; most cart types must also clear their yaw.
 * StaysOnTheLine holds that shared check. Other tests cover the cannon firing window that
 * CartWithGun derives from its roll, and wheel and disc alignment by raycast onto a ground box.
 * The last test checks the menu's dancing clips, the line and ragdoll z pinning, and shader time.
 */
using UnityEngine;
using Xunit;

public class CartTests : GameTest
{
	static GameObject Cart<T>() where T : MonoBehaviour, new()
	{
		GameObject cart = Make(typeof(T).Name, 5, 2, null, typeof(Rigidbody), typeof(BoxCollider), typeof(T));
		// Rotation (0, 30, 20) and z 3 are both off target, so one frame shows the script
		// correcting them.
		cart.transform.rotation = Quaternion.Euler(0, 30, 20);
		cart.transform.position = new Vector3(5, 2, 3);
		return cart;
	}

	/// <summary>
	/// When dropsYaw is true, only the 20-degree roll may remain; plain Cart is checked for z
	/// alone.
	/// </summary>
	static void StaysOnTheLine(GameObject cart, bool dropsYaw)
	{
		Frames(1);
		Assert.Equal(Scenes.Z, cart.transform.position.z);
		if (dropsYaw) Assert.Equal(new Vector3(0, 0, 20), cart.transform.rotation.eulerAngles);
	}

	[Fact]
	public void CartsKeepTheirLineDropYawAndShiftTheirMass()
	{
		MainScript main = Level(1);
		GameObject cart = Cart<Cart>();
		StaysOnTheLine(cart, false);
		Assert.Equal(new Vector3(1.5f, -1.5f, 0), cart.rigidbody.centerOfMass);

		GameObject small = Cart<CartSmall>();
		StaysOnTheLine(small, true);
		Assert.Equal(new Vector3(-0.015f, -1, 0), small.rigidbody.centerOfMass);
		// Together, the dummy touch and the untagged crate touch on CartSmall score 10.
		Touch(small, Dummy(5, 3), 0, 1);
		Touch(small, Make("crate", 5, 3, null, typeof(BoxCollider)), 0, 1);
		Assert.Equal(10, Global.TotalScore);

		StaysOnTheLine(Cart<CartSmall_02>(), true);

		GameObject force = Cart<ForceOnCart>();
		force.GetComponent<ForceOnCart>().CartForce = 100;
		StaysOnTheLine(force, true);
		Frames(1);
		// One step of ForceOnCart with force 100 and a 20-degree roll gives a y speed of sin 20° ·
		// 100 · 0.02 ≈ 0.684, with x and z at zero.
		Near(new Vector3(0, Mathf.Sin(20 * Mathf.Deg2Rad) * 100 * 0.02f, 0), force.rigidbody.velocity);

		main.targettouchflag = true;
		// With targettouchflag set, the same touch scores nothing.
		Touch(small, Dummy(5, 3), 0, 1);
		Assert.Equal(10, Global.TotalScore);
	}

	[Fact]
	public void GunCartSetsTheFiringWindowFromItsRollAndRecoils()
	{
		MainScript main = Level(1);
		GameObject cart = Cart<CartWithGun>();
		StaysOnTheLine(cart, true);
		Assert.Equal(-1.5f, cart.rigidbody.centerOfMass.y);
		// Roll 20 gives a window of 102 to 223, and roll 350 gives 132 to 253. Both fit R = 122 −
		// roll and L = 243 − roll, with 350 read as −10.
		Assert.Equal(102f, main.PushkaScript.pushkarotationR, 3);
		Assert.Equal(223f, main.PushkaScript.pushkarotationL, 3);
		cart.transform.rotation = Quaternion.Euler(0, 0, 350);
		Frames(1);
		Assert.Equal(132f, main.PushkaScript.pushkarotationR, 3);
		Assert.Equal(253f, main.PushkaScript.pushkarotationL, 3);

		Pushka_script gun = main.PushkaScript;
		GameObject rider = Make("gun", 5, 4, null, typeof(GunOnCart));
		rider.GetComponent<GunOnCart>().Cart = cart.transform;
		EngineHost.SetMouse(900, 700);
		Frames(60);
		Key(KeyCode.Mouse0);
		// Firing recoils the cart opposite the shot by ShootingVector · finalforce · shootForce ·
		// 10 · 0.02 in one step.
		Near(-gun.ShootingVector * gun.finalforce * gun.shootForce * 10 * 0.02f, cart.rigidbody.velocity);
		Frames(1);
		Vector3 moved = cart.transform.position - new Vector3(5, 2, Scenes.Z);
		// GunOnCart keeps the rider at its starting position plus however far the cart has moved.
		Near(new Vector3(5, 4, Scenes.Z) + moved, rider.transform.position);
	}

	[Fact]
	public void WheelsSitOnTheGroundAndTurn()
	{
		Level(1);
		GameObject body = Make("car", 3, 5, null);
		WheelCollider collider = body.AddComponent<WheelCollider>();
		collider.radius = 0.5f;
		collider.suspensionDistance = 0.2f;
		collider.steerAngle = 10;
		collider.rpm = 10;
		GameObject ground = Make("ground", 3, 0, null, typeof(BoxCollider));
		ground.GetComponent<BoxCollider>().size = new Vector3(10, 8.6f, 10);
		DiscAlignment_Script disc = Make("disc", 3, 0, null, typeof(DiscAlignment_Script)).GetComponent<DiscAlignment_Script>();
		disc.CorrespondingCollider = collider;
		disc.RayCastOffset = 1;
		WheelAlignment_Script wheel = Make("wheel", 3, 0, null, typeof(WheelAlignment_Script)).GetComponent<WheelAlignment_Script>();
		wheel.CorrespondingCollider = collider;
		wheel.RayCastOffset = 1;
		wheel.GroundOffset = 0.1f;
		Frames(1);
		// The ground box's top is at 8.6 / 2 = 4.3. The disc rests one radius above it, and the
		// wheel rests GroundOffset higher still.
		Assert.Equal(4.3f + 0.5f, disc.transform.position.y, 4);
		Assert.Equal(4.3f + 0.5f + 0.1f, wheel.transform.position.y, 4);
		Frames(1);
		// The next frame turns the wheel by rpm · 6 · 0.02 = 1.2 degrees about X and sets
		// steerAngle 10 about Y.
		Assert.Equal(new Vector3(10 * 6 * 0.02f, 10, 0), wheel.transform.rotation.eulerAngles);

		ground.active = false;
		Frames(1);
		// With no ground under the ray, both drop to the collider's y minus suspensionDistance, 5
		// − 0.2.
		Assert.Equal(5 - 0.2f, disc.transform.position.y, 4);
		Assert.Equal(5 - 0.2f, wheel.transform.position.y, 4);
	}

	[Fact]
	public void HelpersPinTheLineFeedTheShaderAndSetTheDances()
	{
		EngineHost.LoadScene(0);
		// The menu scene starts each dancing ragdoll's "Take 001" clip at its own time.
		Assert.Equal(8.218f, Find("Dancing_Ragdoll_001").animation["Take 001"].time);
		Assert.Equal(16.701f, Find("Dancing_Ragdoll_002").animation["Take 001"].time);
		Level(1);
		GameObject line = Make("line", 1, 1, null, typeof(OnLine)), doll = Make("doll", 1, 1, null, typeof(RagdollScript));
		line.transform.position = doll.transform.position = new Vector3(1, 1, 0);
		TimeToShader shader = Make("shader", 0, 0, null, typeof(Renderer), typeof(TimeToShader)).GetComponent<TimeToShader>();
		shader.timeScale = 2;
		Frames(1);
		Assert.Equal(Scenes.Z, line.transform.position.z);
		Assert.Equal(Scenes.Z, doll.transform.position.z);
		// TimeToShader writes Time.time times timeScale into the material's _Timer.
		Assert.Equal(Time.time * 2, shader.renderer.material.GetFloat("_Timer"));
	}
}

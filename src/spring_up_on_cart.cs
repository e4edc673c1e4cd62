/*
 * Rides along with Cart by adding its per-frame displacement to this object's root. When a Doll
 * lands on it from above, it plays the spring animation and a random sound. On the next physics
 * step, it launches the doll once.
 */
using System;
using UnityEngine;

public class spring_up_on_cart : MonoBehaviour
{
	private bool animationflag;

	private Transform collisiongameobject;

	private Vector3 relvelocity;

	public Transform Spring_up;

	public Transform Cart;

	public Vector3 CartStartPosition;

	public Vector3 CartDifferencetp;

	public AudioSource Spring_001;

	public AudioSource Spring_002;

	public AudioSource Spring_003;

	private void Start()
	{
		CartStartPosition = Cart.transform.position;
	}

	private void Update()
	{
		CartDifferencetp = Cart.transform.position - CartStartPosition;
		CartStartPosition = Cart.transform.position;
		// The whole root is moved, not just this transform. The difference is taken before
		// CartStartPosition is updated.
		transform.root.position += CartDifferencetp;
	}

	private void OnCollisionEnter(Collision collision)
	{
		// The first contact normal must equal straight down, which means the doll is touching from
		// above. The animationflag check blocks a second trigger before FixedUpdate has run.
		if (collision.transform.root.tag == "Doll" & (collision.contacts[0].normal == new Vector3(0f, -1f, 0f)) && !animationflag)
		{
			// Only the doll that arms the launch is recorded, so a later collider cannot take it.
			collisiongameobject = collision.transform.root;
			relvelocity = collision.relativeVelocity;
			// The reversed unit relative velocity; only its x is used later, as the sideways part of
			// the launch.
			relvelocity = relvelocity.normalized * -1f;
			// The sound plays only with a fresh animation, but the launch is armed even if the
			// animation is already playing.
			if (!Spring_up.animation.isPlaying)
			{
				Spring_up.animation.Play();
				SoundPlay();
			}
			animationflag = true;
		}
	}

	private void SoundPlay()
	{
		int RandomInt = UnityEngine.Random.Range(1, 4);
		if (RandomInt == 1)
		{
			Spring_001.Play();
		}
		if (RandomInt == 2)
		{
			Spring_002.Play();
		}
		if (RandomInt == 3)
		{
			Spring_003.Play();
		}
	}

	private void FixedUpdate()
	{
		if (animationflag)
		{
			// The force is (x, 1, 0) times 1500. For example, x=0.6 gives (900, 1500, 0). The flag
			// is cleared at once, so it is applied in a single step.
			collisiongameobject.rigidbody.AddForce(new Vector3(relvelocity.x, 1f, 0f) * 1500f);
			animationflag = false;
		}
	}
}

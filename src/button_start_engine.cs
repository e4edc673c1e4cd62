/*
 * When something first enters this trigger, it adds 500 to the score, plays the panel and
 * propeller animations and a random click, starts the emitter, and enables the extra force
 * collider. The push_the_button latch then stops any repeat. After that, FixedUpdate pushes Cart
 * to the right on every physics step with no end.
 */
using System;
using UnityEngine;

public class button_start_engine : MonoBehaviour
{
	public Transform pannel_with_button;

	public Transform propellerAnim;

	public ParticleEmitter propellerEmiter;

	public Rigidbody Cart;

	public float CartForce;

	public GameObject addforcecollider;

	public AudioSource Button_001;

	public AudioSource Button_002;

	public AudioSource Button_003;

	private bool push_the_button = true;

	private void OnTriggerEnter(Collider collision)
	{
		if (push_the_button)
		{
			Global.TotalScore += 500;
			pannel_with_button.animation.Play();
			propellerAnim.animation.Play();
			SoundPlay();
			propellerEmiter.emit = true;
			addforcecollider.active = true;
			// Cleared last so the whole start sequence runs exactly once. This same flag also
			// switches on the constant push.
			push_the_button = false;
		}
	}

	private void Update()
	{
	}

	private void SoundPlay()
	{
		// The integer Range excludes its upper bound, so RandomInt is 1, 2 or 3, one per sound.
		int RandomInt = UnityEngine.Random.Range(1, 4);
		if (RandomInt == 1)
		{
			Button_001.Play();
		}
		if (RandomInt == 2)
		{
			Button_002.Play();
		}
		if (RandomInt == 3)
		{
			Button_003.Play();
		}
	}

	private void FixedUpdate()
	{
		if (!push_the_button)
		{
			Cart.AddForce(Vector3.right * CartForce);
		}
	}
}

using UnityEngine;
using Xunit;

public class SpringTests : GameTest
{
	[Fact]
	public void SpringLeftPushesADummyOnceOnItsFaceOnly()
	{
		Level(1);
		spring_left spring = Make("spring", 5, 5, null, typeof(Animation), typeof(BoxCollider), typeof(spring_left)).GetComponent<spring_left>();
		AudioSource[] s = Sounds(3);
		spring.Spring_001 = s[0]; spring.Spring_002 = s[1]; spring.Spring_003 = s[2];
		GameObject dummy = Dummy(6, 5);

		Touch(spring.gameObject, dummy, 0, 1);
		Frames(1);
		Assert.False(spring.animation.isPlaying);
		Assert.Equal(0, Playing(s));
		Assert.Equal(Vector3.zero, dummy.rigidbody.velocity);

		Touch(spring.gameObject, dummy, 1, 0);
		Assert.True(spring.animation.isPlaying);
		Assert.Equal(1, Playing(s));
		Frames(1);
		Assert.Equal(new Vector3(-1500 * 0.02f, 0, 0), dummy.rigidbody.velocity);
		Frames(1);
		Assert.Equal(new Vector3(-1500 * 0.02f, 0, 0), dummy.rigidbody.velocity);
	}
}

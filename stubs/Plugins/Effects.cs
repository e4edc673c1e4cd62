// Stand-ins for two outside image and particle plug-ins: the camera's glow effect, which here
// only carries its enabled flag, and the explosion, which carries its direction biases.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
}

public class Detonator : MonoBehaviour
{
	public float upwardsBias;
	public float forwardBias;
}

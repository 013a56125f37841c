// Stand-in for the standard assets' image effects NoiseEffect and Vignetting: their settings only, nothing is drawn.
using UnityEngine;

public class NoiseEffect : MonoBehaviour
{
	public float grainIntensityMin = 0.1f, grainIntensityMax = 0.2f;
}

public class Vignetting : MonoBehaviour
{
	public float intensity = 5;
}

// Stand-in for the standard assets' MouseLook: turns its object by the pointer's movement, a tenth of a degree a pixel times the sensitivity.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 5, sensitivityY = 5;

	void Update()
	{
		transform.localRotation = Quaternion.AngleAxis(Input.mouseDelta.x * 0.1f * sensitivityX, Vector3.up) * transform.localRotation
			* Quaternion.AngleAxis(-Input.mouseDelta.y * 0.1f * sensitivityY, Vector3.right);
	}
}

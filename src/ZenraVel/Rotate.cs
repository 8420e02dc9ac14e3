using UnityEngine;

namespace ZenraVel{
	public class Rotate : MonoBehaviour {
		public int x = 5, y = 3, z = 5;
	
		// Update is called once per frame
		public void Update () {
			transform.Rotate (Vector3.right, x * Time.deltaTime);
			transform.Rotate (Vector3.up, y * Time.deltaTime);
			// Down opposes up, so net yaw is (y - z) degrees per second, -2 by default.
			transform.Rotate (Vector3.down, z * Time.deltaTime);
		}
	}
}

using UnityEngine;

namespace ZenraVel{
	public class Rotate : MonoBehaviour {
		public int x = 5, y = 3, z = 5;
	
		// Update is called once per frame
		public void Update () {
			transform.Rotate (Vector3.right, x * Time.deltaTime);
			transform.Rotate (Vector3.up, y * Time.deltaTime);
			// z turns about the z axis, as x does about x and y about y.
			transform.Rotate (Vector3.forward, z * Time.deltaTime);
		}
	}
}

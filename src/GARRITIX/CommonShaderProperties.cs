using UnityEngine;

namespace GARRITIX {
	/// <summary>
	/// Simple helper enum used for predefining shader properties.
	/// </summary>
	[System.Serializable]
	public enum CommonShaderProperties {
		/// <summary>
		/// Names match common shader texture properties. Other covers any property not listed.
		/// </summary>
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	}

}

/*
 * Lists shader property names as enum members, with Other for any other property.
 */
using UnityEngine;
namespace GARRITIX
{
	/// <summary>
	/// Shader properties.
	/// </summary>
	[System.Serializable]
	public enum CommonShaderProperties
	{
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	};
}

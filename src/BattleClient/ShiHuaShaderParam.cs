/*
 * Component that stores a renderer's original colours while it is stone-shaded.
 */
using UnityEngine;

namespace BattleClient
{
	public class ShiHuaShaderParam:MonoBehaviour
	{
		public Color mainColor;
		public Color addColor;
		
		public ShiHuaShaderParam ()
		{

		}
	}
	
	
	
	
}

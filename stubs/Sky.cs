// Stand-in for the sky add-on and the fog add-on: their settings stay readable, nothing is drawn.
using UnityEngine;

public enum TOD_FogType { None, Color }

public class TOD_FogParameters
{
	public TOD_FogType Mode;
}

public class TOD_Sky : MonoBehaviour
{
	public TOD_FogParameters Fog = new TOD_FogParameters();
}

public class TOD_Camera : MonoBehaviour
{
}

namespace DynamicFogAndMist
{
	public class DynamicFog : MonoBehaviour
	{
		/// <summary>The real add-on refreshes its fog material here; there is no material to refresh.</summary>
		public void UpdateMaterialProperties()
		{
		}
	}
}

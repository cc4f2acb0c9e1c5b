using UnityEngine;

namespace KeyTool
{
	public class GameUtil
	{
		public static void setActiveState(GameObject go, bool b) { go.SetActive(b); }
	}
}

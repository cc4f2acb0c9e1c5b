using UnityEngine;

namespace KeyTool
{
	public class LogMgr
	{
		public static void log(string channel, string text) { Debug.Log("["+channel+"] "+text); }
	}
}

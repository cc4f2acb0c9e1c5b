using UnityEngine;

namespace KeyTool
{
	/// <summary>
	/// A behaviour that the game manager initialises in levels, saves and tells of scene changes.
	/// </summary>
	public class GameBehaviour : MonoBehaviour
	{
		public enum InitLevel { ONE, TWO, THREE };
		
		public virtual void onGameInit(InitLevel level) {}
		public virtual void onGameSave() {}
		public virtual void onSceneChange() {}
	}
}

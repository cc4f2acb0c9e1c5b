using UnityEngine;

namespace KeyTool
{
	public class GameBehaviour : MonoBehaviour
	{
		public enum InitLevel { ONE, TWO, THREE };
		
		public virtual void onGameInit(InitLevel level) {}
		public virtual void onGameSave() {}
		public virtual void onSceneChange() {}
	}
}

using UnityEngine;

namespace KeyTool
{
	/// <summary>
	/// A game behaviour whose state is kept in the data table saved under its ID.
	/// </summary>
	public class GameBehaviourPersistent : GameBehaviour
	{
		public static string ID_PREFIX = "ID_";
		public string ID;
		
		public virtual string generateID() {
			return ID_PREFIX+Application.loadedLevelName+"_"+gameObject.name+"_"+transform.position.ToString("F1");
		}
		
		public bool hasDataTable() {
			return ID != null && GameMgr.dataTables.ContainsKey(ID);
		}
		
		// The table kept under ID, made when missing; null without an ID.
		public DataTable getDataTable() {
			if (ID == null) return null;
			if (!hasDataTable()) GameMgr.dataTables[ID] = new DataTable();
			return GameMgr.dataTables[ID];
		}
	}
}

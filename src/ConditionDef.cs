namespace KeyTool
{
	/// <summary>
	/// A condition on saved state: the bool property of the table saved under dataId has the value.
	/// </summary>
	public class ConditionDef
	{
		public string dataId;
		public string property;
		public bool value = true;
		
		public bool isConditionMet() {
			DataTable data;
			GameMgr.dataTables.TryGetValue(dataId, out data);
			return (data != null && data.getBool(property)) == value;
		}
	}
}

using System.Collections.Generic;

namespace KeyTool
{
	public class ConditionalDataDef
	{
		protected List<ConditionDef> conditions = new List<ConditionDef>();
		
		public void addCondition(ConditionDef cond) { conditions.Add(cond); }
		public bool isConditionsMet() { return conditions.TrueForAll(c => c.isConditionMet()); }
	}
}

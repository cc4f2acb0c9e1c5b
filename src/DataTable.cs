using System.Collections.Generic;
using UnityEngine;

namespace KeyTool
{
	public class DataTable
	{
		public bool persistent = true;
		protected Dictionary<string, object> values = new Dictionary<string, object>();
		
		protected T get<T>(string key, T def) {
			object v;
			return values.TryGetValue(key, out v) ? (T)v : def;
		}
		
		public bool getBool(string key) { return get(key, false); }
		public void setBool(string key, bool b) { values[key] = b; }
		public int getInt(string key, int def) { return get(key, def); }
		public void setInt(string key, int i) { values[key] = i; }
		public string getString(string key) { return get<string>(key, null); }
		public void setString(string key, string s) { values[key] = s; }
		public Vector3 getVector3(string key) { return get(key, Vector3.zero); }
		public void setVector3(string key, Vector3 v) { values[key] = v; }
		public void clear() { values.Clear(); }
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Util
{
	// Sorts the list in place; items that compare equal keep their order.
	public static void InsertionSort<T>(List<T> list, Comparison<T> compare) {
		for (int i=1; i<list.Count; i++) {
			T item = list[i];
			int j = i-1;
			for (; j>=0 && compare(list[j], item) > 0; j--) list[j+1] = list[j];
			list[j+1] = item;
		}
	}
	
	// The definitions in a data file of StreamingAssets, one a line split at ';', by their first field.
	public static Dictionary<string, T> readDataFile<T>(string file, Func<string[], T> parse) {
		return File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, file))
			.Where(l => l.Trim() != "").Select(l => l.Split(';')).ToDictionary(f => f[0], parse);
	}
}

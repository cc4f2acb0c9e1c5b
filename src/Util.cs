using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Util
{
	/// <summary>
	/// Sorts the list in place; items that compare equal keep their order.
	/// </summary>
	public static void InsertionSort<T>(List<T> list, Comparison<T> compare) {
		for (int i=1; i<list.Count; i++) {
			T item = list[i];
			int j = i-1;
			for (; j>=0 && compare(list[j], item) > 0; j--) list[j+1] = list[j];
			list[j+1] = item;
		}
	}
	
	/// <summary>
	/// The non-empty lines of a data file in StreamingAssets, split at ';'.
	/// </summary>
	public static List<string[]> readDataFile(string file) {
		return File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, file))
			.Where(l => l.Trim() != "").Select(l => l.Split(';')).ToList();
	}
}

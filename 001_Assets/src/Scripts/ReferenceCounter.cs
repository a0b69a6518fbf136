using System.Collections.Generic;

/// <summary>
/// キーごとの参照数。InputBlocker のロックを数える。
/// </summary>
public class ReferenceCounter {
	private Dictionary<string, int> counts = new Dictionary<string, int>();
	
	public void Add(string key) {
		counts[key] = Count(key) + 1;
	}
	
	public void Sub(string key) {
		int count = Count(key) - 1;
		if (count > 0) {
			counts[key] = count;
		} else {
			counts.Remove(key);
		}
	}
	
	public bool IsEmpty(string key) {
		return Count(key) == 0;
	}
	
	public bool IsEmptyAll() {
		return counts.Count == 0;
	}
	
	public void Clear() {
		counts.Clear();
	}
	
	private int Count(string key) {
		int count;
		return counts.TryGetValue(key, out count) ? count : 0;
	}
}

/*
 * Maps keys to SpriteText components found by child path under a GameObject, and reads or writes
 * their Text through the indexer. Add throws on a duplicate key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteTextDictionary<Type>
{
	// member
	private Dictionary<Type, SpriteText> dict = new Dictionary<Type, SpriteText>();

	public string this[Type t]
	{
		get{ return dict[t].Text; }
		set{ dict[t].Text = value; }
	}

	public void Add(Type t, GameObject obj, string str)
	{
		dict.Add(t, GetSpriteTextRef(obj, str));
	}

	private SpriteText GetSpriteTextRef(GameObject obj, string path)
	{
		Transform tmp = obj.transform.FindChild(path);
		if(tmp != null && tmp.gameObject != null)
		{
			return tmp.gameObject.GetComponent<SpriteText>();
		}
		// When the child is not found, null is stored under the key.
		return null;
	}
}

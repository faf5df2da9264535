/*
 * Bidirectional map that keeps a forward and a reverse Dictionary in step, so lookup works by key
 * or by value. Add throws on a duplicate key or value. The indexer setters instead evict any old
 * pairing on either side.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoubleDictionary<TKey, TValue>
{
	private Dictionary<TKey, TValue> keys;
	private Dictionary<TValue, TKey> values;

	public DoubleDictionary()
	{
		this.keys = new Dictionary<TKey, TValue>();
		this.values = new Dictionary<TValue, TKey>();
	}

	public Dictionary<TValue, TKey>.ValueCollection Keys
	{
		get { return this.values.Values; }
	}

	public Dictionary<TKey, TValue>.ValueCollection Values
	{
		get { return this.keys.Values; }
	}

	/// <summary>
	/// Add the specified key and value to the dictionary.
	/// </summary>

	public void Add (TKey key, TValue value)
	{
		this.keys.Add (key, value);
		this.values.Add (value, key);
	}

	/// <summary>
	/// Example: with {1↔"a", 2↔"b"}, Set(1, "b") drops "a" from the reverse map and 2 from the
	/// forward map, which leaves {1↔"b"}.
	/// </summary>
	private void Set (TKey key, TValue value)
	{
		TValue oldValue;
		if (this.keys.TryGetValue (key, out oldValue)) this.values.Remove (oldValue);
		TKey oldKey;
		if (this.values.TryGetValue (value, out oldKey)) this.keys.Remove (oldKey);
		this.keys[key] = value;
		this.values[value] = key;
	}

	public TValue this [TKey key]
	{
		get { return this.keys[key]; }
		set
		{
			this.Set (key, value);
		}
	}

	public TKey this [TValue valueObject]
	{
		get { return this.values[valueObject]; }
		set
		{
			this.Set (value, valueObject);
		}
	}
}

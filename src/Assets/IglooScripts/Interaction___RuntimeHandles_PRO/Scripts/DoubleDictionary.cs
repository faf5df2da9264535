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

	public TValue this [TKey key]
	{
		get { return this.keys[key]; }
		set
		{
			this.Add (key, value);
		}
	}

	public TKey this [TValue valueObject]
	{
		get { return this.values[valueObject]; }
		set
		{
			this.Add (value, valueObject);
		}
	}
}

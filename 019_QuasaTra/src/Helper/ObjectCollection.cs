/*
 * Implements a non-generic IList over a List of objects, where Contains, IndexOf and Remove match
 * items by ToString rather than Equals. GetItemData keeps a per-index ItemData record in a
 * dictionary, created on first request and kept through Add, Insert, Remove and Clear, so a record
 * belongs to a position rather than to an item.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Drawing;

namespace Helper
{
	public class ObjectCollection : IList 
	{
		public class ItemData
		{
			public Object obj;
			public RectangleF rect;
			public bool selected;
			public bool outlined;
		}
		Dictionary<int, ItemData> itemDataByIndex = new Dictionary<int, ItemData>();
		List<Object> items = new List<Object>();
		
		
		
		/// <summary>
		/// The record is looked up by index alone.
		/// </summary>
		public ItemData GetItemData(int index, Object obj)
		{
			if(itemDataByIndex.ContainsKey(index))
				return itemDataByIndex[index];

			ItemData itemData = new ItemData();
			itemDataByIndex.Add(index, itemData);
			return itemData;
		}

		#region IList Members


		public int Add(object value)
		{
			items.Add(value);
			return items.Count - 1;
		}

		public void Clear()
		{
			items.Clear();
		}

		public bool Contains(object value)
		{
			// Items are compared by ToString, so different objects with the same text count as
			// equal; a null value or item throws NullReferenceException.
			foreach(Object obj in items)
				if(obj.ToString() == value.ToString())
					return true;

			return false;
		}

		public int IndexOf(object value)
		{
			int idx = 0;
			foreach (Object obj in items)
			{
				if(obj.ToString() == value.ToString())
					return idx;
				idx++;
			}
			return -1;
		}

		public void Insert(int index, object value)
		{
			items.Insert(index, value);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			// Only the first item whose text matches is removed; no match leaves the list
			// unchanged.
			Object obj = null;
			foreach (Object tmp in items)
			{
				if(tmp.ToString() == value.ToString())
				{
					obj = tmp;
					break;
				}
			}

			if(obj != null)
				items.Remove(obj);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		
		public object this[int index]
		{
			get
			{
				return items[index];
			}
			set
			{
				items[index]=value;
			}
		}

		#endregion

		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			get { return ((ICollection)items).SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		#endregion

		public void AddRange(object[] p)
		{
			foreach(Object obj in p)
			{
				items.Add(obj);
			}
		}

		public int FindString(string str)
		{
			// Unlike IndexOf, this uses List.IndexOf with Equals, so only an item equal to the
			// string itself is found, otherwise -1.
			return items.IndexOf(str);
		}
	}

}

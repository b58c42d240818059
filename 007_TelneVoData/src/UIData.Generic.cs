/*
 * Builds a keyed collection of item lists from a two-column table: column 0 gives a key and column
 * 1 a definition that is parsed into a UIDataItem tree bound to this collection. Rows are
 * processed in order, so later rows can add to or modify lists made by earlier ones. The other
 * methods copy, remove and search those lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
	public abstract class UIData<TSelf, TItem> : RestrictedStringIndexedDictionaryType<List<TItem>>, INameable where TSelf : UIData<TSelf, TItem> where TItem : UIDataItem<TSelf, TItem>
	{
		public virtual string Name { get; private set; }

		private UIData() : base(true, Enumerable.Empty<TItem>().ToList()) { }

		protected UIData(string name)
			: this()
		{
			Name = name;
		}

		protected UIData(DataTable dataTable)
			: this(dataTable.TableName)
		{
			string lastKey = string.Empty;
			foreach (DataRow row in dataTable.Rows)
			{
				// A blank key continues the previous row's key. A key ending in "_#" takes the
				// current key count, so "PIN_#" with three keys already present becomes "PIN_3",
				// and later blank rows reuse that expanded key.
				string key = row[0] != null ? row[0].ToString().Trim() : null;
				if (key.IsNotMeaningful())
					key = lastKey;
				else
					lastKey = key = key.RegexReplace(@"_#$", "_" + Count, false);
				if (key.IsNotMeaningful())
					continue;
				// key is meaningful

				var expr = row[1].ToString().ReplaceNewLine().Trim();

				if (key.StartsWith("+"))
					key = key.Substring(1).TrimStart();

				// A "-" key edits an existing list: a blank definition empties it, otherwise each
				// item takes the new values where names match. Keys that are not present are
				// ignored.
				if (key.StartsWith("-"))
				{
					key = key.Substring(1).TrimStart();
					if (ContainsKey(key))
					{
						if (expr.IsNotMeaningful())
							this[key].Clear();
						else
						{
							expr.TryParseDefinition(out string _key, out string _expr);
							TItem item = UIDataItem<TSelf, TItem>.Create((TSelf)this, null, _key, _expr);
							this[key].ForEach(delegate(TItem _item) { _item.Replace(item); });
						}
					}
				}
				else
				{
					if (expr.IsNotMeaningful())
						continue;
					
					if (!ContainsKey(key))
						_add(key, new List<TItem>());
					expr.TryParseDefinition(out string _key, out string _expr);
					TItem item = UIDataItem<TSelf, TItem>.Create((TSelf)this, null, _key, _expr);
					this[key].Add(item);
				}
			}
		}

		public void AddRange(string key, IEnumerable<TItem> items)
		{
			if (!ContainsKey(key))
				_add(key, new List<TItem>());
			// Items are cloned into this collection, so they do not share children or site with
			// their source.
			this[key].AddRange(items.Clone((TSelf)this));
		}

		public void Remove(TItem item)
		{
			// Removes the item from the list of every key, not only the first list that holds it.
			foreach (var items in Values)
				items.Remove(item);
		}

		public void RemoveKey(string key)
		{
			_remove(key);
		}

		public IEnumerable<string> SearchKeys(string keyPattern)
		{
			return _searchkeys(keyPattern);
		}

		public IEnumerable<IEnumerable<TItem>> Filter(string keyPattern)
		{
			return _filter(keyPattern);
		}
	}
}

/*
 * Defaulting accessors and conversion helpers over UIDataItem trees and sequences. Child lookups
 * use the item's name indexer. The sequence helpers project names and values, deep-clone items
 * into another collection, or build ValueDescriptor arrays from items grouped by name prefix.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
	public static class UIDataExtension
	{
		public static IEnumerable<TItem> ChildrenOrEmpty<TSite, TItem>(this UIDataItem<TSite, TItem> item) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			return item != null ? item.Children : Enumerable.Empty<TItem>();
		}

		public static string ValueOrDefaultOfChild<TSite, TItem>(this UIDataItem<TSite, TItem> item, string key, string defVal = null) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// The item itself must not be null; only a missing child yields the default.
			return item[key] != null ? item[key].Value : defVal;
		}
		
		public static int Int32ValueOrDefaultOfChild<TSite, TItem>(this UIDataItem<TSite, TItem> item, string key, int defVal) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// A child that exists but is not an integer still throws InvalidOperationException
			// from Int32Value; the default covers only a missing child.
			return item[key] != null ? item[key].Int32Value : defVal;
		}

		public static double DoubleValueOrDefaultChild<TSite, TItem>(this UIDataItem<TSite, TItem> item, string key, double defVal) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// Same rule: an existing child that cannot be converted throws instead of returning
			// defVal.
			return item[key] != null ? item[key].DoubleValue : defVal;
		}

		public static string ValueOrDefaultOfNamedSingle<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items, string name, string defVal = null) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			return items.NamedSingle(name) is UIDataItem<TSite, TItem> item ? item.Value : defVal;
		}

		public static string ValueOrDefaultOfElementAt<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items, int index, string defVal = null) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			return items.ElementAtOrDefault(index) is UIDataItem<TSite, TItem> item ? item.Value : defVal;
		}

		public static Dictionary<string, string> NameValueDictionary<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// ToDictionary throws if two items share a name or if a name is null.
			return items.ToDictionary(_item => _item.Name, _item => _item.Value);
		}

		public static IEnumerable<string> Values<TSite, TItem>(this IEnumerable<TItem> items) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			return items.Select(_item => _item.Value);
		}

		public static TItem[] Clone<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items, TSite site) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// Each item is deep-copied with its children and bound to the given site; the
			// top-level copies have no parent.
			return items.Select(_item => _item.Clone(site)).ToArray();
		}

		private static IEnumerable<ValueDescriptor> createValueDescriptors<TSite, TItem>(IEnumerable<UIDataItem<TSite, TItem>> items, IEnumerable<string> titles) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// Results are grouped by title in the order given, and by item order within each
			// title; a null from ValueDescriptor.Create is skipped.
			foreach (string title in titles)
			{
				foreach (var item in items.NamedStartsWith(title))
				{
					if (ValueDescriptor.Create(item.Name, item.Value, title) is ValueDescriptor vd)
						yield return vd;
				}
			}
		}

		public static ValueDescriptor[] CreateValueDescriptors<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items, params string[] titles) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// Duplicate titles are removed, so the same items are not emitted twice.
			return createValueDescriptors(items, titles.Distinct()).ToArray();
		}

		public static ValueDescriptor[] CreateValueDescriptors<TSite, TItem>(this IEnumerable<UIDataItem<TSite, TItem>> items) where TSite : UIData<TSite, TItem> where TItem : UIDataItem<TSite, TItem>
		{
			// Defaults to the items whose names start with VALUE or DESC.
			return items.CreateValueDescriptors("VALUE", "DESC");
		}
	}
}

/*
 * Holds a named value parsed into a tree: a comma-separated value splits into child items, each
 * built through the same constructor, and a parent's Value is rebuilt from its children's text.
 * Each item belongs to a site collection and caches integer and double readings of its Value, and
 * those caches reset when the value changes. Clone deep-copies a subtree into another site, and
 * Replace merges values from a new item into the items whose names match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelneVo.Library;

namespace TelneVo.Data
{
	public abstract class UIDataItem<TSite, TSelf> : IHasParent<TSelf>, IHasChildren<TSelf>, IHasChildren, INameable where TSite : UIData<TSite, TSelf> where TSelf : UIDataItem<TSite, TSelf>
	{
		internal static TSelf Create(TSite site, TSelf parent, string name, string value)
		{
			// TSelf must have a constructor that takes site, parent, name and value in that order.
			return (TSelf)Activator.CreateInstance(typeof(TSelf), site, parent, name, value);
		}

		public TSelf Parent { get; private set; }
		private List<TSelf> m_Children = new List<TSelf>();

		public int NumberOfChildren
		{
			get
			{
				return m_Children.Count;
			}
		}

		public IEnumerable<TSelf> Children
		{
			get
			{
				return m_Children;
			}
		}

		public string Name { get; private set; }

		/// <summary>
		/// With children, the value is their ToString forms joined by commas, so it follows edits
		/// to the children; setting the stored string clears both numeric caches.
		/// </summary>
		public string Value { get { return this.HasChildren() ? Children.Select(_child => _child.ToString()).JoinWithComma() : m_StringValue; } private set { m_StringValue = value; m_Int32Value = null; m_DoubleValue = null; } }
		private string m_StringValue;

		public int? NullableInt32Value
		{
			get
			{
				if (m_Int32Value == null)
				{
					// A successful parse fills both caches; a failed parse caches nothing, so it
					// is tried again on each read.
					if (!Value.TryConvertSigned(out int int32))
						return null;
					m_Int32Value = int32;
					m_DoubleValue = int32;
				}
				return m_Int32Value.Value;
			}
		}
		private int? m_Int32Value;

		public int Int32Value
		{
			get
			{
				if (NullableInt32Value == null)
					throw Exceptions.New<InvalidOperationException>("Value is not convertable to Int32.");
				return (int)NullableInt32Value;
			}
		}

		public double? NullableDoubleValue
		{
			get
			{
				if (m_DoubleValue == null)
				{
					// The integer form is tried first, so "12" caches both readings while "2.5"
					// caches only the double and leaves the integer cache null.
					if (Value.TryConvertSigned(out int int32))
					{
						m_Int32Value = int32;
						m_DoubleValue = int32;
					}
					else if (Value.TryConvertDouble(out double db))
					{
						m_Int32Value = null;
						m_DoubleValue = db;
					}
					else
						return null;
				}
				return m_DoubleValue.Value;
			}
		}
		private double? m_DoubleValue;

		public double DoubleValue
		{
			get
			{
				if (NullableDoubleValue == null)
					throw Exceptions.New<InvalidOperationException>("Value is not convertable to Double.");
				// Reads the field that the nullable getter has just filled.
				return (double)m_DoubleValue;
			}
		}

		public TSite Site { get; private set; }

		public TSelf this[int index]
		{
			get
			{
				return m_Children[index];
			}
		}

		public TSelf this[string name]
		{
			get
			{
				return m_Children.NamedSingle(name);
			}
		}

		protected UIDataItem(TSite site, TSelf parent, string name, string value)
		{
			Site = site;
			Parent = parent;
			Name = name != null ? name.Trim() : null;
			Value = value != null ? value.TrimArraySymbols().Trim() : null;
			NameableValue[] nvArray = NameableValue.ParseCommaed(Value).ToArray();
			// A child holding one unnamed value stays a leaf, which stops "5" from producing a
			// child "5" again and again; a root with one unnamed value still gets one child.
			if (nvArray.Length == 0)
				return;
			else if (parent != null && nvArray.Length == 1 && !nvArray[0].HasName)
				return;
			else
			{
				foreach (var nv in nvArray)
				{
					// Each child goes back through Create, so "A=1,B=2" yields children A and B,
					// both of them leaves.
					TSelf child = UIDataItem<TSite, TSelf>.Create(Site, (this as TSelf), nv.Name, nv.Value);
					m_Children.Add(child);
				}
			}
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (this.HasName())
				sb.Append(Name + "=");
			// A single unnamed child prints bare; more children are wrapped in the array symbols
			// that the constructor strips, so the text parses back into the same shape.
			if (!this.HasChildren())
				sb.Append(Value);
			else if (NumberOfChildren == 1 && !this[0].HasName())
				sb.Append(Value);
			else
				sb.Append(Value.EncloseWithArraySymbols());
			return sb.ToString();
		}

		public TSelf Clone(TSite site)
		{
			// Children are copied too, so the replica has its own children list.
			var replica = (TSelf)this.MemberwiseClone();
			// The replica becomes a new root, and its children are re-parented to it below.
			replica.Parent = null;
			replica.Site = site;
			replica.m_Children = m_Children.Select(_child =>
			{
				UIDataItem<TSite, TSelf> copy = _child.Clone(site);
				copy.Parent = replica;
				return (TSelf)copy;
			}).ToList();
			return replica;
		}

		internal void Replace(TSelf replacement)
		{
			// Only an item with the same name, ignoring case, is updated; all others are left as
			// they are.
			if (!Name.InsensitivelyEquals(replacement.Name))
				return;

			if (replacement.HasChildren())
			{
				// Every child of this item tries every child of the replacement, and the name
				// check above lets only matching pairs through.
				foreach (var child in Children)
					replacement.Children.ForEach(child.Replace);
			}
			else
			{
				Value = replacement.Value;
				// Ancestors build their Value from their children, so their cached numbers are
				// cleared once a leaf changes.
				for (UIDataItem<TSite, TSelf> ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
				{
					ancestor.m_Int32Value = null;
					ancestor.m_DoubleValue = null;
				}
			}
		}
	}
}

/*
 * Holds the display settings of one UI box, read from the named children of a UI data item: target
 * slave, visibility, auto-read, version, name, tab, cell and tab attributes. Each setting starts
 * at a default and is overwritten only when an item is given.
 */
using System;

using TelneVo;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
	public class UIBoxProperty
	{
		public const string Key = "PROP";

		public ProgramData.Slave Slave {get; private set;}
		public bool Invisible {get; private set;}
		public int AutoRead {get; private set;}
		public int Version {get; private set;}
		public string Name {get; private set;}
		public string Tab {get; private set;}
		public AttrCollection TabAttrs {
			get {return m_TabAttrs;}
		}
		public string Cell {get; private set;}

		private AttrCollection m_TabAttrs = new AttrCollection("TABATTR");

		internal UIBoxProperty(ExtUIDataItem extUIDataItem)
		{
			// These defaults stand when the item is null: no slave, visible, AutoRead 0, Version
			// -1 and empty strings.
			Slave = null;
			Invisible = false;
			AutoRead = 0;
			Version = -1;
			Name = "";
			Tab = "";
			Cell = "";

			if (extUIDataItem != null)
			{
				Slave = extUIDataItem.Site.DefaultSlave;
				Invisible = extUIDataItem.ValueOrDefaultOfChild("INVISIBLE", null).StringToBool(false);
				// Each existing value is passed as the fallback, so a missing child keeps its
				// default.
				AutoRead = extUIDataItem.Int32ValueOrDefaultOfChild("AUTOREAD", AutoRead);
				Version = extUIDataItem.Int32ValueOrDefaultOfChild("VER", Version);
				Name = extUIDataItem.ValueOrDefaultOfChild("NAME", Name);
				Tab = extUIDataItem.ValueOrDefaultOfChild("TAB", Tab);
				Cell = extUIDataItem.ValueOrDefaultOfChild("CELL", Cell);
				// The optional TABATTR child has surrounding double quotes trimmed and is split on
				// commas, then parsed into name-value tab attributes.
				ExtUIDataItem attrs = extUIDataItem[m_TabAttrs.Name];
				if (attrs != null)
					m_TabAttrs.ParseNameableValues(attrs.Value.TrimDoubleQutoes().ParseCommaed(), true);
			}
		}
	}
}

/*
 * Binds an extension client to the single UI data entry found for the requested id, and serves its
 * ID, version, button name and window title from that entry.
 */
using System;
using System.Linq;

using TelneVo;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
	public class ExtClientExtUIDataBased : ExtClient
	{
		public ExtUIData ExtUIData {get; protected set;}

		public override string ID {
			get {return ExtUIData.ID;}
		}

		public override string Version {
			get {return ExtUIData.Version;}
		}
		
		public override string ButtonName {
			// Falls back to the ID when the entry has no name.
			get {return ExtUIData.HasName() ? ExtUIData.Name : ID;}
		}

		public override string WindowsTitle {
			get {return ButtonName;}
		}
		
		protected ExtClientExtUIDataBased()
		{
		}

		public override bool Prereq(string id)
		{
			if (!base.Prereq(id))
				return false;

			// SingleOrDefault yields null when nothing matches, so Prereq fails, and throws if the
			// search returns several entries.
			ExtUIData = base.ProgramData.SearchExtUIData("@" + id + "$").Values().SingleOrDefault();
			return ExtUIData != null;
		}
	}
}

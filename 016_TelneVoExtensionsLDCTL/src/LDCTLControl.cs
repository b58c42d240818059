/*
 * Abstract base for load-control user controls: it exposes a driver, a load-control enable flag,
 * device power and reset operations, and a string-keyed configuration store that subclasses can
 * use.
 */
using System;
using System.Windows.Forms;
using TelneVo.Devices;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions.LDCTL
{
	public abstract class LDCTLControl : ExtUserControlBase, IDriverContainer
	{
		public abstract Driver Driver { get; }

		#region CMOD
		public abstract bool LoadControlEnabled { get; set; }
		
		public abstract void SwitchDevicePower( bool up );
		public abstract void ResetDevice();

		protected Library.PublicStringIndexedDictionaryType<Object> Configs { get { return m_Configs; } }
		#endregion CMOD
		/// <summary>
		/// Created once per instance; subclasses reach it only through Configs, which returns this
		/// same object.
		/// </summary>
		private Library.PublicStringIndexedDictionaryType<Object>	m_Configs	= new Library.PublicStringIndexedDictionaryType<Object>();
	}
}

/*
 * Exposes read-only program constants from the PROGRAM CONSTANTS section. Each value is read
 * through the indexer, so a loaded user value wins over the default, and each flag passes false as
 * the fallback to StringToBool.
 */
using System;
using TelneVo.Library;
namespace TelneVo.User
{
    public class UserConfigProgramConsts : UserConfig
    {
        public new const string Key = "PROGRAM CONSTANTS";
        /// <summary>
        /// The numeric items are parsed by ItemValueToInt32, which yields null for a missing or
        /// empty item before SafeCast is applied.
        /// </summary>
        public Int32 BurstReadBufferSize => ItemValueToInt32("BURST READ BUFFER").SafeCast(0);
        public Int32 BurstWriteBufferSize => ItemValueToInt32("BURST WRITE BUFFER").SafeCast(0);
        public bool UsePageNavigation => SyntaxTool.StringToBool(this["USE PAGE NAVIGATION"], false);
        public bool ShowSubPageInNavigation => SyntaxTool.StringToBool(this["SHOW SUBPAGE IN NAVIGATION"], false);
        public bool ShowReservedRegister => SyntaxTool.StringToBool(this["SHOW RESERVED REGISTER"], false);
        public bool ShowReservedBit => SyntaxTool.StringToBool(this["SHOW RESERVED BIT"], false);
        public bool UseOvrIndicator => SyntaxTool.StringToBool(this["USE OVR INDICATOR"], false);
        public bool UseDirtyIndicator => SyntaxTool.StringToBool(this["USE DIRTY INDICATOR"], false);
        public bool ReadonlyHTrackBarStatusText => SyntaxTool.StringToBool(this["READONLY HTRACKBAR STATUS TEXT"], false);
        public bool ShowLegacyCmodCommDllCheckBox => SyntaxTool.StringToBool(this["SHOW LEGACY CMODCOMM.DLL CHECKBOX"], false);
        public bool SupportLegacyCmodCommDll => SyntaxTool.StringToBool(this["SUPPORT LEGACY CMODCOMM.DLL"], false);
        public bool DisableSmartCharging => SyntaxTool.StringToBool(this["DISABLE SMART CHARGING"], false);
        public bool ShowFirmwareUpdate => SyntaxTool.StringToBool(this["SHOW FIRMWARE UPDATE"], false);

        /// <summary>
        /// Burst transfers need a buffer size of at least 4, so a size of 2 or 0 reports
        /// unsupported.
        /// </summary>
        public bool BurstReadSupported => BurstReadBufferSize >= 4;
        public bool BurstWriteSupported => BurstWriteBufferSize >= 4;

        internal UserConfigProgramConsts(UserConfigCollection parent) : base(parent, Key) { }
    }
}

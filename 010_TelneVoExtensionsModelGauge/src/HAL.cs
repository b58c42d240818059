/*
 * Gives static, shared access to the ModelGauge slave and its named control bits. Initialize
 * stores the extension UI data, drops registers tagged SMARTCHG when smart charging is disabled,
 * caches the remaining public registers, their bits and the external bits grouped under
 * MODELGAUGE., then raises Ready. Named bits are looked up through DEVICE items: the item's
 * children give the bit and its assert value. Assert and deassert either write the device or only
 * the cached value. Two one-time flags switch write access on, or leave hibernation, and restore
 * the earlier state when disposed. Initialize must run first, because every lookup goes through
 * the stored data.
 */
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Setup;

namespace TelneVo.Extensions.ModelGauge
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using ProgramData = Data.ProgramData;

    static class HAL
    {
        public const string TaskPeriodBitItemName = "TASKPERIOD_BIT";
        public const string PORBitItemName = "POR_BIT";
        public const string LDMDLBitItemName = "LDMDL_BIT";
        public const string WrAccEnBitItemName = "WRACC_EN_BIT";
        public const string HibEnBitItemName = "HIB_EN_BIT";
        public const string HibStsBitItemName = "HIB_STS_BIT";

        /// <summary>
        /// Stays null until Initialize runs, so any property or lookup called before then
        /// dereferences null.
        /// </summary>
        private static ExtUIData s_ExtUIData = null;
        private static ProgramData.Register[] s_ModelGaugeRegisters = null;
        private static ProgramData.Bit[] s_ModelGaugeBits = null;
        private static ProgramData.Bit[] s_LinkedExternalBits = null;

        public static event EventHandler Ready;

        public static event EventHandler DeviceReset;
        public static event EventHandler PORCleared;

        public static event EventHandler ModelDataLoaded;

        private static IEnumerable<ExtUIDataItem> DevInfos
        {
            get { return s_ExtUIData["DEVICE"]; }
        }

        public static ExtUIData ExtUIData
        {
            get { return s_ExtUIData; }
        }

        public static ProgramData.Slave ModelGaugeSlave
        {
            get { return s_ExtUIData.DefaultSlave; }
        }

        public static ProgramData.Register[] ModelGaugeRegisters
        {
            get { return s_ModelGaugeRegisters; }
        }

        public static ProgramData.Bit[] ModelGaugeBits
        {
            get { return s_ModelGaugeBits; }
        }

        public static ProgramData.Bit[] LinkedExternalBits
        {
            get { return s_LinkedExternalBits; }
        }

        public static void Initialize(ExtUIData extUIData)
        {
            s_ExtUIData = extUIData;

            // ToArray snapshots the registers, so RemoveRegister does not change the sequence
            // being looped over; the test reads the second attribute value of each register.
            if (AppData.UserConfigs.ProgramConsts.DisableSmartCharging)
                foreach (ProgramData.Register _register in ModelGaugeSlave.Registers.Public().ToArray())
                    if (_register.Attrs.Values.ToArray()[1].Equals("SMARTCHG")) ModelGaugeSlave.RemoveRegister(_register);

            // These caches are built after the removal above, so the removed registers and their
            // bits are left out of them.
            s_ModelGaugeRegisters = ModelGaugeSlave.Registers.Public().ToArray();
            s_ModelGaugeBits = ModelGaugeRegisters.Bits().ToArray();
            s_LinkedExternalBits = AppData.ProgramData.Device.Slaves.Registers().Bits().AttrPattern("GROUP", @"^MODELGAUGE\.").ToArray();

            ThreadTool.SafeInvoke(Ready);
        }

        public static void ResetDevice()
        {
            ThreadTool.SafeInvoke(DeviceReset);
        }

        public static void ClearPORBit(bool readingDev = true)
        {
            // Deasserts and raises PORCleared only when the bit reads as asserted, so an already
            // cleared POR causes no write and no event.
            if (IsBitAsserted(PORBitItemName, readingDev))
            {
                DeassertBit(PORBitItemName);
                ThreadTool.SafeInvoke(PORCleared);
            }
        }

        public static ProgramData.Register ResolveRegister(string itemName)
        {
            // Takes the DEVICE item with this name and converts the value of its first child to a
            // register; a missing first child yields null before the conversion.
            return DevInfos.NamedSingle(itemName).Children.ElementAtOrDefault(0).ValueToRegister();
        }

        public static ProgramData.Bit ResolveBit(string itemName)
        {
            return DevInfos.NamedSingle(itemName).Children.ElementAtOrDefault(0).ValueToBit();
        }

        public static ProgramData.Bit[] GroupBits(string group)
        {
            // Returns the external bits first, then this slave's own bits: for group "X", external
            // bits with GROUP "MODELGAUGE.X" come before local bits with GROUP "X".
            IEnumerable<ProgramData.Bit> modelGaugeBits = s_ModelGaugeBits.AttrValue("GROUP", group);
            return LinkedExternalBits.AttrValue("GROUP", @"MODELGAUGE." + group).Concat(modelGaugeBits).ToArray();
        }

        public static bool IsBitAsserted(string bitName, bool readingDev = true)
        {
            ProgramData.Bit bit; int? assertValInfo;
            tryParseDevInfo(bitName, out bit, out assertValInfo);

            // An unknown name, or an item without an assert value, counts as not asserted, and
            // IsBitDeasserted then reports it as deasserted.
            if (bit == null || !assertValInfo.HasValue) return false;
            // With readingDev the cached value is refreshed from the device first; without it the
            // last cached value is compared.
            if (readingDev) bit.ReadDev();

            return bit.IntValue == assertValInfo.Value;
        }

        public static bool IsBitDeasserted(string bitName, bool readingDev = true)
        {
            return !IsBitAsserted(bitName, readingDev);
        }

        public static void AssertBit(string bitName, bool writingDev = true)
        {
            ProgramData.Bit bit; int? assertValInfo;
            tryParseDevInfo(bitName, out bit, out assertValInfo);

            // Unresolved bits are silently ignored; without writingDev only the cached value
            // changes and nothing reaches the device.
            if (bit == null || !assertValInfo.HasValue) return;
            else if (writingDev) bit.WriteDev(assertValInfo.Value);
            else bit.IntValue = assertValInfo.Value;
        }

        public static void DeassertBit(string bitName, bool writingDev = true)
        {
            ProgramData.Bit bit; int? assertValInfo;
            tryParseDevInfo(bitName, out bit, out assertValInfo);

            // Deasserting uses the bitwise complement of the configured assert value, not a
            // separate deassert value.
            if (bit == null || !assertValInfo.HasValue) return;
            else if (writingDev) bit.WriteDev(~assertValInfo.Value);
            else bit.IntValue = ~assertValInfo.Value;
        }

        public static void NotifyModelDataLoaded()
        {
            ThreadTool.SafeInvoke(ModelDataLoaded);
        }

        public static DisposableFlag GetWriteEnableOneTimeFlag()
        {
            // The previous state travels as the flag's Tag, so on dispose write access is dropped
            // only if it was off before, and nested users leave it on.
            bool prevVal = IsBitAsserted(HAL.WrAccEnBitItemName);
            AssertBit(HAL.WrAccEnBitItemName);
            return new DisposableFlag(null, prevVal, onWriteEnableOneTimeFlagDisposed);
        }

        private static void onWriteEnableOneTimeFlagDisposed(object sender, EventArgs e)
        {
            if (!(bool)((DisposableFlag)sender).Tag)
                DeassertBit(HAL.WrAccEnBitItemName);
        }

        public static DisposableFlag GetHibExitOneTimeFlag()
        {
            bool prevVal = IsBitAsserted(HibEnBitItemName);
            DeassertBit(HibEnBitItemName);
            int recurCnt = 0;
            // Polls the status bit once a second: the counter is checked before each delay, so the
            // throw comes at count 11, after 11 delays of about 11 s in all.
            while (!IsBitDeasserted(HibStsBitItemName))
            {
                if (recurCnt > 10)
                    throw Exceptions.New<Exception>("Time out to wait for hibernation exit.");

                Delay.Milliseconds(1000);
                recurCnt++;
            }

            return new DisposableFlag(null, prevVal, onHibExitOneTimeFlagDisposed);
        }

        private static void onHibExitOneTimeFlagDisposed(object sender, EventArgs e)
        {
            // Hibernation is enabled again only if it was enabled when the flag was taken.
            if ((bool)((DisposableFlag)sender).Tag)
                AssertBit(HibEnBitItemName);
        }

        #region Helper Methods
        private static bool tryParseDevInfo(string bitName, out ProgramData.Bit bit, out int? assertValInfo)
        {
            // Uses the first DEVICE item with this name; its children yield the bit, and the
            // second child holds the assert value as a nullable integer, which stays null if that
            // child is absent.
            IEnumerable<ExtUIDataItem> devInfos = DevInfos.Named(bitName);
            bit = devInfos.ElementAtOrDefault(0).ChildrenOrEmpty().ValueToBit().SingleOrDefault();
            ExtUIDataItem assertValInfoItem = devInfos.ElementAtOrDefault(0).ChildrenOrEmpty().ElementAtOrDefault(1);
            assertValInfo = assertValInfoItem == null ? default(int?) : assertValInfoItem.NullableInt32Value;

            return bit != null;
        }
        #endregion
    }
}

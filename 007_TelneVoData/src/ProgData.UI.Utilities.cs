using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;

using TelneVo.Library;
using TelneVo.Library.CustomForm;
using TelneVo.Cmod;

namespace TelneVo.Data
{
    #region INTERFACES

    public interface IAccessRightCapable
    {
        bool Readable { get; }
        bool Writeable { get; }
        bool Clearable { get; }
    }

    public interface IAddressable
    {
        int Address { get; }
        int AddressBitWidth { get; }
    }

    public interface IAttributable 
    {
        AttrCollection Attrs { get; }
    }

    /// <summary>
    /// A field of a register, or a group of fields shown as one (BitTuple).
    /// </summary>
    public interface IBit : IDeviceElement, IIdentifiable, IHideable, IAccessRightCapable, IResetable, IAttributable, IDeviceAccessable, IValueDescriptable
    {
    }

    public interface IBitwiseOperable
    {
        bool HasSignBit { get; }
        int BitShift { get; }
        int BitLength { get; }
        string BitName { get; }
    }

    public interface IBufferrable
    {
        /// <summary>
        /// The three properties expose one buffered value through different types.
        /// </summary>
        int IntValue { get; set; }
        byte[] ByteValue { get; set; }
        bool BoolValue { get; set; }
    }

    public interface IDeviceAccessable
    {
        bool Online { get; }
        DateTime OnlineTimeStamp { get; }

        /// <summary>
        /// R/W, and ONLY update RHS to property value.
        /// </summary>
        void ReadDev();

        /// <summary>
        /// R/W, and ONLY update property value to RHS.
        /// </summary>
        void WriteDev();
        /// <summary>
        /// Takes an explicit value to write instead of the current property value.
        /// </summary>
        void WriteDev(int value);

        /// <summary>
        /// R/W, and update RHS &amp; property value to register's default state.
        /// </summary>
        void ResetDev();
    }
    
    public interface IDeviceElement : ITipTextable, IBufferrable, IBitwiseOperable, IValueOverridable, INotifyValueChanged
    {
        object Tag { get; set; }
    }

    public interface IHasBit : IHasRegisterOrBit<ProgramData.Bit>
    {
        ProgramData.Bit Bit { get; }
    }

    public interface IHasBitCollection
    {
        IEnumerable<ProgramData.Bit> Bits { get; }
    }

    public interface IHasRegister : IHasRegisterOrBit<ProgramData.Register>
    {
        ProgramData.Register Register { get; }
    }

    public interface IHasRegisterCollection
    {
        IEnumerable<ProgramData.Register> Registers { get; }
    }

    public interface IHasRegisterOrBit
    {
        IRegisterOrBit RegisterOrBit { get; }
    }

    /// <summary>
    /// Does not inherit IRegisterOrBit because should return "Register" if is "Register",
    /// or either "Register" (Bit.ParentRegister) if is "Bit", not "Bit".
    /// </summary>
    public interface IHasRegisterOrBit<T>
        where T : IRegisterOrBit
    {
        /// <summary>
        /// The type argument is the register type for registers but may also be the parent register
        /// of a bit, which is why this does not extend IRegisterOrBit.
        /// </summary>
        T RegisterOrBit { get; }
    }

    public interface IHideable
    {
        /// <summary>
        /// True if this Bit or Register should be displayed in advanced list box or other control.
        /// If ParentRegister is True, this Bit is also true.
        /// </summary>
        bool Secret { get; }
    }
 
    public interface IIdentifiable : INameable
    {
        string FullName { get; }
        string ID { get; }
        string FullID { get; }
    }

    /// <summary>
    /// ValueChanged is held back while ValueChangedEventTap is suspended; IsValueDirty tells that
    /// a change is pending.
    /// </summary>
    public interface INotifyValueChanged
    {
        event EventHandler ValueChanged;
        bool IsValueDirty { get; }
        Tap ValueChangedEventTap { get; }
        void NotifyValueChanged();
        void DiscardPendingValueChanged();
    }

    public interface IOpcodeOption 
    {
        /// <summary>
        /// SubMode of TxPacket(0x03 for read/write, 0xC0-0xFF user defined, 0xE0-0xEF board-to-dut).
        /// Not INTERNAL USE ONLY, MUST be able to be parsed by ProgLaner.Evaluation.
        /// </summary>
        int OpcodeOption { get; }
    }

    public interface IRegister : IRegisterOrBit
    {
    }

    public interface IRegisterOrBit : IDeviceElement, IIdentifiable, IHideable, IAccessRightCapable, IDeviceAccessable
    {
    }

    public interface IResetable
    {
        bool Resetable { get; }
        /// <summary>
        /// Null when no reset value is defined for the element.
        /// </summary>
        int? ResetValue { get; }
    }
    
    public interface ITipTextable
    {
        string TipText { get; }
    }

    interface ITransferPhy
    {
        BusType Bus { get; }

        /// <summary>
        /// Should ensure to retry as many times as Retrys.OpenedCurrentIopReadTotal no matter what value ReadWriteOption is.
        /// o Cmod.DoI2CIopReadWrite
        /// o Cmod.DoSPIIopReadWrite
        /// o Cmod.DoDWIorSWIREIopReadWrite
        /// </summary>
        /// <param name="register">
        /// Register to be read.
        /// </param>
        int VolatileReadRegister(CmodComm cmodcomm, ProgramData.Register register);

        /// <summary>
        /// Should ensure to retry as many times as Retrys.OpenedCurrentIopWriteTotal no matter what value ReadWriteOption is.
        /// o Cmod.DoI2CIopReadWrite
        /// o Cmod.DoSPIIopReadWrite
        /// o Cmod.DoDWIorSWIREIopReadWrite
        /// </summary>
        /// <param name="register">
        /// Register to be written. 
        /// Can not have multi Registers while calibrating.
        /// </param>
        void VolatileWriteRegister(CmodComm cmodcomm, ProgramData.Register register, int data);

        /// <param name="registers">
        /// One or multi Registers to be read at a time.
        /// Reversed order is OK.
        /// </param>
        /// <returns>Whether is allowed to do burst read or multi Registers.</returns>
        bool IsBurstReadSupported(IEnumerable<ProgramData.Register> registers);
        
        /// <summary>
        /// Should watch if targeting CmodComm's Echos (e.g. Bitwise Read/Write).
        /// </summary>
        void BurstReadRegisters(CmodComm cmodcomm, 
                                IEnumerable<ProgramData.Register> registers,
                                ProgramData.IOProgressCallbackType progressCallback);

        /// <summary>
        /// Each pair carries a register and an int mask, narrowing the read to selected bits.
        /// </summary>
        void BurstReadRegisters(CmodComm cmodcomm,
                                IEnumerable<RegisterValuePair<int>> registers_masks,
                                ProgramData.IOProgressCallbackType progressCallback);

        /// <param name="registers">
        /// One or multi Registers to be written at a time.
        /// Reversed order is OK.
        /// </param>
        /// <returns>Whether is allowed to do burst write or multi Registers.</returns>
        bool IsBurstWriteSupported(IEnumerable<ProgramData.Register> registers);

        /// <summary>
        /// Should watch if targeting CmodComm's Echos (e.g. Bitwise Read/Write).
        /// </summary>
        void BurstWriteRegisters(CmodComm cmodcomm,
                                 IEnumerable<ProgramData.Register> registers,
                                 ProgramData.IOProgressCallbackType progressCallback);

        /// <summary>
        /// Each pair carries a register and an int mask, narrowing the write to selected bits.
        /// </summary>
        void BurstWriteRegisters(CmodComm cmodcomm,
                                 IEnumerable<RegisterValuePair<int>> registers_masks,
                                 ProgramData.IOProgressCallbackType progressCallback);
    }

    public interface IValueDescriptName
    {
        string ValueDescriptName { get; }
    }

    public interface IValueDescriptable
    {
        ValueDescriptor ValueDescriptor { get; }
    }

    public interface IValueOverridable
    {
        bool IsValueOvr { get; set; }
        /// <summary>
        /// OvrMask picks the bits that take OvrValue while IsValueOvr is set.
        /// </summary>
        int OvrMask { get; set; }
        int OvrValue { get; set; }
    }

    #endregion
}

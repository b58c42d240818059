/*
 * Groups one or more bits behind one bit-like interface by combining their properties. Names and
 * IDs are joined with "|", capabilities such as Readable and Online need every bit, and Secret and
 * IsValueDirty need any bit. Value members such as IntValue, OvrMask and BitShift go through
 * Bits.Single(), so they work only with exactly one bit unless a subclass overrides them. A change
 * on any member bit is re-raised as this tuple's ValueChanged. A change on a bit that the value
 * descriptors depend on drops the cached descriptor and marks the bits dirty. The event tap's
 * resume callback then calls NotifyValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelneVo.Library;

using static TelneVo.Data.ProgramData;

namespace TelneVo.Data
{
    public class BitTuple : IBit, IHasBitCollection
    {
        public const string BitSeparator = "|";

        public event EventHandler ValueChanged;            
        string m_DisplayName;

        public const string DispNull = "$NULL";
        public const string DispBitName = "$BITNAME";
        public const string DispBitDesc = "$BITDESC";

        ProgramData.Bit[] m_IfBits;
        ValueDescriptor[] m_BitTupleValueDescriptors;
        ValueDescriptor m_BitTupleValueDescriptorIfTrue;
        Tap m_ValueChangedEventTap;

        /// <summary>
        /// First() throws when Bits is empty, so the head-bit members need at least one bit.
        /// </summary>
        protected virtual Bit HeadBit => Bits.First();
        protected virtual string HeadBitName => HeadBit?.Name;
        protected virtual string HeadBitDesc => HeadBit?.Description;

        public object Tag { get; set; }
        public virtual string DisplayName
        {
            get
            {
                if (m_DisplayName != null)
                {
                    // A display name that starts with "$" is matched case-insensitively as a
                    // keyword. $NULL gives empty text, and $BITNAME or $BITDESC give the head
                    // bit's name or description. Any other "$" text is returned as written.
                    if (m_DisplayName.StartsWith("$"))
                    {
                        switch (m_DisplayName.ToUpperInvariant())
                        {
                            case DispNull: return "";
                            case DispBitName: return HeadBitName;
                            case DispBitDesc: return HeadBitDesc;
                        }
                    }
                    return m_DisplayName;
                }

                // With no stored display name, the head bit's description wins over its name. For
                // example, an empty description and the name "EN" give "EN".
                if (HeadBitDesc.IsMeaningful()) return HeadBitDesc;
                if (HeadBitName.IsMeaningful()) return HeadBitName;
                return "(No Name)";
            }
        }
        public string TipText => Bits.Select(_bit => _bit.TipText).JoinWithNewLine();
        public virtual IEnumerable<Bit> Bits => m_Bits;
        public virtual int IntValue
        {
            get
            {
                // Single() throws unless Bits holds exactly one bit.
                return Bits.Single().IntValue;
            }
            set
            {
                Bits.Single().IntValue = value;
            }
        }
        public byte[] ByteValue
        {
            get { throw Exceptions.TBD; }
            set { throw Exceptions.TBD; }
        }
        public bool BoolValue //for checkbox databinding
        {
            get
            {
                // Any non-zero value reads as true, so 2 gives true. Setting the property writes
                // only 1 or 0.
                return IntValue == 0 ? false : true;
            }
            set
            {
                IntValue = value ? 1 : 0;
            }
        }
        public bool IsValueOvr
        {
            get
            {
                return OvrMask != 0;
            }
            set
            {
                // Setting true makes the mask -1, with every bit set, and setting false clears it
                // to 0.
                OvrMask = value ? -1 : 0;
            }
        }
        public virtual int OvrMask
        {
            get
            {
                return Bits.Single().OvrMask;
            }
            set
            {
                Bits.Single().OvrMask = value;
            }
        }
        public virtual int OvrValue
        {
            get
            {
                return Bits.Single().OvrValue;
            }
            set
            {
                Bits.Single().OvrValue = value;
            }
        }
        public virtual ValueDescriptor ValueDescriptor
        {
            get
            {
                // The descriptor chosen by SelectIfTrue is cached until an if-bit changes. If it
                // is null or unavailable, the head bit's own descriptor is used when available,
                // otherwise null. A null result is looked up again on each get.
                if (m_BitTupleValueDescriptorIfTrue == null)
                {
                    m_BitTupleValueDescriptorIfTrue = m_BitTupleValueDescriptors.SelectIfTrue();
                }

                if (m_BitTupleValueDescriptorIfTrue != null && m_BitTupleValueDescriptorIfTrue.IsAvailable)
                {
                    return m_BitTupleValueDescriptorIfTrue;
                }
                else if(HeadBit.ValueDescriptionAvailable())
                {
                    return HeadBit.ValueDescriptor;
                }
                return null;
            }
        }
        public virtual bool HasSignBit
        {
            get { return Bits.Single().HasSignBit; }
        }
        public virtual int BitShift
        {
            get
            {
                return Bits.Single().BitShift;
            }
        }
        public int BitLength
        {
            get {
                // For example, bits of length 3 and 5 give 8.
                if (Bits.NullOrEmpty()) return 0;
                return Bits.Sum(_bit => _bit.BitLength);
            }
        }
        public virtual string BitName => "null";
        public bool IsValueDirty => Bits.Any(_bit => _bit.IsValueDirty);
        public Tap ValueChangedEventTap => m_ValueChangedEventTap;
        /// <summary>
        /// All() is true for an empty Bits and Any() is false. Max() on an empty Bits throws.
        /// </summary>
        public bool Online => Bits.All(_bit => _bit.Online);
        public DateTime OnlineTimeStamp => Bits.Max(_bit => _bit.OnlineTimeStamp);
        public string FullName => Bits.Select(_bit => _bit.FullName).Join(BitSeparator);
        public string ID => Bits.Select(_bit => _bit.ID).Join(BitSeparator);
        public string FullID => Bits.Select(_bit => _bit.FullID).Join(BitSeparator);
        public string Name => Bits.Select(_bit => _bit.Name).Join(BitSeparator);
        public bool Secret => Bits.Any(_bit => _bit.Secret);
        public bool Readable => Bits.All(_bit => _bit.Readable);
        public bool Writeable => Bits.All(_bit => _bit.Writeable);
        public bool Clearable => Bits.All(_bit => _bit.Clearable);
        public bool Resetable => Bits.All(_bit => _bit.Resetable);
        public virtual int? ResetValue => Bits.Single().ResetValue;

        public virtual AttrCollection Attrs => Bits.Single().Attrs;

        public bool ReverseReading { get; set; }
        public bool ReverseWriting { get; set; }
        public bool ReverseResetting { get; set; }

        List<Bit> m_Bits = new List<Bit>();

        public BitTuple(string displayName, IEnumerable<ValueDescriptor> valueDescriptors, params Bit[] bits)
        {
            if (displayName.IsMeaningful())
            {
                m_DisplayName = displayName;
            }
            // Null or empty descriptors become an empty array so that SelectIfTrue and IfBits
            // always get an array.
            m_BitTupleValueDescriptors = valueDescriptors.NullOrEmpty() ? new ValueDescriptor[0] : valueDescriptors.ToArray();
            m_Bits.AddRange(bits);
            m_Bits.AddValueChangedListener(onBitValueChanged);
            // These are the bits the descriptors' conditions rely on. Listening to them lets
            // onIfBitValueChanged clear the cached descriptor.
            m_IfBits = ValueDescriptorExtension.IfBits(m_BitTupleValueDescriptors, null).ToArray();
            m_IfBits.AddValueChangedListener(onIfBitValueChanged);
            // The tap's owner is this tuple, and onValueChangedEventTapResumed relies on that to
            // find its way back.
            m_ValueChangedEventTap = new Tap(this, null, onValueChangedEventTapResumed);
        }

        public void DiscardPendingValueChanged()
        {
            Bits.DiscardPendingValueChangedEvent();
        }

        public void NotifyValueChanged()
        {
            Bits.NotifyValueChanged();
        }

        public void ReadDev()
        {
            // ReverseReading runs the per-bit reads from the last bit to the first. WriteDev and
            // ResetDev apply the same rule with their own flags.
            foreach(var bit in ReverseReading ? Bits.Reverse() : Bits)
            {
                bit.ReadDev();
            }
        }

        public void WriteDev()
        {
            foreach (var bit in ReverseWriting ? Bits.Reverse() : Bits)
            {
                bit.WriteDev();
            }
        }

        public virtual void WriteDev(int value)
        {
            // Assigns through IntValue, so this works only with a single bit unless IntValue is
            // overridden.
            IntValue = value;
            WriteDev();
        }

        public void ResetDev()
        {
            foreach (var bit in ReverseResetting ? Bits.Reverse() : Bits)
            {
                bit.ResetDev();
            }
        }

        public override string ToString()
        {
            return FullID;
        }

        void onBitValueChanged(object sender, EventArgs e)
        {
            ValueChanged.SafeInvoke(this);
        }

        void onIfBitValueChanged(object sender, EventArgs e)
        {
            // Both taps hold one-time flags while the cache is cleared and the bits are marked
            // dirty. The tuple's change notification is then tied to its own tap.
            using (m_IfBits.ValueChangedEventTap().GetOneTimeFlag())
            using (m_ValueChangedEventTap.GetOneTimeFlag())
            {
                m_BitTupleValueDescriptorIfTrue = null;
                m_Bits.SetValueDirty(true);
            }
        }

        /// <summary>
        /// Static, and it recovers the tuple from the tap's Owner that the constructor set.
        /// </summary>
        static void onValueChangedEventTapResumed(object sender, EventArgs e)
        {
            ((BitTuple)((Tap)sender).Owner).NotifyValueChanged();
        }
    }
}

/*
 * Drives a radial gauge from bits bound to its hands, primary or secondary. Binding picks the hand
 * and its value label and makes it visible. It sets the gauge limits from the bit's human-value
 * range, optionally rescaled when the unit begins with m, u, n or p, or else from the raw
 * describable range. It then picks a tick label format from that span and records the bit for that
 * hand. SyncUpBindedBits later reads each visible hand's bit, applies the prefix stored for that
 * hand at bind time, and moves the hand and its label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;
using RadialGauge = TelneVo.Library.GUI.RadialGauge;

namespace TelneVo.Extensions
{
    public class BitRadialGauge : RadialGauge
    {
        [Browsable(false)]
        public int NumOfBindedBits { get { return m_HandNameToBitMap.Count; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string TickLabelFormat
        {
            get { return base.TickLabelFormat; }
            private set { base.TickLabelFormat = value; }
        }

        [Browsable(false)]
        public double MetricPrefix
        {
            get;
            private set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string PrimaryHandUnit
        {
            get { return base.PrimaryHandUnit; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string SecondaryHandUnit
        {
            get { return base.SecondaryHandUnit; }
        }

        private Dictionary<HandName, Bit> m_HandNameToBitMap = new Dictionary<HandName, Bit>();
        /// <summary>
        /// Written only for bits with a value formula; SyncUpBindedBit reads it only in that
        /// branch, so a bound bit's formula availability must not change between bind and sync.
        /// </summary>
        private Dictionary<HandName, double> m_HandNameToPrefixMap = new Dictionary<HandName, double>();

        public BitRadialGauge()
            : base()
        {
            TickLabelFormat = "0";
            // A prefix of 1 means values are not scaled.
            MetricPrefix = 1;
        }

        public void BindGaugingBit(string handName, Bit bit, bool detectMetricPrefixes = false)
        {
            // Parses the hand name case-insensitively; Enum.Parse throws ArgumentException for a
            // name that isn't in HandName.
            BindGaugingBit((HandName)Enum.Parse(typeof(HandName), handName, true), bit, detectMetricPrefixes);
        }

        public void BindGaugingBit(HandName handName, Bit bit, bool detectMetricPrefixes = false)
        {
            HandLayer hand;
            ValueLabelLayer valueLabel;
            // Making the hand visible here is what later enables the unit check and
            // SyncUpBindedBits for this hand.
            if (handName == HandName.Primary)
            {
                hand = PrimaryHand;
                valueLabel = PrimaryValueLabel;
                PrimaryHandVisible = true;
            }
            else
            {
                hand = SecondaryHand;
                valueLabel = SecondaryValueLabel;
                SecondaryHandVisible = true;
            }

            hand.Name = bit.Register.ID;

            if (bit.ValueFormulaAvailable())
            {
                string humanUnit = bit.ValueFormulaUnit();
                double prefix = 1;
                if (detectMetricPrefixes)
                {
                    // Example: a unit of "mV" with detection on becomes "V" with prefix 1e-3, so a
                    // human range of 0..5000 gives limits 0..5.
                    if (humanUnit.StartsWith("m"))
                    {
                        humanUnit = humanUnit.Substring(1);
                        // MetricPrefix reports the last bound prefix; each hand keeps its own
                        // scale.
                        MetricPrefix = prefix = Math.Pow(10, -3);
                    }
                    else if (humanUnit.StartsWith("u"))
                    {
                        humanUnit = humanUnit.Substring(1);
                        MetricPrefix = prefix = Math.Pow(10, -6);
                    }
                    else if (humanUnit.StartsWith("n"))
                    {
                        humanUnit = humanUnit.Substring(1);
                        MetricPrefix = prefix = Math.Pow(10, -9);
                    }
                    else if (humanUnit.StartsWith("p"))
                    {
                        humanUnit = humanUnit.Substring(1);
                        MetricPrefix = prefix = Math.Pow(10, -12);
                    }
                }
                valueLabel.Unit = humanUnit;

                var humanRange = bit.FindHumanValueLimits();
                // Limits are gauge-wide, so with two hands bound the range comes from whichever
                // bit was bound last.
                MinimumValue = prefix * humanRange.Min();
                MaximumValue = prefix * humanRange.Max();
                m_HandNameToPrefixMap[handName] = prefix;
            }
            else
            {
                // Without a formula, the raw describable range is used, no prefix is stored and
                // the label unit is left unchanged.
                MinimumValue = bit.MinBitValueDescriptable();
                MaximumValue = bit.MaxBitValueDescriptable();
            }

            // Compared after prefix stripping and case-insensitively, so "mV" and "V" pass
            // together and each hand keeps its own scale.
            if (this.PrimaryHandVisible && this.SecondaryHandVisible
                && !this.PrimaryValueLabel.Unit.InsensitivelyEquals(this.SecondaryValueLabel.Unit))
            {
                throw Exceptions.New<ArgumentException>("Gauging bits don't have a same unit.");
            }

            // Example: limits 0..50 give a range of 50, which is above 10 but not above 100, so
            // the format is "0.0"; 0..5 gives "0.00".
            var range = MaximumValue - MinimumValue;
            if (range > 100) TickLabelFormat = "0";
            else if (range > 10) TickLabelFormat = "0.0";
            else TickLabelFormat = "0.00";

            // Runs after the limits and format are set so the ticks reflect both.
            ResetTicks();

            // Rebinding the same bit is silent; binding a different bit logs a warning and
            // replaces the old one.
            if (!m_HandNameToBitMap.ContainsKey(handName))
            {
                m_HandNameToBitMap.Add(handName, bit);
            }
            else if (m_HandNameToBitMap[handName] != bit)
            {
                AppData.DataLoadLog.WarningLine("{0} {1} has binded to multiple bits.", this.Title, handName.ToString().ToLowerInvariant());
                m_HandNameToBitMap[handName] = bit;
            }

            // Positions the hand at once; unlike SyncUpBindedBits, this path does not call
            // Refresh.
            SyncUpBindedBit(handName);
        }

        public void SyncUpBindedBits()
        {
            if (this.PrimaryHandVisible) SyncUpBindedBit(HandName.Primary);
            if (this.SecondaryHandVisible) SyncUpBindedBit(HandName.Secondary);
            // A single Refresh after both hands have moved.
            Refresh();
        }

        private void SyncUpBindedBit(HandName handName)
        {
            // Logs an error and leaves the hand where it was.
            if (!m_HandNameToBitMap.ContainsKey(handName))
            {
                LogCenter.ErrorLine("No bit binded to {0} {1}.", this.Title, handName.ToString().ToLowerInvariant());
                return;
            }
            var bit = m_HandNameToBitMap[handName];

            HandLayer hand;
            ValueLabelLayer valueLabel;
            if (handName == HandName.Primary)
            {
                hand = PrimaryHand;
                valueLabel = PrimaryValueLabel;
            }
            else
            {
                hand = SecondaryHand;
                valueLabel = SecondaryValueLabel;
            }

            double value;
            if (bit.ValueFormulaAvailable())
            {
                // Same prefix scaling as the limits, so the hand stays inside
                // MinimumValue..MaximumValue.
                value = m_HandNameToPrefixMap[handName] * bit.DecodedBitValueToHumanValue().Value;
            }
            else
            {
                // The raw integer matches the raw limits set at bind time.
                value = (double)bit.IntValue;
            }
            hand.SetAngle(this, value);
            valueLabel.Value = value;
        }
    }
}

/*
 * Keeps capacity history for six gauge quantities at several time resolutions and picks which
 * series a graph shows. Each SeriesStructure receives raw samples through Add and stores every one
 * in its TenMinute series. After each block of 6, 24, 144, 1008 and 4032 samples, it appends that
 * block's mean time and mean value to the matching coarser series. GraphData owns six such
 * structures. After Resolution or any Enabled flag changes, UpdateLists must be called to rebuild
 * CapacityList, and ClearHistory empties every structure and restarts their clocks.
 */
using System; using System.Linq; using System.Collections.Generic; using System.Text; using System.Drawing; using AlraVio.Support;
namespace MAX17320 { public class GraphData { public const int TenMinute = 0; public const int Hour = 1; public const int FourHour = 2; public const int Day = 3; public const int Week = 4;
        /// <summary>
        /// Resolution should hold one of the five constants above. UpdateLists matches no branch
        /// for any other value, so CapacityList ends up empty.
        /// </summary>
        public int Resolution; public List<Series> CapacityList; public SeriesStructure RepCap; public SeriesStructure QResidual; public SeriesStructure FullCap; public SeriesStructure MixCap; public SeriesStructure FullCapNom; public SeriesStructure VFRemCap;
        public GraphData()
        {
            Resolution = TenMinute;

            // Every structure starts with Enabled false, so CapacityList stays empty until some
            // flag is set and UpdateLists runs.
            RepCap = new SeriesStructure("RepCap", Color.Crimson);
            QResidual = new SeriesStructure("QResidual", Color.DarkRed);
            FullCap = new SeriesStructure("FullCap", Color.IndianRed);
            MixCap = new SeriesStructure("MixCap", Color.Coral);
            FullCapNom = new SeriesStructure("FullCapNom", Color.Red);
            VFRemCap = new SeriesStructure("VFRemCap", Color.Tomato);

            CapacityList = new List<Series>();
        }

        /// <summary>
        /// Clears the list first, so repeated calls never duplicate entries. Enabled series are
        /// added in a fixed order, RepCap first and VFRemCap last, each taken at the resolution
        /// Resolution selects.
        /// </summary>
        public void UpdateLists()
        {
            CapacityList.Clear();

            if (Resolution == TenMinute)
            {
                if (RepCap.Enabled)
                    CapacityList.Add(RepCap.TenMinute);
                if (QResidual.Enabled)
                    CapacityList.Add(QResidual.TenMinute);
                if (FullCap.Enabled)
                    CapacityList.Add(FullCap.TenMinute);
                if (MixCap.Enabled)
                    CapacityList.Add(MixCap.TenMinute);
                if (FullCapNom.Enabled)
                    CapacityList.Add(FullCapNom.TenMinute);
                if (VFRemCap.Enabled)
                    CapacityList.Add(VFRemCap.TenMinute);
            }
            else if (Resolution == Hour)
            {
                if (RepCap.Enabled)
                    CapacityList.Add(RepCap.Hour);
                if (QResidual.Enabled)
                    CapacityList.Add(QResidual.Hour);
                if (FullCap.Enabled)
                    CapacityList.Add(FullCap.Hour);
                if (MixCap.Enabled)
                    CapacityList.Add(MixCap.Hour);
                if (FullCapNom.Enabled)
                    CapacityList.Add(FullCapNom.Hour);
                if (VFRemCap.Enabled)
                    CapacityList.Add(VFRemCap.Hour);
            }
            else if (Resolution == FourHour)
            {
                if (RepCap.Enabled)
                    CapacityList.Add(RepCap.FourHour);
                if (QResidual.Enabled)
                    CapacityList.Add(QResidual.FourHour);
                if (FullCap.Enabled)
                    CapacityList.Add(FullCap.FourHour);
                if (MixCap.Enabled)
                    CapacityList.Add(MixCap.FourHour);
                if (FullCapNom.Enabled)
                    CapacityList.Add(FullCapNom.FourHour);
                if (VFRemCap.Enabled)
                    CapacityList.Add(VFRemCap.FourHour);
            }
            else if (Resolution == Day)
            {
                if (RepCap.Enabled)
                    CapacityList.Add(RepCap.Day);
                if (QResidual.Enabled)
                    CapacityList.Add(QResidual.Day);
                if (FullCap.Enabled)
                    CapacityList.Add(FullCap.Day);
                if (MixCap.Enabled)
                    CapacityList.Add(MixCap.Day);
                if (FullCapNom.Enabled)
                    CapacityList.Add(FullCapNom.Day);
                if (VFRemCap.Enabled)
                    CapacityList.Add(VFRemCap.Day);
            }
            else if (Resolution == Week)
            {
                if (RepCap.Enabled)
                    CapacityList.Add(RepCap.Week);
                if (QResidual.Enabled)
                    CapacityList.Add(QResidual.Week);
                if (FullCap.Enabled)
                    CapacityList.Add(FullCap.Week);
                if (MixCap.Enabled)
                    CapacityList.Add(MixCap.Week);
                if (FullCapNom.Enabled)
                    CapacityList.Add(FullCapNom.Week);
                if (VFRemCap.Enabled)
                    CapacityList.Add(VFRemCap.Week);
            }
        }

        /// <summary>
        /// Resets data and averaging state only. Enabled flags and CapacityList membership stay as
        /// they were, and the next sample in each structure restarts its time at zero.
        /// </summary>
        public void ClearHistory()
        {
            RepCap.Clear();
            QResidual.Clear();
            FullCap.Clear();
            MixCap.Clear();
            FullCapNom.Clear();
            VFRemCap.Clear();
        }
    }

    /// <summary>
    /// Holds one quantity's history at six resolutions. All averaging happens inside Add, which
    /// also timestamps each sample relative to the first one.
    /// </summary>
    public class SeriesStructure
    {
        public bool Enabled;
        public Series TenMinute, Hour, FourHour, Day, Week, FourWeek;

        /// <summary>
        /// DataPoints counts samples since the last wrap, and each pair of sums below totals the
        /// values and times of the block currently being averaged for one resolution.
        /// </summary>
        private int DataPoints;
        private double HourValueSum, FourHourValueSum, DayValueSum, WeekValueSum, FourWeekValueSum;
        private double HourTimeSum, FourHourTimeSum, DayTimeSum, WeekTimeSum, FourWeekTimeSum;
        private DateTime StartTime;
        private bool FirstPoint;

        public SeriesStructure(String SeriesName, Color SeriesColor)
        {
            // Each capacity equals 1008000 divided by that series' averaging factor, for example
            // 1008000 / 6 = 168000 for Hour and 1008000 / 4032 = 250 for FourWeek. This matches
            // one full cycle of the DataPoints counter.
            TenMinute = new Series(SeriesName, SeriesColor, 1008000);
            Hour = new Series(SeriesName, SeriesColor, 168000);
            FourHour = new Series(SeriesName, SeriesColor, 42000);
            Day = new Series(SeriesName, SeriesColor, 7000);
            Week = new Series(SeriesName, SeriesColor, 1000);
            FourWeek = new Series(SeriesName, SeriesColor, 250);

            TenMinute.ClearData();
            Hour.ClearData();
            FourHour.ClearData();
            Day.ClearData();
            Week.ClearData();
            FourWeek.ClearData();

            DataPoints = 0;
            HourValueSum = 0;
            FourHourValueSum = 0;
            DayValueSum = 0;
            WeekValueSum = 0;
            FourWeekValueSum = 0;

            HourTimeSum = 0;
            FourHourTimeSum = 0;
            DayTimeSum = 0;
            WeekTimeSum = 0;
            FourWeekTimeSum = 0;

            FirstPoint = true;

            Enabled = false;
        }

        /// <summary>
        /// Setting FirstPoint back to true makes the next Add take a fresh StartTime, so times
        /// restart at zero and the first sample is seeded into every series again.
        /// </summary>
        public void Clear()
        {
            TenMinute.ClearData();
            Hour.ClearData();
            FourHour.ClearData();
            Day.ClearData();
            Week.ClearData();
            FourWeek.ClearData();

            DataPoints = 0;
            HourValueSum = 0;
            FourHourValueSum = 0;
            DayValueSum = 0;
            WeekValueSum = 0;
            FourWeekValueSum = 0;

            HourTimeSum = 0;
            FourHourTimeSum = 0;
            DayTimeSum = 0;
            WeekTimeSum = 0;
            FourWeekTimeSum = 0;

            FirstPoint = true;
        }

        /// <summary>
        /// Applies the color to all six resolutions so the quantity looks the same whichever one is
        /// shown.
        /// </summary>
        public void SetColor(Color NewColor)
        {
            TenMinute.seriesColor = NewColor;
            Hour.seriesColor = NewColor;
            FourHour.seriesColor = NewColor;
            Day.seriesColor = NewColor;
            Week.seriesColor = NewColor;
            FourWeek.seriesColor = NewColor;
        }

        public void Add(double data)
        {
            double CurrentTime = 0;

            // StartTime is taken only on the first sample. Every later time is seconds elapsed
            // since then, so the first sample's time is zero.
            if (FirstPoint)
                StartTime = DateTime.Now;

            CurrentTime = (DateTime.Now - StartTime).TotalSeconds;

            HourValueSum = HourValueSum + data;
            FourHourValueSum = FourHourValueSum + data;
            DayValueSum = DayValueSum + data;
            WeekValueSum = WeekValueSum + data;
            FourWeekValueSum = FourWeekValueSum + data;

            HourTimeSum = HourTimeSum + CurrentTime;
            FourHourTimeSum = FourHourTimeSum + CurrentTime;
            DayTimeSum = DayTimeSum + CurrentTime;
            WeekTimeSum = WeekTimeSum + CurrentTime;
            FourWeekTimeSum = FourWeekTimeSum + CurrentTime;

            TenMinute.Add(CurrentTime, data);

            // The first sample is seeded into every coarse series so each has a point before its
            // first block fills. The same sample is also counted in the first block's averages.
            if (FirstPoint)
            {
                Hour.Add(CurrentTime, data);
                FourHour.Add(CurrentTime, data);
                Day.Add(CurrentTime, data);
                Week.Add(CurrentTime, data);
                FourWeek.Add(CurrentTime, data);
                FirstPoint = false;
            }

            DataPoints = DataPoints + 1;
            // A block mean is sum divided by block size. For example, samples at 0, 600, 1200,
            // 1800, 2400 and 3000 seconds with values 10 to 15 give Hour a point at (1500, 12.5),
            // then those two sums reset.
            if (DataPoints % 6 == 0)
            {
                Hour.Add(HourTimeSum / 6, HourValueSum / 6);
                HourTimeSum = 0;
                HourValueSum = 0;
            }

            // Each larger block size is a whole multiple of the smaller ones (24 = 4 × 6, 144 = 6
            // × 24, 1008 = 7 × 144). Coarse points therefore land on the same samples where finer
            // blocks also close.
            if (DataPoints % 24 == 0)
            {
                FourHour.Add(FourHourTimeSum / 24, FourHourValueSum / 24);
                FourHourTimeSum = 0;
                FourHourValueSum = 0;
            }

            if (DataPoints % 144 == 0)
            {
                Day.Add(DayTimeSum / 144, DayValueSum / 144);
                DayTimeSum = 0;
                DayValueSum = 0;
            }

            if (DataPoints % 1008 == 0)
            {
                Week.Add(WeekTimeSum / 1008, WeekValueSum / 1008);
                WeekTimeSum = 0;
                WeekValueSum = 0;
            }

            // 4032 is four blocks of 1008 samples.
            if (DataPoints % 4032 == 0)
            {
                FourWeek.Add(FourWeekTimeSum / 4032, FourWeekValueSum / 4032);
                FourWeekTimeSum = 0;
                FourWeekValueSum = 0;
            }

            // 1008000 equals 4032 × 250 and is divisible by every block size. When the counter
            // wraps here, every sum has just been flushed, so no partial block is lost.
            if (DataPoints % 1008000 == 0)
                DataPoints = 0;
        }
    }
}

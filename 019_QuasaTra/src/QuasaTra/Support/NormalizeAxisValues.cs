using System;

namespace QuasaTra.Support
{
    /// <summary>
    /// Derives a tidy grid step and widened axis bounds from a data range, a resolution and a cap
    /// on the number of divisions. The resolution must be non-zero.
    /// </summary>
    public class NormalizeAxisValues
    {
        private double RESOLUTION;
        private double RESOLUTION_Y_MULTIPLY_5;
        private double trueResolution;

        private double maxNumberOfDivisions;
        private double axisSpan;                         //Difference between maximum and minimum axis values
        private double axisMin;
        private double axisMax;
        private double axisStep;                          //gridStep

        private double temp;
        private double normal;

        private double MS_MULTIPLIER = 1000.0;

        NormalizedAxisValues normalizedAxisValues = new NormalizedAxisValues();

        public NormalizeAxisValues(double axisMin, double axisMax, double resolution, double maxNumberOfDivisions)
        {
            this.axisMin = axisMin;
            this.axisMax = axisMax;
            axisSpan = axisMax - axisMin;
            this.maxNumberOfDivisions = maxNumberOfDivisions;

            MS_MULTIPLIER = 1 / resolution;       //Automatically adjusted multiplier to prevent overflow
            // The raw step is in resolution units. Example: a span of 100, 10 divisions and
            // resolution 0.1 give 100.
            axisStep = (axisSpan / maxNumberOfDivisions) * MS_MULTIPLIER;
            RESOLUTION = resolution * MS_MULTIPLIER;
            RESOLUTION_Y_MULTIPLY_5 = RESOLUTION * 5.0;
            trueResolution = RESOLUTION / MS_MULTIPLIER;
        }
        public NormalizedAxisValues CalculateNormals()
        {
            //Calculate axisStepNormalized
            if (axisStep < 5)
            {
                // For a raw step under 5 resolutions, this tries r, 2r ... 5r and keeps the first
                // that gives 1 to maxNumberOfDivisions divisions, falling back to r. Example: span
                // 1, resolution 0.1 and cap 4 pick about 0.3.
                double divisionsTrial = 0;
                double extendedRESOLUTION = trueResolution;  //Resolution in degrees C/millivolts

                normalizedAxisValues.axisStepNormalized = trueResolution;   //default value just in case

                for (int j = 0; j < 5; j++)
                {
                    divisionsTrial = axisSpan / extendedRESOLUTION;

                    if (divisionsTrial >= 1 && divisionsTrial <= maxNumberOfDivisions)
                    {
                        normalizedAxisValues.axisStepNormalized = extendedRESOLUTION;
                        break;
                    }
                    extendedRESOLUTION += trueResolution;
                }
            }
            else
            {
                //axisStep does not depend on what Y unit scale we work with
                //because it is divided by converter and converter is multiplying by the same factor
                temp = axisStep / RESOLUTION_Y_MULTIPLY_5;
                // Truncates down to a multiple of 5 in these units. Example: span 37, 5 divisions
                // and resolution 1 give a raw 7.4 and a step of 5.
                normal = Math.Truncate(temp) * RESOLUTION_Y_MULTIPLY_5;
                normalizedAxisValues.axisStepNormalized = normal / MS_MULTIPLIER;
            }

            // Bounds round outward onto a step multiple, then widen by two resolutions. The
            // step is non-zero for a non-zero resolution, so the bounds stay finite.
            temp = axisMin / normalizedAxisValues.axisStepNormalized;
            normal = Math.Floor(temp) * normalizedAxisValues.axisStepNormalized;
            normalizedAxisValues.axisMinNormalized = normal - 2 * trueResolution;

            temp = axisMax / normalizedAxisValues.axisStepNormalized;
            normal = Math.Ceiling(temp) * normalizedAxisValues.axisStepNormalized;
            normalizedAxisValues.axisMaxNormalized = normal + 2 * trueResolution;

            return normalizedAxisValues;
        }

        public class NormalizedAxisValues
        {
            public double axisMinNormalized;
            public double axisMaxNormalized;
            public double axisStepNormalized;
        }
    }
}

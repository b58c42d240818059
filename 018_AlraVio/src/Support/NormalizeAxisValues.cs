using System;

namespace AlraVio.Support
{
    public class NormalizeAxisValues
    {
        double RESOLUTION;
        double RESOLUTION_Y_MULTIPLY_5;
        double trueResolution;
        double maxNumberOfDivisions;
        double axisSpan;
        double axisMin;
        double axisMax;
        double axisStep;
        double temp;
        double normal;
        double MS_MULTIPLIER = 1000;
        NormalizedAxisValues normalizedAxisValues = new NormalizedAxisValues();

        public NormalizeAxisValues(double axisMin, double axisMax, double resolution, double maxNumberOfDivisions)
        {
            this.axisMin = axisMin;
            this.axisMax = axisMax;
            this.axisSpan = axisMax - axisMin;
            this.maxNumberOfDivisions = maxNumberOfDivisions;

            // Expresses the step in resolution units, so a resolution of 0.1 gives a multiplier of
            // 10.
            this.MS_MULTIPLIER = 1.0 / resolution;

            // This is the step per division in resolution units. For example, span 3, 10 divisions
            // and resolution 0.1 give 3.
            axisStep = axisSpan / maxNumberOfDivisions * MS_MULTIPLIER;


            RESOLUTION = resolution * MS_MULTIPLIER;                
            RESOLUTION_Y_MULTIPLY_5 = RESOLUTION*5;

            // This works out to the original resolution.
            this.trueResolution = RESOLUTION / MS_MULTIPLIER;

        }


        public NormalizedAxisValues CalculateNormals()
        {
            double divisions;
            int steps;

            // Below 5 resolution units, the step is searched in single-resolution increments.
            // Otherwise it is rounded down to a multiple of five resolutions.
            if (axisStep < 5)
            {
                divisions = 0;
                steps = 0;
                double s = this.trueResolution;
                // This is the fallback if none of the five tries fits.
                this.normalizedAxisValues.axisStepNormalized = this.trueResolution;


                //Determine the axis step value and make divisions fit the amount you want in the axis max size, ex. whole numbers of 1 or greater  
                for (steps = 0; steps < 5; steps++)
                {
                    divisions = axisSpan / s; //Determine how many divisions of the value in the step axis are in the axis span

                    // With span 3, resolution 0.1 and at most 10 divisions, 0.1 and 0.2 give 30
                    // and 15 divisions, so 0.3 is chosen.
                    if (divisions >= 1.0 && divisions <= this.maxNumberOfDivisions)
                    {
                        this.normalizedAxisValues.axisStepNormalized = s;
                        break;
                    }
                    else
                    {
                        //Keep increasing the axis step by the resolution you want to display, ex. 0.10
                        s = s + this.trueResolution;
                    }

                }
            }
            else
            {
                //Determine the axis step value and make divisions fit the amount you want in the axis max size, ex. whole numbers of 5 or greater
                temp = axisStep / RESOLUTION_Y_MULTIPLY_5;
                // Truncation rounds down. With resolution 1, a step of 12 becomes 10.
                normal = Math.Truncate(temp) * RESOLUTION_Y_MULTIPLY_5;
                normalizedAxisValues.axisStepNormalized  = normal / MS_MULTIPLIER;
            }


            //Determine max and min axis values
            temp = axisMin / normalizedAxisValues.axisStepNormalized;
            // Math.Floor snaps downward, then two resolutions of margin are added. With step
            // 10 and resolution 1, a minimum of 23 gives 18.
            normal = Math.Floor(temp) * normalizedAxisValues.axisStepNormalized;
            normalizedAxisValues.axisMinNormalized = normal - (2*trueResolution);

            temp = axisMax / normalizedAxisValues.axisStepNormalized;
            // With step 10 and resolution 1, a maximum of 87 gives 90 + 2 = 92.
            normal = Math.Ceiling(temp) * normalizedAxisValues.axisStepNormalized;
            normalizedAxisValues.axisMaxNormalized = normal + (2*trueResolution);            
            return normalizedAxisValues;
        }

        public class NormalizedAxisValues
        {
            public double axisStepNormalized = 0;
            public double axisMinNormalized = 0;
            public double axisMaxNormalized = 0;
        }
    }
}

namespace AlraVio.Common.Helpers
{
    /// <summary>
    /// How MaximNumericUpDown shows and steps its value. eVT_Float, eFloatType and
    /// VoltageProt4888_Max are other names of Float.
    /// </summary>
    public enum eValueType
    {
        Integer,
        Float,
        Hex,
        Binary,
        eVT_Float = Float,
        eFloatType = Float,
        VoltageProt4888_Max = Float
    }

    /// <summary>
    /// The colour helpers of CommonColor under the name the controls use.
    /// </summary>
    class ColorHelper : CommonColor
    {
    }
}

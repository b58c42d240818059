namespace QuasaTra
{
    /// <summary>
    /// The library's push button under the name the register viewer's designer uses.
    /// </summary>
    public class GarmeRa : AlraVio.GarmeRa
    {
    }

    /// <summary>
    /// The one-line editor under the name CommonConversions uses, with the bases it formats.
    /// </summary>
    class HelperLineEditor : AlraVio.Common.Editors.LineEditor
    {
        public enum eValueType { Decimal, Hex, Binary }
    }
}

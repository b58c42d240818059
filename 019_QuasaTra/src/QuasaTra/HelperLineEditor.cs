namespace QuasaTra
{
    /// <summary>
    /// The one-line editor under the name CommonConversions uses, with the bases it formats.
    /// </summary>
    class HelperLineEditor : AlraVio.Common.Editors.LineEditor
    {
        public enum eValueType { Decimal, Hex, Binary }
    }
}

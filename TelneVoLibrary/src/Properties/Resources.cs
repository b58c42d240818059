/*
 * Fixed notice texts for the About text, each a property returning a constant string.
 */
namespace TelneVo.Resources.Properties
{
    /// <summary>
    /// The notices the About text shows.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each property builds its string on every read; nothing is loaded from resource files.
        /// </summary>
        public static string LEGAL_NOTICE => "This software is provided as is, without warranty of any kind. It is meant for evaluating the supported devices on their evaluation kits.";
        public static string LINQTOEXCEL_COPYRIGHT => "LinqToExcel: reading of Excel workbooks; used under the MIT License.";
        public static string IRONPYTHON_COPYRIGHT => "IronPython: the Python scripting engine; used under the Apache License 2.0.";
        public static string FASTCOLOREDTEXTBOX_COPYRIGHT => "FastColoredTextBox: the script editor control; used under the GNU LGPL v3.";
    }
}

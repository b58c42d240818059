using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using AlraVio.Common.Editors;
using AlraVio.Common.Helpers;

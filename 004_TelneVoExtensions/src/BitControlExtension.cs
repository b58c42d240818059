using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using TelneVo.Library;

namespace TelneVo.Extensions {
	public static class BitControlExtension {
		private const int IndexWidthMargin = 3;
		private const int NameWidthMargin = 21;
		private const int DisplayWidthMargin = 21;
		/// <summary>
		/// Gives every control the same index column width; empty input makes Max throw.
		/// </summary>
		public static void DistributeIndexColumns(this IEnumerable<BitControl> bitControls, int width) {
			bitControls.Max(_bitControl => _bitControl.IndexWidth);
			bitControls.ForEach(_bitControl => _bitControl.IndexWidth = width);
		}
		/// <summary>
		/// Aligns index columns to the widest existing index width.
		/// </summary>
		public static void DistributeIndexColumns(this IEnumerable<BitControl> bitControls) {
         var max = bitControls.Max(_bitControl => _bitControl.IndexWidth);
         bitControls.DistributeIndexColumns(max);
      }
		/// <summary>
		/// Gives every control the same name column width.
		/// </summary>
		public static void DistributeNameColumns(this IEnumerable<BitControl> bitControls, int width) {
			bitControls.ForEach(_bitControl => _bitControl.NameWidth = width);
		}
		/// <summary>
		/// Uses the widest current name width plus NameWidthMargin; for widths 40 and 55 every
		/// control gets 76. Max throws on an empty sequence.
		/// </summary>
		public static void DistributeNameColumns(this IEnumerable<BitControl> bitControls) {
         var max = bitControls.Max(_bitControl => _bitControl.NameWidth) + NameWidthMargin;
         bitControls.DistributeNameColumns(max);
      }
	}
}

using System.IO;
using RC = Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView {
	/// <summary>
	/// Class that has methods for converting table data into different clipboard representations.
	/// </summary>
	internal class TableViewCSVClipboardRepresentation {

		/// <summary>
		/// Clipboard representation of the table
		/// </summary>
		/// <param name="tc">Table view data</param>
		/// <param name="data">Expanded data table indexed by coordinates</param>
		/// <returns>Clipboard representation</returns>
		internal static MemoryStream getClipboardRepresentation(RC.TableContent tc, object[,] data) {
            // The CSV form returns null, so a caller must check for null before placing this
            // stream on the clipboard.
            return null;
        }
	}
}

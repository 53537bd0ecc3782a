using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Controls
{
	class ReDataGridView : System.Windows.Forms.DataGridView
	{
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			try
			{
				// Edits in progress are cancelled before sorting so no row commit is attempted.
				CancelEdit();
				base.OnColumnHeaderMouseClick(e);
			}
			catch
			{
				// There may be errors when trying to commit the row during editing. Don't do that.
			}
		}


		public void SetFirstNRowsAsReadOnly(int numberOfFirstReadOnlyRows)
		{
			// Rows from index numberOfFirstReadOnlyRows on are made editable again; zero or less
			// unlocks all.
			for(int i = 0; i< Rows.Count; i++ )
				Rows[i].ReadOnly = i < numberOfFirstReadOnlyRows;
		}
	}
}

/*
 * Static helpers for Windows Forms controls. One recolours link cells in a grid so that only the
 * last clicked link in a column stands out. The other walks up a control's parent chain to reach
 * the hosting main form.
 */
using CardUtility.Core;
using System.Drawing;
using System.Windows.Forms;

namespace CardUtility.UI
{
    public class UiUtility
    {
        public static void ResetLinkColors(DataGridView dataGridView, DataGridViewCellEventArgs e)
        {
            if (dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewLinkCell)
            {
                foreach (var row in dataGridView.Rows)
                {
                    // Every row's cell in the clicked column is assumed to be a link cell. All of
                    // them are reset before the clicked one is highlighted, so earlier clicks lose
                    // their visited colour.
                    var cell = (row as DataGridViewRow).Cells[e.ColumnIndex] as DataGridViewLinkCell;
                    cell.VisitedLinkColor = Color.MediumBlue;
                    cell.LinkColor = Color.MediumBlue;
                }
                var clickCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewLinkCell;
                clickCell.VisitedLinkColor = Color.Purple;
                clickCell.LinkColor = Color.Purple;
            }
        }

        public static IMainForm GetMainForm(UserControl control)
        {
            Control parent = control.Parent;
            // Stops at the first ancestor whose direct base class is Form, which is then cast to
            // IMainForm.
            while (parent.GetType().BaseType != typeof(Form))
            {
                parent = parent.Parent;
            }

            return (IMainForm)parent;
        }
    }
}

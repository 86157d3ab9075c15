/*
 * IComparer over ListViewItem objects. The caller sets _SortModifier, ColumnToSort and OrderOfSort
 * and then re-sorts the list. Each comparison uses one key: the check state, the image index, or
 * the text of one column ignoring case.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CDIFCApp
{
    /// <summary>
    /// Sorts the rows of a ListView by one column: by its text, by the row's check or by its image.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public enum SortModifiers { SortByImage, SortByCheckbox, SortByText }

        public SortModifiers _SortModifier = SortModifiers.SortByText;

        public int ColumnToSort { get; set; }

        public SortOrder OrderOfSort { get; set; } = SortOrder.Ascending;

        public int Compare(object x, object y)
        {
            ListViewItem a = (ListViewItem)x, b = (ListViewItem)y;
            int result;
            if (_SortModifier == SortModifiers.SortByCheckbox)
                result = a.Checked.CompareTo(b.Checked);
            else if (_SortModifier == SortModifiers.SortByImage)
                result = a.ImageIndex.CompareTo(b.ImageIndex);
            else
                result = string.Compare(Testo(a), Testo(b), StringComparison.CurrentCultureIgnoreCase);

            if (OrderOfSort == SortOrder.Descending)
                return -result;
            // Any order other than Ascending or Descending, such as SortOrder.None, makes all rows
            // equal.
            return OrderOfSort == SortOrder.Ascending ? result : 0;
        }

        private string Testo(ListViewItem item)
        {
            // A row with fewer sub-items than the sort column compares as empty text, so such rows
            // come first in ascending order.
            return ColumnToSort < item.SubItems.Count ? item.SubItems[ColumnToSort].Text : "";
        }
    }
}

/*
 * Two IComparer implementations order ListViewItem objects by the text of one column, one
 * ascending and one descending. Both read the cell through GetText, so a column past an item's
 * subitems counts as empty text and sorts first in ascending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace miniAlert
{
    //按指定列的文字升序排列
    public class ListViewItemComparer : IComparer
    {
        private int col;

        public ListViewItemComparer(int column)
        {
            col = column;
        }

        public int Compare(object x, object y)
        {
            return String.Compare(GetText((ListViewItem)x, col), GetText((ListViewItem)y, col));
        }

        internal static string GetText(ListViewItem item, int column)
        {
            if (column < item.SubItems.Count)
                return item.SubItems[column].Text;
            return "";
        }
    }

    //按指定列的文字降序排列
    public class ListViewItemComparer2 : IComparer
    {
        private int col;

        public ListViewItemComparer2(int column)
        {
            col = column;
        }

        public int Compare(object x, object y)
        {
            // The arguments are swapped relative to ListViewItemComparer to reverse the order.
            return String.Compare(ListViewItemComparer.GetText((ListViewItem)y, col), ListViewItemComparer.GetText((ListViewItem)x, col));
        }
    }
}

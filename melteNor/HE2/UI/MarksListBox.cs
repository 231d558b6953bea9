/*
 * A list box that shows each depth mark of the assigned DepthMarks as one item, rebuilding all
 * items whenever Marks is set.
 */
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Список отметок глубин
    /// </summary>
    public class MarksListBox : ListBox
    {
        DepthMarks _marks;
        /// <summary>
        /// Получить/установить отметки глубин
        /// </summary>
        public DepthMarks Marks
        {
            get { return _marks; }
            set 
            {
                _marks = value;
                UpdateList();
            }
        }

        void UpdateList()
        {
            // BeginUpdate and EndUpdate suspend redrawing while the items are cleared and
            // refilled; a null Marks leaves the list empty.
            BeginUpdate();
            Items.Clear();
            if (Marks != null)
                foreach (double d in Marks.GetMarks())
                {
                    Items.Add(d);
                }
            EndUpdate();
        }
    }
}

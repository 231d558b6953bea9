using System;
using System.Collections.Generic;
using System.Windows.Forms;
using melteNor.Utils;
using HE2 = melteNor.HE2;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Комбо-бокс имен кривых
    /// </summary>
    public class CurvesComboBox : ComboBox
    {
        public CurvesComboBox()
        {
            // DropDownList permits only curves from the list; free text cannot be typed in.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Получить/задать текущий список кривых
        /// </summary>
        /// <remarks>
        /// Если задать список, который равен текущему списку, то ничего
        /// не происходит. В противном случае происходит перестройка списка
        /// имен кривых
        /// </remarks>
        public HE2.Data.Curve[] Curves
        {
            get
            {
                var result = new HE2.Data.Curve[Items.Count];
                this.Items.CopyTo(result, 0);
                return result;
            }
            set
            {
                // Skipping an equal list keeps the current selection and avoids rebuilding the
                // items.
                if (ArrayConverter.IsElementsEquals(this.Curves, value))
                    return;
                var old = SelectedCurve;
                this.Items.Clear();
                this.Items.AddRange(value);
                // Restores the previous curve; if it is not in the new list, the ComboBox keeps
                // nothing selected.
                SelectedCurve = old;
            }
        }

        public HE2.Data.Curve SelectedCurve
        {
            get { return this.SelectedItem as HE2.Data.Curve; }
            set { this.SelectedItem = value; }
        }
        /// <summary>
        /// Установить текущую кривую по ее имени
        /// </summary>
        /// <param name="name">имя кривой</param>
        public void SelectByName(string name)
        {
            // Selects the first curve with an exactly matching, case-sensitive name; with no match
            // the selection stays as it is.
            foreach (HE2.Data.Curve c in Items)
            {
                if( c.Name == name)
                {
                    SelectedCurve = c;
                    return;
                }
            }
        }
    }
}

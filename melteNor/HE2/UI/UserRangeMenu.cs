using System;
using System.Drawing;
using System.Windows.Forms;

using melteNor.HE2.Data;

namespace melteNor.HE2.UI {
    /// <summary>
    /// Контекстное меню пользовательского интервала: свойства, удаление, фиксация и цвет, как у
    /// меню метки.
    /// </summary>
    internal class UserRangeMenu : Selector {
        private UserRange _range;

        public UserRangeMenu(UserRange r) {
            _range = r;
            CreateObjectMenu(_range.Name, _range.Fixed, OnDialogClick, OnFixedClick, SetColor);
        }

        /// <summary>
        /// The menu stays the active selector, so Delete still removes the range.
        /// </summary>
        public override Selector Commit() {
            return this;
        }

        public override void Delete() {
            HEdit2.Undo.CreateFullUndo("Удаление интервала");
            HEdit2.Document.Ranges.Remove(_range);
            HEdit2.Undo.Commit();
        }

        private void OnDialogClick(object sender, EventArgs e) {
            // The undo step is committed only when the dialog returns OK.
            HEdit2.Undo.CreateFullUndo("Изменение интервала");
            UserRangeDialog dlg = new UserRangeDialog(_range);
            if (DialogResult.OK == dlg.ShowDialog()) {
                HEdit2.Undo.Commit();
            }
        }

        private void OnFixedClick(object sender, EventArgs e) {
            _range.Fixed = !_range.Fixed;
        }

        private void SetColor(Color c) {
            HEdit2.Undo.CreateFullUndo("Изменение цвета интервала");
            _range.Color = c;
            HEdit2.Undo.Commit();
        }
    }
}

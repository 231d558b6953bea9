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
            // The label is chosen once, when the menu is built.
            String t1 = "Зафиксировать";
            if (_range.Fixed) {
                t1 = "Разрешить перемещение";
            }
            this.Menu = new ContextMenuStrip();
            this.Menu.Items.Add(new ToolStripMenuItem("Свойства", null, new EventHandler(OnDialogClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Удалить " + _range.Name, null, new EventHandler(OnDeleteClick)));
            this.Menu.Items.Add(new ToolStripMenuItem(t1, null, new EventHandler(OnFixedClick)));
            this.Menu.Items.Add(new ToolStripSeparator());
            this.Menu.Items.Add(new ToolStripMenuItem("Красный", Button_Icons.Color_Red, new EventHandler(OnRedClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Зеленый", Button_Icons.Color_Green, new EventHandler(OnGreenClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Синий", Button_Icons.Color_Blue, new EventHandler(OnBlueClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Коричневый", Button_Icons.Color_Brown, new EventHandler(OnBrownClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Оранжевый", Button_Icons.Color_Orange, new EventHandler(OnOrangeClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Фиолетовый", Button_Icons.Color_Violet, new EventHandler(OnVioletClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Желтый", Button_Icons.Color_Yellow, new EventHandler(OnYellowClick)));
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

        private void OnDeleteClick(object sender, EventArgs e) {
            Delete();
        }

        private void OnRedClick(object sender, EventArgs e) { SetColor(Color.Red); }
        private void OnGreenClick(object sender, EventArgs e) { SetColor(Color.Green); }
        private void OnBlueClick(object sender, EventArgs e) { SetColor(Color.Blue); }
        private void OnBrownClick(object sender, EventArgs e) { SetColor(Color.Brown); }
        private void OnOrangeClick(object sender, EventArgs e) { SetColor(Color.Orange); }
        private void OnVioletClick(object sender, EventArgs e) { SetColor(Color.Violet); }
        private void OnYellowClick(object sender, EventArgs e) { SetColor(Color.Yellow); }

        private void SetColor(Color c) {
            HEdit2.Undo.CreateFullUndo("Изменение цвета интервала");
            _range.Color = c;
            HEdit2.Undo.Commit();
        }
    }
}

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using melteNor;
using melteNor.HE2.Data;
using melteNor.HE2.Print;

namespace melteNor.HE2.UI {
    /// <summary>
    /// Context menu and undo handling shared by mark movers. An undo is opened as soon as a mover
    /// is built, so that a later drag can be committed.
    /// </summary>
    internal abstract class UserMarkMover : Selector {
        public UserMarkMover(UserMark m) {
            this._mark = m;
            HEdit2.Undo.CreateFullUndo("Перемещение метки");
            // The label is chosen once, when the menu is built, so it reflects the Fixed state at
            // that moment.
            String t1 = "Зафиксировать";
            if (_mark.Fixed) {
                t1 = "Разрешить перемещение";
            }
            this.Menu = new ContextMenuStrip();
            this.Menu.Items.Add(new ToolStripMenuItem("Свойства", null, new EventHandler(OnDialogClick)));
            this.Menu.Items.Add(new ToolStripMenuItem("Удалить " + _mark.Name, null, new EventHandler(OnDeleteClick)));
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
        public override Selector Commit() {
            // Fixed marks never move, so their opened undo is not committed.
            if (!_mark.Fixed) {
                HEdit2.Undo.Commit();
            }
            return this;
        }

        public override void Delete() {
            HEdit2.Undo.CreateFullUndo("Удаление метки");
            HEdit2.Document.Marks.Remove(_mark);
            HEdit2.Undo.Commit();
        }

        protected UserMark _mark;

        private void OnDialogClick(object sender, EventArgs e) {
            // The undo step is committed only when the dialog returns OK.
            HEdit2.Undo.CreateFullUndo("Изменение метки");
            UserMarkDialog dlg = new UserMarkDialog(_mark);
            if (DialogResult.OK == dlg.ShowDialog()) {
                HEdit2.Undo.Commit();
            }
        }

        private void OnFixedClick(object sender, EventArgs e) {
            this._mark.Fixed = !this._mark.Fixed;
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
            HEdit2.Undo.CreateFullUndo("Изменение цвета метки");
            this._mark.Color = c;
            HEdit2.Undo.Commit();
        }
    }

    internal class DepthUserMarkMover : UserMarkMover {
        public DepthUserMarkMover(UserMark mark) : base(mark) { }

        public override void Drag(CurveViewSurface s, Point pos) {
            if (_mark.Fixed)
                return;
            // The depth is rounded to the configured number of decimal places, so marks land on
            // round depths.
            double depth = Math.Round(s.Y2Depth(pos.Y), HEdit2.Options.View.RoundDepth);
            _mark.Value = depth;
        }
    }
}

/*
 * Handles dragging, editing and deleting user marks, each action wrapped in an undo step on the
 * document. The base constructor opens a move undo step and builds the mark's context menu with
 * dialog, fixed and colour actions. Commit closes that step unless the mark is fixed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using melteNor;
using melteNor.HE2.Data;
using melteNor.HE2.Print;

namespace melteNor.HE2.UI {
    internal abstract class UserMarkMover : Selector {
        /// <summary>
        /// Each mover opens its undo step at creation, so it is created once per drag.
        /// </summary>
        public UserMarkMover(UserMark m) {
            this._mark = m;
            HEdit2.Undo.CreateFullUndo("Перемещение метки");
            CreateObjectMenu(_mark.Name, _mark.Fixed, OnDialogClick, OnFixedClick, SetColor);
        }
        public override Selector Commit() {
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
            HEdit2.Undo.CreateFullUndo("Изменение метки");
            UserMarkDialog dlg = new UserMarkDialog(_mark);
            if (DialogResult.OK == dlg.ShowDialog()) {
                HEdit2.Undo.Commit();
            }
            dlg.Dispose();
        }

        private void OnFixedClick(object sender, EventArgs e) {
            // Toggling the fixed flag opens no undo step.
            this._mark.Fixed = !this._mark.Fixed;
        }

        private void SetColor(Color c) {
            HEdit2.Undo.CreateFullUndo("Изменение цвета метки");
            this._mark.Color = c;
            HEdit2.Undo.Commit();
        }
    }

    internal class DepthUserMarkMover : UserMarkMover {
        public DepthUserMarkMover(UserMark mark) : base(mark) { }

        public override void Drag(CurveViewSurface s, Point pos) {
            // Fixed marks ignore drags.
            if (_mark.Fixed)
                return;
            // The cursor's Y is turned into a depth and rounded to the digit count set in the view
            // options.
            double depth = Math.Round(s.Y2Depth(pos.Y), HEdit2.Options.View.RoundDepth);
            _mark.Value = depth;
        }
    }
}

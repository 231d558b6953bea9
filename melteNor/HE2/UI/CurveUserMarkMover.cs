using System;
using System.Drawing;

using melteNor.HE2.Data;

namespace melteNor.HE2.UI {
    /// <summary>
    /// Перетаскивание метки значения кривой (Curve.ValueMarks) по оси значений.
    /// </summary>
    internal class CurveUserMarkMover : UserMarkMover {
        private Curve _curve;

        CurveUserMarkMover(UserMark m, Curve c) : base(m) {
            _curve = c;
        }

        /// <summary>
        /// Returns a mover for the first value mark of the curve within catch distance of the
        /// pointer's value, or null.
        /// </summary>
        public static Selector Select(CurveViewSurface s, Point pos, Curve crv) {
            float v = s.X2Value(pos.X, crv.ValueRange);
            foreach (UserMark m in crv.ValueMarks)
                if (s.ValueCatch(crv, (float)m.Value, v))
                    return new CurveUserMarkMover(m, crv);
            return null;
        }

        public override void Drag(CurveViewSurface s, Point pos) {
            if (_mark.Fixed)
                return;
            // Rounded to RoundValue decimal places, as the fill level is.
            _mark.Value = Math.Round((double)s.X2Value(pos.X, _curve.ValueRange), HEdit2.Options.View.RoundValue);
        }

        /// <summary>
        /// The mark belongs to the curve, not to the document, so it is removed from the curve.
        /// </summary>
        public override void Delete() {
            HEdit2.Undo.CreateFullUndo("Удаление метки");
            _curve.ValueMarks.Remove(_mark);
            HEdit2.Undo.Commit();
        }
    }
}

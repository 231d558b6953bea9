/*
 * Moves the selected curves one place up or down in the document's curve list. The two static
 * properties build a new instance on every read, and each instance is fixed to one direction. Each
 * step swaps a selected curve with its neighbour through CurveList.Exchange, and the result is
 * true if any Exchange call returned true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;

namespace melteNor.HE2.Action
{
    sealed class Action_CurvesMove : ActionBase
    {
        public static Action_CurvesMove MoveUp { get { return new Action_CurvesMove("Curves.MoveUp", "Вверх", Edit_Icons.Edit_Arrow_Up, VertDirection.Up); } }
        public static Action_CurvesMove MoveDown { get { return new Action_CurvesMove("Curves.MoveDown", "Вниз", Edit_Icons.Edit_Arrow_Down, VertDirection.Down); } }

        enum VertDirection
        {
            Up,
            Down
        }
        VertDirection Direction;

        private Action_CurvesMove(string name, string text, Image image, VertDirection direction)
            : base(name, text, image)
        {
            this.Direction = direction;

        }

        public override bool Enabled { get { return HEdit2.Selected.HasCurves; } }
        
        protected override bool DoExecute()
        {
            bool doit;
            if (Direction == VertDirection.Up)
                doit = DoMoveUp(HEdit2.Document.Curves, HEdit2.Selected.Curves);
            else
                doit = DoMoveDown(HEdit2.Document.Curves, HEdit2.Selected.Curves);
            return doit;
        }

        public bool DoMoveUp(melteNor.HE2.Data.CurveList curves, Curve[] tomove)
        {
            bool changed = false;
            foreach (Curve curve in tomove)
            {
                int i = curves.IndexOf(curve);
                changed |= curves.Exchange(i, i - 1);
            }
            return changed;
        }

        public bool DoMoveDown(melteNor.HE2.Data.CurveList curves, Curve[] tomove)
        {
            bool changed = false;
            // Walks the selection from last to first so that a block moves as a unit. With list
            // A,B,C,D and selection B,C, C swaps to index 3 first and then B swaps to index 2,
            // giving A,D,B,C. Going forward instead would swap B and C and then swap them back.
            for (int i = tomove.Length - 1; i >= 0; i--)
            {
                int j = curves.IndexOf(tomove[i]);
                changed |= curves.Exchange(j, j + 1);
            }
            return changed;
        }
    }
}

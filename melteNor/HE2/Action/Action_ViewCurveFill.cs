/*
 * Defines the on/off view actions for the curve display, each tied to one boolean in
 * HEdit2.Options.View. In each one, Checked reports the flag and Enabled requires Edit mode.
 * DoExecute inverts the flag, calls Selected.UpdateCurves to apply it, and returns true.
 */
using System;

namespace melteNor.HE2.Action
{
    /// <summary>
    /// Toggle for Options.View.CurveFill. Checked reads the stored flag, so it stays in step with
    /// changes made elsewhere.
    /// </summary>
    public sealed class Action_ViewCurveFill : ActionBase
    {
        public Action_ViewCurveFill()
            : base("View.Curve.Fill", "Показывать заливку", View_Icons.View_CurveFill, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurveFill; } }

        protected override bool DoExecute()
        {
            // Reading and writing the same flag means a repeated execution undoes the previous
            // one.
            HEdit2.Options.View.CurveFill = !HEdit2.Options.View.CurveFill;
            HEdit2.Selected.UpdateCurves();
            return true;
        }

    }

    /// <summary>
    /// Toggle for Options.View.DepthMarkValues, labelled as the marks item.
    /// </summary>
    public sealed class Action_ViewMarkValues : ActionBase
    {
        public Action_ViewMarkValues()
            : base("View.Marks.Values", "Метки", View_Icons.View_MarksValues, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.DepthMarkValues; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.DepthMarkValues = !HEdit2.Options.View.DepthMarkValues;
            HEdit2.Selected.UpdateCurves();
            return true;
        }
    }


    /// <summary>
    /// Toggle for Options.View.CurvePoints, which the menu text calls showing points.
    /// </summary>
    public sealed class Action_ViewLinePoints : ActionBase
    {
        public Action_ViewLinePoints()
            : base("View.Curve.Points", "Показывать точки", View_Icons.View_LinePoints, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurvePoints; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.CurvePoints = !HEdit2.Options.View.CurvePoints;
            HEdit2.Selected.UpdateCurves();
            return true;
        }

    }
    /// <summary>
    /// Toggle for Options.View.CurveZeroValue, labelled as the vertical line.
    /// </summary>
    public sealed class Action_ViewLineValue0 : ActionBase
    {
        public Action_ViewLineValue0()
            : base("View.Curve.Value0", "Вертикальная линия", View_Icons.View_LineValue0, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurveZeroValue; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.CurveZeroValue = !HEdit2.Options.View.CurveZeroValue;
            HEdit2.Selected.UpdateCurves();
            // Only this toggle also calls ActionList.Update after flipping its flag, which
            // refreshes action states.
            ActionList.Update();
            return true;
        }

    }
    /// <summary>
    /// Toggle for Options.View.CurveZeroDepth, labelled as the horizontal line.
    /// </summary>
    public sealed class Action_ViewLineDepth0 : ActionBase
    {
        public Action_ViewLineDepth0()
            : base("View.Curve.Depth0", "Горизонтальная линия", View_Icons.View_LineDepth0, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurveZeroDepth; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.CurveZeroDepth = !HEdit2.Options.View.CurveZeroDepth;
            HEdit2.Selected.UpdateCurves();
            return true;
        }

    }


    /// <summary>
    /// Toggle for Options.View.CurveDepthNet, labelled as the horizontal grid.
    /// </summary>
    public sealed class Action_ViewDepthNet : ActionBase
    {
        public Action_ViewDepthNet()
            : base("View.Curve.DepthNet", "Горизонтальная сетка", View_Icons.View_DepthNet, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurveDepthNet; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.CurveDepthNet = !HEdit2.Options.View.CurveDepthNet;
            HEdit2.Selected.UpdateCurves();
            return true;
        }

    }


    /// <summary>
    /// Toggle for Options.View.CurveValueNet, labelled as the vertical grid.
    /// </summary>
    public sealed class Action_ViewValueNet : ActionBase
    {

        public Action_ViewValueNet()
            : base("View.Curve.ValueNet", "вертикальная сетка", View_Icons.View_ValueNet, false) { }

        public override bool Enabled { get { return HEdit2.Mode == HeMode.Edit; } }
        public override bool Checked { get { return HEdit2.Options.View.CurveValueNet; } }

        protected override bool DoExecute()
        {
            HEdit2.Options.View.CurveValueNet = !HEdit2.Options.View.CurveValueNet;
            HEdit2.Selected.UpdateCurves();
            return true;
        }

    }
}

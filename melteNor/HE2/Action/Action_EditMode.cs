/*
 * Switches the edit panel between selection, pen, shift and zoom modes. Each static property
 * creates a new instance bound to one CurveViewMode. DoExecute writes that mode to
 * PanelEdit.Instance and then calls ActionList.Update. Because Checked compares against the
 * panel's mode, only the action for the new mode reads as checked.
 */
using System;
using System.Drawing;
using melteNor.HE2.UI;

namespace melteNor.HE2.Action
{
    public class Action_EditMode : ActionBase
    {
        public static Action_EditMode Edit { get { return new Action_EditMode("Edit.Mode.Select", "Редактирование", Edit_Icons.Edit_View_Select, CurveViewMode.Selection); } }
        public static Action_EditMode Pen { get { return new Action_EditMode("Edit.Mode.Pen", "Карандаш", Edit_Icons.Edit_View_Pen, CurveViewMode.Pen); } }
        public static Action_EditMode Shift { get { return new Action_EditMode("Edit.Mode.Shift", "Сдвиг", Edit_Icons.Edit_View_Drift, CurveViewMode.Shift); } }
        public static Action_EditMode Zoom { get { return new Action_EditMode("Edit.Mode.Zoom", "Масштаб", Edit_Icons.Edit_View_Zoom, CurveViewMode.Zoom); } }

        CurveViewMode _type;
        protected Action_EditMode(string name, string text, Image image, CurveViewMode type)
            : base(name, text, image, false)
        { 
            _type=type;
        }

        public override bool Enabled { get { return true; } }

        public override bool Checked
        {
            get
            {
                PanelEdit panel = PanelEdit.Instance;
                // Unchecked while no edit panel exists; otherwise checked only for the action
                // whose mode the panel currently has.
                return panel != null && panel.Mode == _type;
            }
        }

        protected override bool DoExecute()
        {
            PanelEdit.Instance.Mode = _type;
            ActionList.Update();
            return true;
        }
    }
}

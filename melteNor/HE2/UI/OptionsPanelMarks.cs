/*
 * Shows the depth-mark options as a column of labelled fields and check boxes, built in code by
 * Add with one control per row. The constructor lays the controls out first and then copies the
 * current HEdit2.Options.Marks values into them. Apply parses the text back into the same options
 * object, so edits that are never applied leave the options untouched.
 */
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for depth marks: their step, the allowed error, the shift of shows and the
/// import of marks. Values are written to the shared options only in Apply.
/// </summary>
public class OptionsPanelMarks : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private TextBoxFloat textBaseCpm;
    private TextBoxFloat textStep;
    private TextBoxFloat textStepError;
    private TextBoxFloat textEx;
    private CheckBox bImportMarks;
    private TextBox textImportCurve;
    private TextBoxFloat textImportValue;
    private TextBoxFloat textLy;
    private CheckBox bAutocorrectCPM;

    public OptionsPanelMarks()
    {
        InitializeComponent();
        MarkOptions opt = HEdit2.Options.Marks;
        textBaseCpm.Value = opt.BaseCpm;
        textStep.Value = opt.Step;
        textStepError.Value = opt.StepError;
        textEx.Value = opt.Ex;
        bImportMarks.Checked = opt.ImportMarks;
        textImportCurve.Text = opt.ImportCurve;
        // ImportValue is set through ValueF and parsed back with Str.ToFloat in Apply, unlike the
        // fields around it.
        textImportValue.ValueF = opt.ImportValue;
        textLy.Value = opt.Ly;
        bAutocorrectCPM.Checked = opt.AutocorrectCPM;
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Отметки";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_Marks;
    }

    public void Apply()
    {
        MarkOptions opt = HEdit2.Options.Marks;
        // Unparsable text keeps the previous value; an empty delay means "not set" (NaN).
        opt.BaseCpm = Str.ToDouble(textBaseCpm.Text, opt.BaseCpm);
        opt.Step = Str.ToDouble(textStep.Text, opt.Step);
        opt.StepError = Str.ToDouble(textStepError.Text, opt.StepError);
        opt.Ex = Str.ToDouble(textEx.Text, opt.Ex);
        opt.ImportMarks = bImportMarks.Checked;
        opt.ImportCurve = textImportCurve.Text;
        opt.ImportValue = Str.ToFloat(textImportValue.Text, opt.ImportValue);
        opt.Ly = textLy.Text == "" ? double.NaN : Str.ToDouble(textLy.Text, opt.Ly);
        opt.AutocorrectCPM = bAutocorrectCPM.Checked;
    }

    T Add<T>(T ctl, string name, string label, int row) where T : Control
    {
        // Rows are 26 points apart from a top of 11, so row 4 starts at y = 115; the label sits 3
        // points lower to line up with the field's text.
        int y = 11 + row * 26;
        if (label != null)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Location = new Point(14, y + 3);
            l.Text = label;
            Controls.Add(l);
        }
        ctl.Name = name;
        // A control without a label is a check box carrying its own text, so it starts near the
        // left edge and is 330 wide; labelled fields sit at x = 250 and are 100 wide.
        ctl.Location = new Point(label != null ? 250 : 17, y);
        ctl.Size = new Size(label != null ? 100 : 330, 20);
        Controls.Add(ctl);
        return ctl;
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        textBaseCpm = Add(new TextBoxFloat(), "textBaseCpm", "Базовый шаг отметок (ЦПМ)", 0);
        textStep = Add(new TextBoxFloat(), "textStep", "Шаг отметок", 1);
        textStepError = Add(new TextBoxFloat(), "textStepError", "Допустимое отклонение шага, %", 2);
        textEx = Add(new TextBoxFloat(), "textEx", "Сдвиг отметок до проявлений", 3);
        bImportMarks = Add(new CheckBox(), "bImportMarks", null, 4);
        bImportMarks.Text = "Импортировать отметки";
        textImportCurve = Add(new TextBox(), "textImportCurve", "Канал меток", 5);
        textImportValue = Add(new TextBoxFloat(), "textImportValue", "Значение меток", 6);
        textLy = Add(new TextBoxFloat(), "textLy", "Перетяжка, мм", 7);
        bAutocorrectCPM = Add(new CheckBox(), "bAutocorrectCPM", null, 8);
        bAutocorrectCPM.Text = "Автоподбор ЦПМ";
        this.Name = "OptionsPanelMarks";
        this.Size = new System.Drawing.Size(399, 250);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

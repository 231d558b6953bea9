/*
 * Shows the print options in a two-column grid of labelled fields built in code by Add, plus a
 * head-template path with a browse button. The constructor builds the controls, fills the scale
 * list from opt.Scales and then loads each current value from HEdit2.Options.Print. Apply writes
 * them back: the scale and dash styles come straight from their combo boxes, the numbers go
 * through Str.ToFloat, and the template path is trimmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for printing: scale, line widths, page sizes, step lines and the head template
/// file of new pages. Values are written to the shared options only in Apply.
/// </summary>
public class OptionsPanelPrint : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private ComboBox cScale;
    private TextBoxFloat textCurveWidth;
    private TextBoxFloat textBorderWidth;
    private TextBoxFloat textCurveScaleHeight;
    private TextBoxFloat textPageWidth;
    private TextBoxFloat textPageMargin;
    private TextBoxFloat textStepSize;
    private DashStyleComboBox cStepLineStyle;
    private TextBoxFloat textStepLineWidth;
    private TextBoxFloat textCurveStepSize;
    private DashStyleComboBox cCurveStepStyle;
    private TextBoxFloat textCurveStepWidth;
    private TextBox textHeadTemplate;
    private Button btnHeadTemplate;

    public OptionsPanelPrint()
    {
        InitializeComponent();
        PrintOptions opt = HEdit2.Options.Print;
        // The list is filled before SelectedItem is set, since a combo box can only select an item
        // it already holds; a scale missing from the list leaves nothing selected, and Apply then
        // keeps the old Scale.
        cScale.Items.AddRange(opt.Scales);
        cScale.SelectedItem = opt.Scale;
        textCurveWidth.ValueF = opt.CurveWidth;
        textBorderWidth.ValueF = opt.BorderWidth;
        textCurveScaleHeight.ValueF = opt.CurveScaleHeight;
        textPageWidth.ValueF = opt.PageWidth;
        textPageMargin.ValueF = opt.PageMargin;
        textStepSize.ValueF = opt.StepSize;
        cStepLineStyle.SelectedDashStyle = opt.StepLineStyle;
        textStepLineWidth.ValueF = opt.StepLineWidth;
        textCurveStepSize.ValueF = opt.CurveStepSize;
        cCurveStepStyle.SelectedDashStyle = opt.CurveStepStyle;
        textCurveStepWidth.ValueF = opt.CurveStepWidth;
        textHeadTemplate.Text = opt.HeadTemplate;
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Печать";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_Print;
    }

    public void Apply()
    {
        PrintOptions opt = HEdit2.Options.Print;
        // Unparsable text keeps the previous value.
        if (cScale.SelectedItem != null) opt.Scale = (int)cScale.SelectedItem;
        opt.CurveWidth = Str.ToFloat(textCurveWidth.Text, opt.CurveWidth);
        opt.BorderWidth = Str.ToFloat(textBorderWidth.Text, opt.BorderWidth);
        opt.CurveScaleHeight = Str.ToFloat(textCurveScaleHeight.Text, opt.CurveScaleHeight);
        opt.PageWidth = Str.ToFloat(textPageWidth.Text, opt.PageWidth);
        opt.PageMargin = Str.ToFloat(textPageMargin.Text, opt.PageMargin);
        opt.StepSize = Str.ToFloat(textStepSize.Text, opt.StepSize);
        opt.StepLineStyle = cStepLineStyle.SelectedDashStyle;
        opt.StepLineWidth = Str.ToFloat(textStepLineWidth.Text, opt.StepLineWidth);
        opt.CurveStepSize = Str.ToFloat(textCurveStepSize.Text, opt.CurveStepSize);
        opt.CurveStepStyle = cCurveStepStyle.SelectedDashStyle;
        opt.CurveStepWidth = Str.ToFloat(textCurveStepWidth.Text, opt.CurveStepWidth);
        // An empty line means the built-in head (Action_PageAdd loads DefaultHeadTemplate then).
        opt.HeadTemplate = textHeadTemplate.Text.Trim();
    }

    private void DoHeadTemplate_Click(object sender, EventArgs e)
    {
        // The dialog opens in the configured head folder and lists only XML templates; cancelling
        // keeps whatever path is already typed.
        OpenFileDialog diag = new OpenFileDialog();
        diag.Filter = "Xml page template|*.xml";
        diag.InitialDirectory = HEdit2.Options.Path.HeadFolder;
        if (diag.ShowDialog() == DialogResult.OK)
            textHeadTemplate.Text = diag.FileName;
    }

    /// <summary>
    /// Places a label and its field in row of column col (two columns of 280 points).
    /// </summary>
    T Add<T>(T ctl, string name, string label, int col, int row) where T : Control
    {
        // Columns are 280 points apart and rows 26, so column 1, row 3 starts at (294, 89); the
        // field follows its label 165 points to the right and is 90 wide.
        int x = 14 + col * 280, y = 11 + row * 26;
        Label l = new Label();
        l.AutoSize = true;
        l.Location = new Point(x, y + 3);
        l.Text = label;
        Controls.Add(l);
        ctl.Name = name;
        ctl.Location = new Point(x + 165, y);
        ctl.Size = new Size(90, 20);
        Controls.Add(ctl);
        return ctl;
    }

    /// <summary>
    /// The head template goes in row 7 (y = 193), skipping row 6; its box is widened to 340 so it
    /// ends at x = 519, just left of the browse button at 522, and the hint line follows at y =
    /// 222.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        cScale = Add(new ComboBox(), "cScale", "Масштаб 1:", 0, 0);
        cScale.DropDownStyle = ComboBoxStyle.DropDownList;
        textPageWidth = Add(new TextBoxFloat(), "textPageWidth", "Ширина страницы, мм", 0, 1);
        textPageMargin = Add(new TextBoxFloat(), "textPageMargin", "Отступ страницы, мм", 0, 2);
        textBorderWidth = Add(new TextBoxFloat(), "textBorderWidth", "Толщина границ, мм", 0, 3);
        textCurveWidth = Add(new TextBoxFloat(), "textCurveWidth", "Толщина линии кривой, мм", 0, 4);
        textCurveScaleHeight = Add(new TextBoxFloat(), "textCurveScaleHeight", "Высота шкалы кривых, мм", 0, 5);
        textStepSize = Add(new TextBoxFloat(), "textStepSize", "Шаг линий глубины, м", 1, 0);
        cStepLineStyle = Add(new DashStyleComboBox(), "cStepLineStyle", "Стиль линий шага", 1, 1);
        textStepLineWidth = Add(new TextBoxFloat(), "textStepLineWidth", "Толщина линий шага, мм", 1, 2);
        textCurveStepSize = Add(new TextBoxFloat(), "textCurveStepSize", "Шаг точек на кривой, м", 1, 3);
        cCurveStepStyle = Add(new DashStyleComboBox(), "cCurveStepStyle", "Стиль точек на кривой", 1, 4);
        textCurveStepWidth = Add(new TextBoxFloat(), "textCurveStepWidth", "Толщина точек, мм", 1, 5);
        textHeadTemplate = Add(new TextBox(), "textHeadTemplate", "Шаблон шапки страницы", 0, 7);
        textHeadTemplate.Size = new Size(340, 20);
        btnHeadTemplate = new Button();
        btnHeadTemplate.Name = "btnHeadTemplate";
        btnHeadTemplate.Location = new Point(522, 192);
        btnHeadTemplate.Size = new Size(30, 22);
        btnHeadTemplate.Text = "...";
        btnHeadTemplate.Click += new EventHandler(DoHeadTemplate_Click);
        Controls.Add(btnHeadTemplate);
        Label hint = new Label();
        hint.AutoSize = true;
        hint.Location = new Point(14, 222);
        hint.Text = "Пустая строка - шапка по умолчанию";
        Controls.Add(hint);
        this.Name = "OptionsPanelPrint";
        this.Size = new System.Drawing.Size(570, 250);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

/*
 * Mirrors HEdit2.Options.View.Stat in seven display check boxes, a check box for an automatic
 * class count and a spinner for the count. InitializeComponent builds the controls in code through
 * AddCheck and attaches the CheckedChanged handler. The constructor then loads the stored values,
 * and Apply writes them back. The spinner is enabled only while the automatic check box is
 * cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for the statistics shown over curve intervals (ViewOptions.Stat), the same flags
/// as the Curve.Stat commands, and the class count of the modes. Values are written to the shared
/// options only in Apply.
/// </summary>
public class OptionsPanelStat : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private CheckBox bMin;
    private CheckBox bAvg;
    private CheckBox bMax;
    private CheckBox bMediana;
    private CheckBox bMod;
    private CheckBox bAvgSquare;
    private CheckBox bCommon;
    private CheckBox bModCountAuto;
    private NumericUpDown nModCount;

    public OptionsPanelStat()
    {
        InitializeComponent();
        ViewOptions.Statistics opt = HEdit2.Options.View.Stat;
        bMin.Checked = opt.Min;
        bAvg.Checked = opt.Avg;
        bMax.Checked = opt.Max;
        bMediana.Checked = opt.Mediana;
        bMod.Checked = opt.Mod;
        bAvgSquare.Checked = opt.AvgSquare;
        bCommon.Checked = opt.Common;
        // NumericUpDown throws ArgumentOutOfRangeException if opt.ModCount lies outside the
        // 1..1000 limits set in InitializeComponent.
        nModCount.Value = opt.ModCount;
        bModCountAuto.Checked = opt.ModCountAuto;
        // Setting Checked raises CheckedChanged only when the value actually changes, so this
        // direct call makes sure the spinner's Enabled state matches in either case.
        DoModCountAuto_Changed(null, EventArgs.Empty);
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Статистика";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_Stat;
    }

    public void Apply()
    {
        ViewOptions.Statistics opt = HEdit2.Options.View.Stat;
        opt.Min = bMin.Checked;
        opt.Avg = bAvg.Checked;
        opt.Max = bMax.Checked;
        opt.Mediana = bMediana.Checked;
        opt.Mod = bMod.Checked;
        opt.AvgSquare = bAvgSquare.Checked;
        opt.Common = bCommon.Checked;
        opt.ModCountAuto = bModCountAuto.Checked;
        // The count is kept even while automatic, so it returns when the box is cleared.
        opt.ModCount = (int)nModCount.Value;
    }

    // The class count is used only when it is not chosen automatically.
    private void DoModCountAuto_Changed(object sender, EventArgs e)
    {
        nModCount.Enabled = !bModCountAuto.Checked;
    }

    /// <summary>
    /// Stacks check boxes at x = 17, 24 pixels apart starting from y = 11. For example, row 3 gives
    /// y = 83.
    /// </summary>
    CheckBox AddCheck(string name, string text, int row)
    {
        CheckBox b = new CheckBox();
        b.AutoSize = true;
        b.Name = name;
        b.Location = new Point(17, 11 + row * 24);
        b.Text = text;
        Controls.Add(b);
        return b;
    }

    /// <summary>
    /// Row 7 is left empty as a gap. The class count label and spinner share row 9 (y = 227), and
    /// the label sits 3 pixels lower so it lines up with the spinner text.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        bMin = AddCheck("bMin", "Показывать минимальное значение", 0);
        bAvg = AddCheck("bAvg", "Показывать среднее значение", 1);
        bMax = AddCheck("bMax", "Показывать максимальное значение", 2);
        bMediana = AddCheck("bMediana", "Показывать медианное среднее", 3);
        bMod = AddCheck("bMod", "Показывать значения мод", 4);
        bAvgSquare = AddCheck("bAvgSquare", "Показывать среднеквадратическое отклонение", 5);
        bCommon = AddCheck("bCommon", "Показывать общую статистику для всех интервалов", 6);
        bModCountAuto = AddCheck("bModCountAuto", "Число классов мод выбирать автоматически", 8);
        bModCountAuto.CheckedChanged += new EventHandler(DoModCountAuto_Changed);
        Label label1 = new Label();
        label1.AutoSize = true;
        label1.Location = new Point(14, 11 + 9 * 24 + 3);
        label1.Text = "Число классов мод";
        Controls.Add(label1);
        nModCount = new NumericUpDown();
        nModCount.Name = "nModCount";
        nModCount.Location = new Point(172, 11 + 9 * 24);
        nModCount.Size = new Size(80, 20);
        nModCount.Minimum = 1;
        nModCount.Maximum = 1000;
        Controls.Add(nModCount);
        this.Name = "OptionsPanelStat";
        this.Size = new System.Drawing.Size(399, 260);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

/*
 * Shows and edits the error settings held in HEdit2.Options.RMS through three check boxes and a
 * float box for the interval. The constructor copies the stored values into the controls, and
 * Apply copies them back. InitializeComponent has to run before either step, because the controls
 * do not exist until it has run.
 */
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for measurement errors: which error figures are calculated and shown, and the
/// interval they are counted over. Values are written to the shared options only in Apply.
/// </summary>
public class OptionsPanelRMS : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private System.Windows.Forms.CheckBox bRefRMS;
    private System.Windows.Forms.CheckBox bGradientRMS;
    private System.Windows.Forms.CheckBox bAbsRMS;
    private System.Windows.Forms.Label label1;
    private melteNor.UI.TextBoxFloat textInterval;

    public OptionsPanelRMS()
    {
        // The controls are created here, so this call has to come before the option values are
        // copied into them.
        InitializeComponent();
        RMSOptions opt = HEdit2.Options.RMS;
        bRefRMS.Checked = opt.UseRefRMS;
        bGradientRMS.Checked = opt.UseGradientRMS;
        bAbsRMS.Checked = opt.UseAbsRMS;
        textInterval.Value = opt.Interval;
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Погрешности";
    }

    /// <summary>
    /// Options_Icons has no icon of its own for errors; they are statistics of two curves.
    /// </summary>
    public Image GetIcon()
    {
        return Options_Icons.Options_Stat;
    }

    public void Apply()
    {
        RMSOptions opt = HEdit2.Options.RMS;
        opt.UseRefRMS = bRefRMS.Checked;
        opt.UseGradientRMS = bGradientRMS.Checked;
        opt.UseAbsRMS = bAbsRMS.Checked;
        // Unparsable text keeps the previous interval.
        opt.Interval = Str.ToDouble(textInterval.Text, opt.Interval);
    }

    /// <summary>
    /// The tab order runs through the three check boxes from top to bottom and then to the interval
    /// box (TabIndex 0 to 3); label1 has no TabIndex set.
    /// </summary>
    private void InitializeComponent()
    {
        this.bRefRMS = new System.Windows.Forms.CheckBox();
        this.bGradientRMS = new System.Windows.Forms.CheckBox();
        this.bAbsRMS = new System.Windows.Forms.CheckBox();
        this.label1 = new System.Windows.Forms.Label();
        this.textInterval = new melteNor.UI.TextBoxFloat();
        this.SuspendLayout();
        // 
        // bRefRMS
        // 
        this.bRefRMS.AutoSize = true;
        this.bRefRMS.Location = new System.Drawing.Point(17, 14);
        this.bRefRMS.Name = "bRefRMS";
        this.bRefRMS.TabIndex = 0;
        this.bRefRMS.Text = "Относительная среднеквадратическая погрешность";
        // 
        // bGradientRMS
        // 
        this.bGradientRMS.AutoSize = true;
        this.bGradientRMS.Location = new System.Drawing.Point(17, 40);
        this.bGradientRMS.Name = "bGradientRMS";
        this.bGradientRMS.TabIndex = 1;
        this.bGradientRMS.Text = "Относительная среднеквадратическая погрешность (градиент)";
        // 
        // bAbsRMS
        // 
        this.bAbsRMS.AutoSize = true;
        this.bAbsRMS.Location = new System.Drawing.Point(17, 66);
        this.bAbsRMS.Name = "bAbsRMS";
        this.bAbsRMS.TabIndex = 2;
        this.bAbsRMS.Text = "Абсолютная среднеквадратическая погрешность";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(14, 100);
        this.label1.Name = "label1";
        this.label1.Text = "Интервал расчета, м";
        // 
        // textInterval
        // 
        this.textInterval.Location = new System.Drawing.Point(172, 97);
        this.textInterval.Name = "textInterval";
        this.textInterval.Size = new System.Drawing.Size(100, 20);
        this.textInterval.TabIndex = 3;
        // 
        // OptionsPanelRMS
        // 
        this.Controls.Add(this.textInterval);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.bAbsRMS);
        this.Controls.Add(this.bGradientRMS);
        this.Controls.Add(this.bRefRMS);
        this.Name = "OptionsPanelRMS";
        this.Size = new System.Drawing.Size(450, 139);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

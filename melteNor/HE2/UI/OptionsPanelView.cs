/*
 * Loads the view options into two text boxes and a track bar when constructed, and Apply copies
 * them back into HEdit2.Options.View. ToString and GetIcon supply the caption and icon for the
 * options panel interface.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;
using melteNor.HE2;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for rounding and interval background brightness; values are written to the shared
/// options only in Apply.
/// </summary>
public class OptionsPanelView : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textRoundDepth;
    private System.Windows.Forms.TextBox textRoundValue;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TrackBar tRangeBrightness;

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if(components != null)components.Dispose();
        }
        base.Dispose( disposing );
    }
        
    // IOptionsPanel IMPLEMENTATION

    
    public override string ToString()
    {
        return "Вид";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_View;
    }

    public void Apply()
    {
        ViewOptions opt = HEdit2.Options.View;
        // Unparsable text keeps the previous rounding value.
        opt.RoundDepth = Str.ToInt(textRoundDepth.Text, opt.RoundDepth);
        // As with depth, text that cannot be parsed keeps the stored value.
        opt.RoundValue = Str.ToInt(textRoundValue.Text, opt.RoundValue);
        // The track bar runs 10..100 and maps to brightness 0.1..1.0.
        opt.RangeBrightness = (float)tRangeBrightness.Value / 100f;
    }

    /// <summary>
    /// The track bar's starting value of 10 is replaced by the constructor with the stored
    /// brightness.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.textRoundDepth = new System.Windows.Forms.TextBox();
        this.textRoundValue = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.tRangeBrightness = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.tRangeBrightness)).BeginInit();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(14, 14);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(117, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Округлять глубину до";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(251, 14);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(120, 13);
        this.label2.TabIndex = 1;
        this.label2.Text = "знаков после запятой";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(14, 36);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(125, 13);
        this.label3.TabIndex = 2;
        this.label3.Text = "Округлять значения до";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(251, 39);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(120, 13);
        this.label4.TabIndex = 3;
        this.label4.Text = "знаков после запятой";
        // 
        // textRoundDepth
        // 
        this.textRoundDepth.Location = new System.Drawing.Point(145, 11);
        this.textRoundDepth.Name = "textRoundDepth";
        this.textRoundDepth.Size = new System.Drawing.Size(100, 20);
        this.textRoundDepth.TabIndex = 4;
        // 
        // textRoundValue
        // 
        this.textRoundValue.Location = new System.Drawing.Point(145, 36);
        this.textRoundValue.Name = "textRoundValue";
        this.textRoundValue.Size = new System.Drawing.Size(100, 20);
        this.textRoundValue.TabIndex = 5;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(14, 63);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(141, 13);
        this.label5.TabIndex = 6;
        this.label5.Text = "Яркость фона интервалов";
        // 
        // tRangeBrightness
        // 
        this.tRangeBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.tRangeBrightness.Location = new System.Drawing.Point(172, 63);
        this.tRangeBrightness.Maximum = 100;
        this.tRangeBrightness.Minimum = 10;
        this.tRangeBrightness.Name = "tRangeBrightness";
        this.tRangeBrightness.Size = new System.Drawing.Size(199, 45);
        this.tRangeBrightness.TabIndex = 8;
        this.tRangeBrightness.Value = 10;
        // 
        // OptionsPanelView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tRangeBrightness);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.textRoundValue);
        this.Controls.Add(this.textRoundDepth);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Name = "OptionsPanelView";
        this.Size = new System.Drawing.Size(399, 139);
        ((System.ComponentModel.ISupportInitialize)(this.tRangeBrightness)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    public OptionsPanelView()
    {
        InitializeComponent();
        // The options are read after InitializeComponent, because the text boxes and track bar
        // must exist before they can be filled.
        ViewOptions opt = HEdit2.Options.View;
        textRoundDepth.Text = opt.RoundDepth.ToString();
        textRoundValue.Text = opt.RoundValue.ToString();
        // Brightness is stored as a fraction; a value outside 0.1..1.0 would fall outside the
        // track bar range.
        tRangeBrightness.Value = (int)System.Math.Round(opt.RangeBrightness * 100);
    }
}

}

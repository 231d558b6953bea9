/*
 * Fills a two-column grid with one row (key, value) for each ValueItem in
 * HEdit2.Options.DefaultValues. Apply clears that collection and rebuilds it from the grid, so a
 * row deleted in the grid disappears from the options.
 */
using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for the default well values that a new document starts with. The table edits a
/// copy; Apply replaces the shared values with its rows.
/// </summary>
public class OptionsPanelValues : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DataGridView gridValues;
    private System.Windows.Forms.DataGridViewTextBoxColumn colKey;
    private System.Windows.Forms.DataGridViewTextBoxColumn colValue;

    public OptionsPanelValues()
    {
        InitializeComponent();
        foreach (ValueItem v in HEdit2.Options.DefaultValues)
        {
            gridValues.Rows.Add(v.Key, v.Value);
        }
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Параметры скважины";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_Table;
    }

    /// <summary>
    /// Rows without a name are dropped; of two rows with one name (ignoring case) the later value
    /// wins. The history lists of the values are kept.
    /// </summary>
    public void Apply()
    {
        // Commits a cell that is still being edited, so the text the user is typing is included in
        // what is read below.
        gridValues.EndEdit();
        ValueOptions opt = HEdit2.Options.DefaultValues;
        opt.Clear();
        foreach (DataGridViewRow row in gridValues.Rows)
        {
            // The grid's empty row for adding entries holds no data.
            if (row.IsNewRow) continue;
            // Convert.ToString turns a null cell into an empty string, so an untouched name cell
            // is dropped at the next check instead of failing in Trim. A null value cell is stored
            // as "".
            string key = System.Convert.ToString(row.Cells[0].Value).Trim();
            if (key == "") continue;
            opt.SetValue(key, System.Convert.ToString(row.Cells[1].Value));
        }
    }

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.gridValues = new System.Windows.Forms.DataGridView();
        this.colKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.gridValues)).BeginInit();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(14, 14);
        this.label1.Name = "label1";
        this.label1.Text = "Значения параметров скважины для нового документа";
        // 
        // colKey
        // 
        this.colKey.HeaderText = "Параметр";
        this.colKey.Name = "colKey";
        this.colKey.Width = 150;
        // 
        // colValue
        // 
        this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.colValue.HeaderText = "Значение";
        this.colValue.Name = "colValue";
        // 
        // gridValues
        // 
        this.gridValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gridValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.gridValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colKey, this.colValue });
        this.gridValues.Location = new System.Drawing.Point(17, 36);
        this.gridValues.Name = "gridValues";
        this.gridValues.RowHeadersWidth = 24;
        this.gridValues.Size = new System.Drawing.Size(365, 200);
        this.gridValues.TabIndex = 0;
        // 
        // OptionsPanelValues
        // 
        this.Controls.Add(this.gridValues);
        this.Controls.Add(this.label1);
        this.Name = "OptionsPanelValues";
        this.Size = new System.Drawing.Size(399, 250);
        ((System.ComponentModel.ISupportInitialize)(this.gridValues)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

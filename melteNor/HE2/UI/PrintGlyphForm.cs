/*
 * Edits a Glyph in place through a PropertyGrid and keeps a snapshot so Cancel can undo the edits.
 * The constructor calls Save before the dialog is shown. Execute shows the form modally and calls
 * Restore for any result other than OK. Save and Restore use the same _props collection, so each
 * entry in _saved lines up with its property by index.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
/// <summary>
/// Свойства страницы или объекта страницы (текст, заголовок, область диаграмм, кривая,
/// шкала). Сетка правит сам объект; отмена возвращает значения, бывшие до диалога.
/// </summary>
public class PrintGlyphForm : Form
{
    private PropertyGrid grid;
    private Button btnOK;
    private Button btnCancel;

    private readonly Glyph _glyph;
    private PropertyDescriptorCollection _props;
    private object[] _saved;

    public PrintGlyphForm(Glyph glyph)
    {
        InitializeComponent();
        _glyph = glyph;
        grid.SelectedObject = glyph;
        Save();
    }

    /// <summary>
    /// true - правка принята (OK)
    /// </summary>
    public static bool Execute(Glyph glyph)
    {
        // The form is disposed only after Restore has finished reading _props and _saved.
        using (PrintGlyphForm dlg = new PrintGlyphForm(glyph))
        {
            // Closing the window with its close button also gives a result other than OK, so it is
            // handled like Cancel.
            if (dlg.ShowDialog() == DialogResult.OK)
                return true;
            dlg.Restore();
            return false;
        }
    }

    // Ширина, высота и т.п. меняют объект без пересчёта: раскладку пересчитывает Update
    private void DoOK_Click(object sender, EventArgs e)
    {
        _glyph.Update();
        DialogResult = DialogResult.OK;
    }

    // Запоминаются значения свойств, которые сетка может править
    private void Save()
    {
        // The Browsable filter selects the properties a PropertyGrid lists by default. Read-only
        // properties leave null at their index in _saved.
        _props = TypeDescriptor.GetProperties(_glyph, new Attribute[] { BrowsableAttribute.Yes });
        _saved = new object[_props.Count];
        for (int i = 0; i < _props.Count; i++)
            if (!_props[i].IsReadOnly)
                _saved[i] = _props[i].GetValue(_glyph);
    }

    // Возвращаются только изменённые значения. Перо - тот же объект, его цвет и толщину
    // возвращают PenColor и PenWidth.
    private void Restore()
    {
        bool changed = false;
        for (int i = 0; i < _props.Count; i++)
        {
            if (_props[i].IsReadOnly || Equals(_props[i].GetValue(_glyph), _saved[i]))
                continue;
            _props[i].SetValue(_glyph, _saved[i]);
            changed = true;
        }
        if (changed)
            _glyph.Update();
    }

    private void InitializeComponent()
    {
        this.grid = new System.Windows.Forms.PropertyGrid();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // grid
        // 
        this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.grid.Location = new System.Drawing.Point(8, 8);
        this.grid.Name = "grid";
        this.grid.Size = new System.Drawing.Size(344, 340);
        this.grid.TabIndex = 0;
        this.grid.ToolbarVisible = false;
        // 
        // btnOK
        // 
        this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOK.Location = new System.Drawing.Point(196, 356);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 25);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "OK";
        this.btnOK.Click += new System.EventHandler(this.DoOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(277, 356);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 25);
        this.btnCancel.TabIndex = 2;
        this.btnCancel.Text = "Отмена";
        // 
        // PrintGlyphForm
        // 
        this.AcceptButton = this.btnOK;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(360, 389);
        this.Controls.Add(this.grid);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(260, 250);
        this.Name = "PrintGlyphForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Свойства";
        this.ResumeLayout(false);

    }
}

}

using System.Drawing;
using System.Windows.Forms;

using melteNor.UI;
using melteNor.HE2.IO;

namespace melteNor.HE2.UI
{
/// <summary>
/// Options page for the file types the program opens from the desktop: one check box for each
/// extension of IOManager's adapters. The registry is written only in Apply.
/// </summary>
public class OptionsPanelShell : System.Windows.Forms.UserControl, melteNor.UI.IOptionsPanel
{
    /// <summary>
    /// One file type for every extension; the command opens the file given on the command line.
    /// </summary>
    readonly FileAssociation _assoc = new FileAssociation("HoleEditor2.Document");
    readonly string[] _extensions = IOManager.GetExtensions(AdapterCaps.All);

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckedListBox listTypes;

    public OptionsPanelShell()
    {
        InitializeComponent();
        foreach (string ext in _extensions)
        {
            listTypes.Items.Add(ext, _assoc.IsRegistered(ext));
        }
    }

    // IOptionsPanel IMPLEMENTATION

    public override string ToString()
    {
        return "Типы файлов";
    }

    public Image GetIcon()
    {
        return Options_Icons.Options_Shell;
    }

    /// <summary>
    /// A newly checked extension keeps its previous file type in Path.ShellBackUp; an unchecked
    /// one gets that type back, or loses its key when it had none.
    /// </summary>
    public void Apply()
    {
        ValueCollection backup = HEdit2.Options.Path.ShellBackUp;
        bool registered = false;
        for (int i = 0; i < _extensions.Length; i++)
        {
            string ext = _extensions[i];
            bool was = _assoc.IsRegistered(ext);
            if (listTypes.GetItemChecked(i) && !was)
            {
                backup.SetValue(ext, _assoc.Registered(ext));
                _assoc.Register(ext);
                registered = true;
            }
            else if (!listTypes.GetItemChecked(i) && was)
            {
                string old = backup.GetValue(ext);
                if (old == "")
                    _assoc.UnRegister(ext);
                else
                    _assoc.Register(ext, old);
            }
        }
        if (registered)
        {
            string exe = HEdit2.Options.Path.Exe;
            _assoc.Update("\"" + exe + "\" \"%1\"", "Документ Hole Editor 2", exe + ",0");
        }
    }

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.listTypes = new System.Windows.Forms.CheckedListBox();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(14, 14);
        this.label1.Name = "label1";
        this.label1.Text = "Открывать в Hole Editor 2 файлы типов:";
        // 
        // listTypes
        // 
        this.listTypes.CheckOnClick = true;
        this.listTypes.Location = new System.Drawing.Point(17, 36);
        this.listTypes.Name = "listTypes";
        this.listTypes.Size = new System.Drawing.Size(200, 120);
        this.listTypes.TabIndex = 0;
        // 
        // OptionsPanelShell
        // 
        this.Controls.Add(this.listTypes);
        this.Controls.Add(this.label1);
        this.Name = "OptionsPanelShell";
        this.Size = new System.Drawing.Size(399, 180);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

}

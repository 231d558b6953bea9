/*
 * Modal dialog for picking one entry from a list. Callers fill Items, may preset SelectedItem,
 * show the form, and read SelectedItem after OK. OK and Cancel close it through their
 * DialogResult, and Enter and Esc map to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace melteNor.UI
{
  /// <summary>
  /// Выбор одного элемента из списка; элементы показываются своим ToString()
  /// </summary>
  public class ListForm : Form
  {
    private ListBox listItems;
    private Button btnOK;
    private Button btnCancel;



    public ListForm()
    {
      InitializeComponent();
    }



    public ListBox.ObjectCollection Items
    {
      get { return listItems.Items; }
    }


    public object SelectedItem
    {
      get { return listItems.SelectedItem; }
      set { listItems.SelectedItem = value; }
    }



    private void InitializeComponent()
    {
      this.listItems = new System.Windows.Forms.ListBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // listItems
      // 
      this.listItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.listItems.IntegralHeight = false;
      this.listItems.Location = new System.Drawing.Point(8, 8);
      this.listItems.Name = "listItems";
      this.listItems.Size = new System.Drawing.Size(264, 178);
      this.listItems.TabIndex = 0;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(116, 194);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 25);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "OK";
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(197, 194);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 25);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Отмена";
      // 
      // ListForm
      // 
      this.AcceptButton = this.btnOK;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(280, 227);
      this.Controls.Add(this.listItems);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MinimumSize = new System.Drawing.Size(200, 150);
      this.Name = "ListForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Выбор";
      this.ResumeLayout(false);

    }
  }
}

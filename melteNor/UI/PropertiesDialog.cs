/*
 * Hosts settings pages as tabs in a modal dialog, where AddPage wraps each control in a new tab.
 * Both OK and Apply go through Apply, which runs the overridable DoApply and catches any
 * exception, showing it with ExceptionDialog and returning false. Cancel closes the dialog through
 * its own DialogResult.
 */
using System;
using System.Windows.Forms;


namespace melteNor.UI
{
  /// <summary>
  /// Диалог настройки свойств
  /// </summary>
  public class PropertiesDialog : Form
  {
    private System.ComponentModel.IContainer components;
    private TabControl tabParent;
    private Button btnOK;
    private Button btnCancel;
    private Button btnApply;



    public PropertiesDialog()
    {
      InitializeComponent();
    }



    /// <summary>
    /// Добавление страницы настроек в форму
    /// </summary>    
    public void AddPage(Control ctl, string text)
    {
      TabPage tp = new TabPage(text);
      tp.Controls.Add(ctl);
      // Fill docking makes the page control resize with the tab.
      ctl.Dock = DockStyle.Fill;

      tabParent.TabPages.Add(tp);
    }


    /// <summary>
    /// Доступность кнопки Apply
    /// </summary>    
    public bool AllowApplyButton
    {
      get { return btnApply.Enabled; }
      set { btnApply.Enabled = value; }
    }


    // Вот тут заходим в формы, вызываем Apply в страницах свойств
    protected virtual void DoApply()
    { }



    /// <summary>
    /// Собственно - применение парамеров
    /// </summary>
    public bool Apply()
    {
      try
      {
        // The base DoApply does nothing, so Apply returns true here unless a subclass overrides
        // it.
        DoApply();
        return true;
      }
      catch (Exception exc)
      {
        ExceptionDialog.Show(exc);
        return false;
      }
    }




    #region Обработчики событий
    private void DoOK_Click(object sender, EventArgs e)
    {
      // On failure DialogResult is left unset, so the dialog stays open with the user's input
      // kept.
      if (Apply())
        DialogResult = DialogResult.OK;
    }


    private void DoApply_Click(object sender, EventArgs e)
    {
      Apply();
    }
    #endregion



    #region Конструктор
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesDialog));
        this.tabParent = new System.Windows.Forms.TabControl();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnApply = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // tabParent
        // 
        resources.ApplyResources(this.tabParent, "tabParent");
        this.tabParent.Name = "tabParent";
        this.tabParent.SelectedIndex = 0;
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.Name = "btnOK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.DoOK_Click);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnApply
        // 
        resources.ApplyResources(this.btnApply, "btnApply");
        this.btnApply.Name = "btnApply";
        this.btnApply.UseVisualStyleBackColor = true;
        this.btnApply.Click += new System.EventHandler(this.DoApply_Click);
        // 
        // PropertiesDialog
        // 
        this.AcceptButton = this.btnOK;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.btnApply);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.tabParent);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PropertiesDialog";
        this.ResumeLayout(false);

    }
    #endregion


  }
}

/*
 * Lets the user pick a printer, paper size, paper source and orientation for a caller-supplied
 * PrinterSettings. The constructor fills the printer list and loads the other controls from m_ps
 * through UpdatePageControls, which also runs on every printer change. ApplyPageControls copies
 * the controls back into m_ps, either after ShowDialog returns OK or just before the system page
 * setup opens. After that dialog returns OK, its result is read back into the controls.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace melteNor.UI
{
  /// <summary>
  /// Dialog that edits the caller's PrinterSettings in place; nothing is written back unless the
  /// dialog closes with OK or the system page setup is opened.
  /// </summary>
  public class PrintSetupForm : System.Windows.Forms.Form
  {
		/// <summary>
		/// The caller's object, kept by reference and never reassigned; every write in this class
		/// goes into it.
		/// </summary>
		PrinterSettings m_ps;

    private System.Windows.Forms.ComboBox cbPrinter;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private melteNor.UI.PaperSizeComboBox cbPaperSize;
    private melteNor.UI.PaperSourceComboBox cbPaperSource;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton rbLandscape;
    private System.Windows.Forms.RadioButton rbPortrait;
    private System.Windows.Forms.Button btnSystemDialog;
    private System.ComponentModel.IContainer components;

    public PrintSetupForm(PrinterSettings ps)
		{
			InitializeComponent();
			// Must be assigned before SelectedPrinter is set below, because that selection change
			// raises OnPrinterChanged, which reads m_ps.
			m_ps = ps;

			// Init the combo box with the names of all installed printers
			foreach ( string name in PrinterSettings.InstalledPrinters )
				cbPrinter.Items.Add(name);

			// FindStringExact returns -1 when no installed printer has this name, which leaves
			// nothing selected.
			SelectedPrinter = ps.PrinterName;
	
			// Must follow printer selection, because the paper combos load their lists from
			// SelectedPrinter.
			UpdatePageControls();
		}

		/// <summary>
		/// Hides Form.ShowDialog rather than overriding it, so a call through a Form reference
		/// skips ApplyPageControls.
		/// </summary>
		public DialogResult ShowDialog()
		{
			// The result comes from the DialogResult of btnOK or btnCancel, or is Cancel when the
			// window is closed.
			DialogResult result = base.ShowDialog();
			if ( result == DialogResult.OK ) 
				ApplyPageControls();
			return result;
		}

		public string SelectedPrinter
		{
			// Empty when SelectedIndex is -1, for example when no printers are installed or the
			// name was not found.
			get
			{
				// Get the selected printer from the list
				return cbPrinter.SelectedIndex < 0 ? "" : cbPrinter.Items[cbPrinter.SelectedIndex].ToString();
			}
			// Assigning the index that is already selected raises no SelectedIndexChanged, so
			// callers that need a refresh call UpdatePageControls themselves, as the constructor
			// and OnSystemDialogClick do.
			set
			{
				// Select the printer in the drop down list
				cbPrinter.SelectedIndex = cbPrinter.FindStringExact(value);
			}
		}
		
		/// <summary>
		/// Reads from m_ps rather than from the controls, so any choice not yet applied is
		/// overwritten.
		/// </summary>
		private void UpdatePageControls()
		{
			// Initialize paper size and paper source drop downs with the specified
			// printer's resource.
			//
			cbPaperSize.SelectedPrinter   = SelectedPrinter;
			// Paper lists are set before the selections below so the chosen size and source can be
			// found in the reloaded lists.
			cbPaperSource.SelectedPrinter = SelectedPrinter;

			// The page settings of a printer that is not installed cannot be read; the lists keep
			// the defaults of the printer chosen here.
			if ( !m_ps.IsValid )
				return;

			// Select the specified paper size in the drop down list
			//
			cbPaperSize.SelectedPaperSize = m_ps.DefaultPageSettings.PaperSize;

			// Select the specified paper source in the drop down list
			//
			cbPaperSource.SelectedPaperSource = m_ps.DefaultPageSettings.PaperSource;

			// Initialize the orientation radio buttons
			//
			if ( m_ps.DefaultPageSettings.Landscape )
				rbLandscape.Checked = true;
			else
				rbPortrait.Checked  = true;
		}

		/// <summary>
		/// The printer name is written first, so the page settings written after it go with the
		/// chosen printer.
		/// </summary>
		private void ApplyPageControls()
		{
			// Apply the printer settings
			//
			m_ps.PrinterName = SelectedPrinter;


			// Apply paper settings
			//
			m_ps.DefaultPageSettings.PaperSize   = cbPaperSize.SelectedPaperSize;
			m_ps.DefaultPageSettings.PaperSource = cbPaperSource.SelectedPaperSource;
			// If neither radio button is checked, this stores false, which means portrait.
			m_ps.DefaultPageSettings.Landscape   = this.rbLandscape.Checked;

		}

		/// <summary>
		/// Fires on every selection change, including the one made in the constructor, and reloads
		/// settings from m_ps, not from the current controls.
		/// </summary>
		private void OnPrinterChanged(object sender, EventArgs e)
		{
			// Paper choices made for the previous printer are dropped, because the lists are
			// reloaded for the new printer.
			UpdatePageControls();
		}

		/// <summary>
		/// Pushes the current choices into m_ps before the system dialog sees it, so those choices
		/// are kept even if the system dialog is cancelled.
		/// </summary>
		private void OnSystemDialogClick(object sender, EventArgs e)
		{
			// The PageSetupDialog will assume full control of this PrintDocument, so
			// first we need to give it the caller's PrinterSettings object
			//
			ApplyPageControls();

			// The using block disposes the dialog even if ShowDialog throws.
			using ( PageSetupDialog psd = new PageSetupDialog() )
			{
				// Margins are hidden, but the printer button stays, so the printer can change
				// inside this dialog; that case is handled after OK.
				psd.AllowMargins = false;
				psd.AllowPrinter = true;
				psd.PrinterSettings = m_ps;
				// Both properties point to the caller's objects, so edits made in the system dialog
				// land in m_ps directly.
				psd.PageSettings = m_ps.DefaultPageSettings;

				// On cancel the controls are left as they are, and they still match m_ps, because
				// ApplyPageControls ran just before.
				if ( psd.ShowDialog() == DialogResult.OK )
				{
					// The system dialog may have changed the printer: select it before the paper
					// lists are loaded from SelectedPrinter
					SelectedPrinter = m_ps.PrinterName;
					// Update this dialog's controls
					UpdatePageControls();
				}
			}
		}

		#region Dispose and Windows designer code

		/// <summary>
		/// Clean up any resources used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The generated code never assigns components, so the child controls are released
			// through base.Dispose.
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Wires OnPrinterChanged and OnSystemDialogClick. AcceptButton and CancelButton map Enter
		/// and Esc to the OK and Cancel results that ShowDialog checks.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintSetupForm));
			this.cbPrinter = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbLandscape = new System.Windows.Forms.RadioButton();
			this.rbPortrait = new System.Windows.Forms.RadioButton();
			this.cbPaperSource = new melteNor.UI.PaperSourceComboBox();
			this.cbPaperSize = new melteNor.UI.PaperSizeComboBox();
			this.btnSystemDialog = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbPrinter
			// 
			this.cbPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrinter.FormattingEnabled = true;
			this.cbPrinter.Location = new System.Drawing.Point(17, 16);
			this.cbPrinter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cbPrinter.Name = "cbPrinter";
			this.cbPrinter.Size = new System.Drawing.Size(437, 24);
			this.cbPrinter.TabIndex = 0;
			this.cbPrinter.SelectedIndexChanged += new System.EventHandler(this.OnPrinterChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(480, 48);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 28);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(480, 16);
			this.btnOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 28);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbLandscape);
			this.groupBox1.Controls.Add(this.rbPortrait);
			this.groupBox1.Location = new System.Drawing.Point(279, 50);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.groupBox1.Size = new System.Drawing.Size(177, 103);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ориентация";
			// 
			// rbLandscape
			// 
			this.rbLandscape.AutoSize = true;
			this.rbLandscape.Location = new System.Drawing.Point(24, 68);
			this.rbLandscape.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.rbLandscape.Name = "rbLandscape";
			this.rbLandscape.Size = new System.Drawing.Size(102, 21);
			this.rbLandscape.TabIndex = 7;
			this.rbLandscape.TabStop = true;
			this.rbLandscape.Text = "Альбомная";
			this.rbLandscape.UseVisualStyleBackColor = true;
			// 
			// rbPortrait
			// 
			this.rbPortrait.AutoSize = true;
			this.rbPortrait.Location = new System.Drawing.Point(24, 23);
			this.rbPortrait.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.rbPortrait.Name = "rbPortrait";
			this.rbPortrait.Size = new System.Drawing.Size(109, 21);
			this.rbPortrait.TabIndex = 7;
			this.rbPortrait.TabStop = true;
			this.rbPortrait.Text = "Портретная";
			this.rbPortrait.UseVisualStyleBackColor = true;
			// 
			// cbPaperSource
			// 
			this.cbPaperSource.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPaperSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPaperSource.FormattingEnabled = true;
			this.cbPaperSource.Location = new System.Drawing.Point(16, 84);
			this.cbPaperSource.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cbPaperSource.Name = "cbPaperSource";
			this.cbPaperSource.SelectedPaperSource = null;
			this.cbPaperSource.Size = new System.Drawing.Size(253, 23);
			this.cbPaperSource.TabIndex = 5;
			// 
			// cbPaperSize
			// 
			this.cbPaperSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPaperSize.FormattingEnabled = true;
            this.cbPaperSize.Items.AddRange(new object[] {
            resources.GetObject("cbPaperSize.Items"),
            resources.GetObject("cbPaperSize.Items1"),
            resources.GetObject("cbPaperSize.Items2"),
            resources.GetObject("cbPaperSize.Items3"),
            resources.GetObject("cbPaperSize.Items4"),
            resources.GetObject("cbPaperSize.Items5"),
            resources.GetObject("cbPaperSize.Items6"),
            resources.GetObject("cbPaperSize.Items7"),
            resources.GetObject("cbPaperSize.Items8"),
            resources.GetObject("cbPaperSize.Items9"),
            resources.GetObject("cbPaperSize.Items10"),
            resources.GetObject("cbPaperSize.Items11"),
            resources.GetObject("cbPaperSize.Items12"),
            resources.GetObject("cbPaperSize.Items13"),
            resources.GetObject("cbPaperSize.Items14"),
            resources.GetObject("cbPaperSize.Items15"),
            resources.GetObject("cbPaperSize.Items16"),
            resources.GetObject("cbPaperSize.Items17"),
            resources.GetObject("cbPaperSize.Items18"),
            resources.GetObject("cbPaperSize.Items19"),
            resources.GetObject("cbPaperSize.Items20"),
            resources.GetObject("cbPaperSize.Items21"),
            resources.GetObject("cbPaperSize.Items22"),
            resources.GetObject("cbPaperSize.Items23"),
            resources.GetObject("cbPaperSize.Items24"),
            resources.GetObject("cbPaperSize.Items25"),
            resources.GetObject("cbPaperSize.Items26"),
            resources.GetObject("cbPaperSize.Items27"),
            resources.GetObject("cbPaperSize.Items28"),
            resources.GetObject("cbPaperSize.Items29"),
            resources.GetObject("cbPaperSize.Items30"),
            resources.GetObject("cbPaperSize.Items31"),
            resources.GetObject("cbPaperSize.Items32"),
            resources.GetObject("cbPaperSize.Items33"),
            resources.GetObject("cbPaperSize.Items34"),
            resources.GetObject("cbPaperSize.Items35"),
            resources.GetObject("cbPaperSize.Items36"),
            resources.GetObject("cbPaperSize.Items37"),
            resources.GetObject("cbPaperSize.Items38"),
            resources.GetObject("cbPaperSize.Items39"),
            resources.GetObject("cbPaperSize.Items40"),
            resources.GetObject("cbPaperSize.Items41"),
            resources.GetObject("cbPaperSize.Items42"),
            resources.GetObject("cbPaperSize.Items43"),
            resources.GetObject("cbPaperSize.Items44"),
            resources.GetObject("cbPaperSize.Items45"),
            resources.GetObject("cbPaperSize.Items46"),
            resources.GetObject("cbPaperSize.Items47"),
            resources.GetObject("cbPaperSize.Items48"),
            resources.GetObject("cbPaperSize.Items49"),
            resources.GetObject("cbPaperSize.Items50"),
            resources.GetObject("cbPaperSize.Items51"),
            resources.GetObject("cbPaperSize.Items52"),
            resources.GetObject("cbPaperSize.Items53"),
            resources.GetObject("cbPaperSize.Items54"),
            resources.GetObject("cbPaperSize.Items55"),
            resources.GetObject("cbPaperSize.Items56"),
            resources.GetObject("cbPaperSize.Items57"),
            resources.GetObject("cbPaperSize.Items58"),
            resources.GetObject("cbPaperSize.Items59"),
            resources.GetObject("cbPaperSize.Items60"),
            resources.GetObject("cbPaperSize.Items61"),
            resources.GetObject("cbPaperSize.Items62"),
            resources.GetObject("cbPaperSize.Items63"),
            resources.GetObject("cbPaperSize.Items64"),
            resources.GetObject("cbPaperSize.Items65"),
            resources.GetObject("cbPaperSize.Items66"),
            resources.GetObject("cbPaperSize.Items67"),
            resources.GetObject("cbPaperSize.Items68"),
            resources.GetObject("cbPaperSize.Items69"),
            resources.GetObject("cbPaperSize.Items70"),
            resources.GetObject("cbPaperSize.Items71"),
            resources.GetObject("cbPaperSize.Items72"),
            resources.GetObject("cbPaperSize.Items73"),
            resources.GetObject("cbPaperSize.Items74"),
            resources.GetObject("cbPaperSize.Items75"),
            resources.GetObject("cbPaperSize.Items76"),
            resources.GetObject("cbPaperSize.Items77"),
            resources.GetObject("cbPaperSize.Items78"),
            resources.GetObject("cbPaperSize.Items79"),
            resources.GetObject("cbPaperSize.Items80"),
            resources.GetObject("cbPaperSize.Items81"),
            resources.GetObject("cbPaperSize.Items82"),
            resources.GetObject("cbPaperSize.Items83"),
            resources.GetObject("cbPaperSize.Items84"),
            resources.GetObject("cbPaperSize.Items85"),
            resources.GetObject("cbPaperSize.Items86"),
            resources.GetObject("cbPaperSize.Items87"),
            resources.GetObject("cbPaperSize.Items88"),
            resources.GetObject("cbPaperSize.Items89"),
            resources.GetObject("cbPaperSize.Items90"),
            resources.GetObject("cbPaperSize.Items91"),
            resources.GetObject("cbPaperSize.Items92"),
            resources.GetObject("cbPaperSize.Items93"),
            resources.GetObject("cbPaperSize.Items94"),
            resources.GetObject("cbPaperSize.Items95"),
            resources.GetObject("cbPaperSize.Items96"),
            resources.GetObject("cbPaperSize.Items97"),
            resources.GetObject("cbPaperSize.Items98"),
            resources.GetObject("cbPaperSize.Items99"),
            resources.GetObject("cbPaperSize.Items100"),
            resources.GetObject("cbPaperSize.Items101"),
            resources.GetObject("cbPaperSize.Items102"),
            resources.GetObject("cbPaperSize.Items103"),
            resources.GetObject("cbPaperSize.Items104"),
            resources.GetObject("cbPaperSize.Items105"),
            resources.GetObject("cbPaperSize.Items106"),
            resources.GetObject("cbPaperSize.Items107"),
            resources.GetObject("cbPaperSize.Items108"),
            resources.GetObject("cbPaperSize.Items109"),
            resources.GetObject("cbPaperSize.Items110"),
            resources.GetObject("cbPaperSize.Items111"),
            resources.GetObject("cbPaperSize.Items112"),
            resources.GetObject("cbPaperSize.Items113"),
            resources.GetObject("cbPaperSize.Items114"),
            resources.GetObject("cbPaperSize.Items115"),
            resources.GetObject("cbPaperSize.Items116"),
            resources.GetObject("cbPaperSize.Items117"),
            resources.GetObject("cbPaperSize.Items118"),
            resources.GetObject("cbPaperSize.Items119"),
            resources.GetObject("cbPaperSize.Items120"),
            resources.GetObject("cbPaperSize.Items121"),
            resources.GetObject("cbPaperSize.Items122"),
            resources.GetObject("cbPaperSize.Items123"),
            resources.GetObject("cbPaperSize.Items124"),
            resources.GetObject("cbPaperSize.Items125"),
            resources.GetObject("cbPaperSize.Items126"),
            resources.GetObject("cbPaperSize.Items127"),
            resources.GetObject("cbPaperSize.Items128"),
            resources.GetObject("cbPaperSize.Items129"),
            resources.GetObject("cbPaperSize.Items130"),
            resources.GetObject("cbPaperSize.Items131"),
            resources.GetObject("cbPaperSize.Items132"),
            resources.GetObject("cbPaperSize.Items133"),
            resources.GetObject("cbPaperSize.Items134"),
            resources.GetObject("cbPaperSize.Items135"),
            resources.GetObject("cbPaperSize.Items136"),
            resources.GetObject("cbPaperSize.Items137"),
            resources.GetObject("cbPaperSize.Items138"),
            resources.GetObject("cbPaperSize.Items139"),
            resources.GetObject("cbPaperSize.Items140"),
            resources.GetObject("cbPaperSize.Items141"),
            resources.GetObject("cbPaperSize.Items142")});
			this.cbPaperSize.Location = new System.Drawing.Point(17, 50);
			this.cbPaperSize.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cbPaperSize.Name = "cbPaperSize";
			this.cbPaperSize.SelectedPaperSize = ((System.Drawing.Printing.PaperSize)(resources.GetObject("cbPaperSize.SelectedPaperSize")));
			this.cbPaperSize.SelectedPrinter = null;
			this.cbPaperSize.Size = new System.Drawing.Size(252, 23);
			this.cbPaperSize.TabIndex = 4;
			// 
			// btnSystemDialog
			// 
			this.btnSystemDialog.Location = new System.Drawing.Point(17, 119);
			this.btnSystemDialog.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnSystemDialog.Name = "btnSystemDialog";
			this.btnSystemDialog.Size = new System.Drawing.Size(128, 34);
			this.btnSystemDialog.TabIndex = 7;
			this.btnSystemDialog.Text = "Настройка";
			this.btnSystemDialog.UseVisualStyleBackColor = true;
			this.btnSystemDialog.Click += new System.EventHandler(this.OnSystemDialogClick);
			// 
			// PrintSetupForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(596, 169);
			this.Controls.Add(this.btnSystemDialog);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cbPaperSource);
			this.Controls.Add(this.cbPaperSize);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbPrinter);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintSetupForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройка принтера";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

    }
		#endregion

		#endregion


	}
}

using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	partial class ImportForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.listCurves = new System.Windows.Forms.CheckedListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.bAutoCPM = new System.Windows.Forms.CheckBox();
			this.textLy = new melteNor.UI.TextBoxFloat();
			this.textMarkValue = new melteNor.UI.TextBoxFloat();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.listMarks = new System.Windows.Forms.ComboBox();
			this.bUseMarks = new System.Windows.Forms.CheckBox();
			this.lDestRange = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lSourceRange = new System.Windows.Forms.Label();
			this.listStatus = new melteNor.HE2.UI.StatusComboBox();
			this.view = new melteNor.HE2.UI.CurveViewSurface();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listCurves
			// 
			this.listCurves.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.listCurves.CheckOnClick = true;
			this.listCurves.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.listCurves.FormattingEnabled = true;
			this.listCurves.Location = new System.Drawing.Point(16, 49);
			this.listCurves.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listCurves.Name = "listCurves";
			this.listCurves.Size = new System.Drawing.Size(195, 277);
			this.listCurves.TabIndex = 0;
			this.listCurves.SelectedValueChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.bAutoCPM);
			this.groupBox1.Controls.Add(this.textLy);
			this.groupBox1.Controls.Add(this.textMarkValue);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.listMarks);
			this.groupBox1.Controls.Add(this.bUseMarks);
			this.groupBox1.Location = new System.Drawing.Point(223, 50);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.groupBox1.Size = new System.Drawing.Size(211, 298);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
			// 
			// bAutoCPM
			// 
			this.bAutoCPM.AutoSize = true;
			this.bAutoCPM.Location = new System.Drawing.Point(8, 161);
			this.bAutoCPM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.bAutoCPM.Name = "bAutoCPM";
			this.bAutoCPM.Size = new System.Drawing.Size(145, 21);
			this.bAutoCPM.TabIndex = 10;
			this.bAutoCPM.Text = "Автоподбор ЦПМ";
			this.bAutoCPM.UseVisualStyleBackColor = true;
			this.bAutoCPM.CheckedChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// textLy
			// 
			this.textLy.BackColor = System.Drawing.Color.LightPink;
			this.textLy.Location = new System.Drawing.Point(132, 122);
			this.textLy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.textLy.Name = "textLy";
			this.textLy.Size = new System.Drawing.Size(69, 22);
			this.textLy.TabIndex = 8;
			this.textLy.Value = double.NaN;
			this.textLy.ValueF = float.NaN;
			this.textLy.TextChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// textMarkValue
			// 
			this.textMarkValue.BackColor = System.Drawing.Color.LightPink;
			this.textMarkValue.Location = new System.Drawing.Point(132, 89);
			this.textMarkValue.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.textMarkValue.Name = "textMarkValue";
			this.textMarkValue.Size = new System.Drawing.Size(69, 22);
			this.textMarkValue.TabIndex = 7;
			this.textMarkValue.Value = double.NaN;
			this.textMarkValue.ValueF = float.NaN;
			this.textMarkValue.TextChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 126);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(81, 17);
			this.label3.TabIndex = 6;
			this.label3.Text = "Перетяжка";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 89);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(116, 17);
			this.label2.TabIndex = 5;
			this.label2.Text = "Значения меток";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 25);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 17);
			this.label1.TabIndex = 2;
			this.label1.Text = "Канал меток";
			// 
			// listMarks
			// 
			this.listMarks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.listMarks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listMarks.FormattingEnabled = true;
			this.listMarks.Location = new System.Drawing.Point(8, 46);
			this.listMarks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listMarks.Name = "listMarks";
			this.listMarks.Size = new System.Drawing.Size(193, 24);
			this.listMarks.TabIndex = 1;
			this.listMarks.SelectedIndexChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// bUseMarks
			// 
			this.bUseMarks.AutoSize = true;
			this.bUseMarks.Location = new System.Drawing.Point(8, -1);
			this.bUseMarks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.bUseMarks.Name = "bUseMarks";
			this.bUseMarks.Size = new System.Drawing.Size(71, 21);
			this.bUseMarks.TabIndex = 0;
			this.bUseMarks.Text = "Метки";
			this.bUseMarks.UseVisualStyleBackColor = true;
			this.bUseMarks.CheckedChanged += new System.EventHandler(this.DoParamChanged);
			// 
			// lDestRange
			// 
			this.lDestRange.AutoSize = true;
			this.lDestRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lDestRange.Location = new System.Drawing.Point(437, 15);
			this.lDestRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lDestRange.Name = "lDestRange";
			this.lDestRange.Size = new System.Drawing.Size(50, 25);
			this.lDestRange.TabIndex = 9;
			this.lDestRange.Text = "[---]";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(753, 15);
			this.btnOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 28);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(753, 50);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// lSourceRange
			// 
			this.lSourceRange.AutoSize = true;
			this.lSourceRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lSourceRange.Location = new System.Drawing.Point(16, 11);
			this.lSourceRange.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lSourceRange.Name = "lSourceRange";
			this.lSourceRange.Size = new System.Drawing.Size(50, 25);
			this.lSourceRange.TabIndex = 6;
			this.lSourceRange.Text = "[---]";
			// 
			// listStatus
			// 
			this.listStatus.Location = new System.Drawing.Point(231, 15);
			this.listStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listStatus.Name = "listStatus";
			this.listStatus.SelectedStatus = default(CurveStatus);
			this.listStatus.Size = new System.Drawing.Size(195, 26);
			this.listStatus.TabIndex = 5;
			// 
			// view
			// 
			this.view.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.view.BackColor = System.Drawing.Color.Silver;
			this.view.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.view.Curves = new Curve[0];
			this.view.Extended = false;
			this.view.Location = new System.Drawing.Point(443, 49);
			this.view.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.view.Marks = null;
			this.view.Mode = melteNor.HE2.UI.CurveViewMode.Null;
			this.view.Name = "view";
			this.view.Ranges = null;
			this.view.Size = new System.Drawing.Size(303, 298);
			this.view.TabIndex = 2;
			// 
			// ImportForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(865, 358);
			this.Controls.Add(this.lSourceRange);
			this.Controls.Add(this.lDestRange);
			this.Controls.Add(this.listStatus);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.view);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.listCurves);
			this.HelpButton = true;
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Импорт";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DoHelp_Click);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckedListBox listCurves;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox listMarks;
		private System.Windows.Forms.CheckBox bUseMarks;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private melteNor.HE2.UI.CurveViewSurface view;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private melteNor.UI.TextBoxFloat textLy;
		private melteNor.UI.TextBoxFloat textMarkValue;
		private melteNor.HE2.UI.StatusComboBox listStatus;
		private System.Windows.Forms.Label lSourceRange;
		private System.Windows.Forms.Label lDestRange;
		private System.Windows.Forms.CheckBox bAutoCPM;
	}
}

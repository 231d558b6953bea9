/*
 * An options page that lists curve option items on the left and edits the selected one in a
 * CurveOptionsControl. The list is rebuilt from HEdit2.Options.Curves at construction and whenever
 * the show-all checkbox changes; unless that box is checked, only items with Loading set appear.
 * Choosing an entry hands it to the editor, and Apply makes the editor apply its changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using melteNor.UI;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	/// <summary>
	/// Summary description for OptionsPanelCurves.
	/// </summary>
	public partial class OptionsPanelCurves : UserControl, IOptionsPanel
	{
	/// <summary>
	/// Required designer variable.
	/// </summary>
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bShowAll = new System.Windows.Forms.CheckBox();
            this.listCurves = new System.Windows.Forms.ListBox();
            this.curveControl = new melteNor.HE2.UI.CurveOptionsControl();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.bShowAll);
            this.groupBox1.Controls.Add(this.listCurves);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(217, 358);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // bShowAll
            // 
            this.bShowAll.AutoSize = true;
            this.bShowAll.Location = new System.Drawing.Point(8, 0);
            this.bShowAll.Margin = new System.Windows.Forms.Padding(4);
            this.bShowAll.Name = "bShowAll";
            this.bShowAll.Size = new System.Drawing.Size(118, 21);
            this.bShowAll.TabIndex = 1;
            this.bShowAll.Text = "Показать все";
            this.bShowAll.UseVisualStyleBackColor = true;
            this.bShowAll.CheckedChanged += new System.EventHandler(this.DoListMode_Changed);
            // 
            // listCurves
            // 
            this.listCurves.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listCurves.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listCurves.FormattingEnabled = true;
            this.listCurves.ItemHeight = 24;
            this.listCurves.Location = new System.Drawing.Point(8, 23);
            this.listCurves.Margin = new System.Windows.Forms.Padding(4);
            this.listCurves.Name = "listCurves";
            this.listCurves.Size = new System.Drawing.Size(200, 292);
            this.listCurves.TabIndex = 0;
            this.listCurves.SelectedIndexChanged += new System.EventHandler(this.SelectedCurve_changed);
            // 
            // curveControl
            // 
            this.curveControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.curveControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.curveControl.Location = new System.Drawing.Point(231, 28);
            this.curveControl.Margin = new System.Windows.Forms.Padding(5);
            this.curveControl.Name = "curveControl";
            this.curveControl.SelectedCurve = null;
            this.curveControl.Size = new System.Drawing.Size(481, 319);
            this.curveControl.TabIndex = 1;
            // 
            // OptionsPanelCurves
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.curveControl);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "OptionsPanelCurves";
            this.Size = new System.Drawing.Size(729, 363);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		public OptionsPanelCurves()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// InitializeComponent must run first, because the list and checkbox used here are
			// created there.
			UpdatePanel();
		}


		private void UpdatePanel()
		{
			UpdateCurveList();
		}

		private void UpdateCurveList()
		{
			// Redrawing is suspended while the list is refilled.
			listCurves.BeginUpdate();
			listCurves.Items.Clear();
			foreach(CurveOptionsItem coi in HEdit2.Options.Curves.GetAllItems())
			{
				if(coi.Loading || bShowAll.Checked)
				{
					listCurves.Items.Add(coi);
				}
			}
			if(listCurves.Items.Count > 0)
			{
				// Selecting index 0 raises SelectedIndexChanged, which passes the first item to
				// the editor.
				listCurves.SelectedIndex = 0;
			}
			listCurves.EndUpdate();
		}

		#region IOptionsPanel Members

		public void Apply()
		{
            curveControl.ApplyControl();
		}

		#endregion

		#region Control Members

		public override string ToString()
		{
			return "Кривые";
		}

		#endregion

		public Image GetIcon()
		{
			return Options_Icons.Options_Curves;
		}


		private void DoListMode_Changed(object sender, EventArgs e)
		{
			UpdateCurveList();
		}

		private void SelectedCurve_changed(object sender, EventArgs e)
		{
			// as yields null when nothing is selected.
			curveControl.SelectedCurve = listCurves.SelectedItem as CurveOptionsItem;
		}

	}
}

namespace melteNor.HE2
{
	partial class PanelInfo
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelInfo));
			this.textOut = new System.Windows.Forms.RichTextBox();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.bRange = new System.Windows.Forms.ToolStripButton();
			this.bMarks = new System.Windows.Forms.ToolStripButton();
			this.bValues = new System.Windows.Forms.ToolStripButton();
			this.bControl = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// textOut
			// 
			this.textOut.BackColor = System.Drawing.Color.White;
			this.textOut.Location = new System.Drawing.Point( 0, 34 );
			this.textOut.Margin = new System.Windows.Forms.Padding( 4 );
			this.textOut.Name = "textOut";
			this.textOut.ReadOnly = true;
			this.textOut.Size = new System.Drawing.Size( 796, 333 );
			this.textOut.TabIndex = 0;
			this.textOut.Text = "";
			// 
			// toolBar
			// 
			this.toolBar.ImageScalingSize = new System.Drawing.Size( 24, 24 );
			this.toolBar.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.bRange,
            this.bMarks,
            this.bValues,
            this.bControl,
            this.toolStripButton1 } );
			this.toolBar.Location = new System.Drawing.Point( 0, 0 );
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size( 801, 31 );
			this.toolBar.TabIndex = 1;
			this.toolBar.Text = "toolStrip1";
			// 
			// bRange
			// 
			this.bRange.Checked = true;
			this.bRange.CheckOnClick = true;
			this.bRange.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bRange.Image = ( (System.Drawing.Image)( resources.GetObject( "bRange.Image" ) ) );
			this.bRange.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bRange.Name = "bRange";
			this.bRange.Size = new System.Drawing.Size( 104, 28 );
			this.bRange.Text = "Интервал";
			this.bRange.Click += new System.EventHandler( this.DoOption_Changed );
			// 
			// bMarks
			// 
			this.bMarks.CheckOnClick = true;
			this.bMarks.Image = ( (System.Drawing.Image)( resources.GetObject( "bMarks.Image" ) ) );
			this.bMarks.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bMarks.Name = "bMarks";
			this.bMarks.Size = new System.Drawing.Size( 80, 28 );
			this.bMarks.Text = "Метки";
			this.bMarks.Click += new System.EventHandler( this.DoOption_Changed );
			// 
			// bValues
			// 
			this.bValues.CheckOnClick = true;
			this.bValues.Image = ( (System.Drawing.Image)( resources.GetObject( "bValues.Image" ) ) );
			this.bValues.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bValues.Name = "bValues";
			this.bValues.Size = new System.Drawing.Size( 118, 28 );
			this.bValues.Text = "Параметры";
			this.bValues.Click += new System.EventHandler( this.DoOption_Changed );
			// 
			// bControl
			// 
			this.bControl.Checked = true;
			this.bControl.CheckOnClick = true;
			this.bControl.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bControl.Image = ( (System.Drawing.Image)( resources.GetObject( "bControl.Image" ) ) );
			this.bControl.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.bControl.Name = "bControl";
			this.bControl.Size = new System.Drawing.Size( 104, 28 );
			this.bControl.Text = "Контроль";
			this.bControl.Click += new System.EventHandler( this.DoOption_Changed );
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = global::melteNor.HE2.Action.Edit_Icons.Edit_Copy;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size( 28, 28 );
			this.toolStripButton1.Text = "Копировать";
			this.toolStripButton1.Click += new System.EventHandler( this.DoCopyTable );
			// 
			// PanelInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.toolBar );
			this.Controls.Add( this.textOut );
			this.Margin = new System.Windows.Forms.Padding( 4 );
			this.Name = "PanelInfo";
			this.Size = new System.Drawing.Size( 801, 372 );
			this.Resize += new System.EventHandler( this.DoSizeChanged );
			this.toolBar.ResumeLayout( false );
			this.toolBar.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RichTextBox textOut;
		private System.Windows.Forms.ToolStrip toolBar;
		private System.Windows.Forms.ToolStripButton bControl;
		private System.Windows.Forms.ToolStripButton bMarks;
		private System.Windows.Forms.ToolStripButton bValues;
		private System.Windows.Forms.ToolStripButton bRange;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
	}
}

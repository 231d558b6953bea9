/*
 * A user control that wraps an owner-drawn drop-down listing every CurveStatus value, each drawn
 * with its icon and name from StatusRender. SelectedStatus converts directly between the enum and
 * the list index. That holds only while the enum values run 0, 1, 2… without gaps, since FillList
 * adds them in Enum.GetValues order. Selection changes are passed on as ValueChanged, with this
 * control as the sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using melteNor.HE2.Render;
using melteNor.HE2.Data;


namespace melteNor.HE2.UI
{
	/// <summary>
	/// ComboBox для выбора статуса кривой.
	/// </summary>
	public class StatusComboBox : UserControl
	{
		ComboBox combobox = new ComboBox();

		//---------------------------------------
		public StatusComboBox()
		{
			// Colllapse Border
			this.Controls.Add(combobox);
			// The control takes the combo's own size, and the combo then fills it, so no extra
			// border shows around it.
			this.ClientSize = combobox.Size;

			// Setup Combobox
			combobox.Dock = DockStyle.Fill;
			combobox.DropDownStyle = ComboBoxStyle.DropDownList;
			combobox.DrawMode = DrawMode.OwnerDrawFixed;
            FillList();

			// Attach Event Handler
			combobox.DrawItem += new DrawItemEventHandler(DoDrawItem);
			// Handlers are attached after FillList sets index 0, so the first selection raises no
			// ValueChanged.
			combobox.SelectedIndexChanged += new EventHandler(DoValue_Changed);
		}

		// SelectedStatus
		public CurveStatus SelectedStatus
		{
			get { return (CurveStatus)combobox.SelectedIndex; }
			set { combobox.SelectedIndex = (int)value; }
		}

		#region Implementation

		// Fill List
		private void FillList()
		{
			combobox.BeginUpdate();
			foreach (CurveStatus status in Enum.GetValues(typeof(CurveStatus)))
			{
				combobox.Items.Add(status);
			}
			combobox.EndUpdate();

			combobox.SelectedIndex = 0;
		}

		// Drawing
		private void DoDrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= combobox.Items.Count) return;

			CurveStatus status = (CurveStatus)e.Index;
			
			e.DrawBackground();
			// The icon goes at the item's top-left, and the text starts one item height to the
			// right, which leaves a square slot for the icon.
			e.Graphics.DrawImage(StatusRender.GetIcon(status), e.Bounds.Location);
			using (SolidBrush fore = new SolidBrush(e.ForeColor))
				e.Graphics.DrawString(StatusRender.GetName(status), e.Font, fore, 
					(float)e.Bounds.Left + e.Bounds.Height, (float)e.Bounds.Top);
			e.DrawFocusRectangle();
		}


		#endregion

		private EventHandler valueChanged;
		public event EventHandler ValueChanged
		{
			// Adding and removing handlers locks on this instance.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { valueChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { valueChanged -= value; }
		}
		private void DoValue_Changed(object sender, EventArgs e)
		{
			// Listeners receive this control as the sender, not the inner combo.
			if (valueChanged != null) valueChanged(this, e);
		}
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// Keeps the inner combo's background matching the control's own.
			combobox.BackColor = BackColor;
		}
	}
}

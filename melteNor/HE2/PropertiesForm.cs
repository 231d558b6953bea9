/*
 * Property dialog for one or more curves: ShowDialog(curves) loads the first curve into the
 * General page and the curve selector of the Marks page, then shows the form modally. Each General
 * field the user edits is recorded in _changed, and CPM and Ly edits are kept per curve in _marks;
 * DoApply copies only those into the curves. The _filling flag marks loads made by code so they
 * are not taken for edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.UI;
using melteNor.UI;

namespace melteNor.HE2
{
	/// <summary>
	/// Свойства одной или нескольких кривых: имя, мнемоника, единицы, статус, цвет и линия,
	/// цвета и уровень заливки (пусто — без заливки), отметки глубин. Поля показывают первую
	/// кривую; по OK во все кривые записываются только изменённые поля, так что у нескольких
	/// кривых остальное не выравнивается.
	/// Отмена оставляет кривые как были.
	/// </summary>
	public class PropertiesForm : PropertiesDialog
	{
		Curve[] _curves = new Curve[0];
		/// <summary>
		/// Filled by DoChanged; DoApply writes only the fields listed here.
		/// </summary>
		List<Control> _changed = new List<Control>();
		/// <summary>
		/// Pending {Cpm, Ly} per curve, written into that curve's Marks by DoApply.
		/// </summary>
		Dictionary<Curve, double[]> _marks = new Dictionary<Curve, double[]>();
		bool _filling;

		internal TextBox tbName = new TextBox();
		internal TextBox tbAlias = new TextBox();
		internal TextBox tbDimension = new TextBox();
		internal StatusComboBox cbStatus = new StatusComboBox();
		internal ColorComboBox cbColor = new ColorComboBox();
		internal DashStyleComboBox cbDash = new DashStyleComboBox();
		internal TextBoxFloat tbWidth = new TextBoxFloat();
		internal ColorComboBox cbLoColor = new ColorComboBox();
		internal ColorComboBox cbHiColor = new ColorComboBox();
		internal TextBoxFloat tbFill = new TextBoxFloat();
		internal CurvesComboBox cbCurve = new CurvesComboBox();
		internal MarksListBox listMarks = new MarksListBox();
		internal TextBoxFloat tbCpm = new TextBoxFloat();
		internal TextBoxFloat tbLy = new TextBoxFloat();

		public PropertiesForm()
		{
			// "Применить" писала бы в кривые, пока Отмена ещё доступна.
			AllowApplyButton = false;

			Panel p = new Panel();
			AddRow(p, "Имя", tbName, 0);
			AddRow(p, "Мнемоника", tbAlias, 1);
			AddRow(p, "Единицы", tbDimension, 2);
			AddRow(p, "Статус", cbStatus, 3);
			AddRow(p, "Цвет", cbColor, 4);
			AddRow(p, "Линия", cbDash, 5);
			AddRow(p, "Толщина", tbWidth, 6);
			AddRow(p, "Заливка ниже", cbLoColor, 7);
			AddRow(p, "Уровень", tbFill, 8);
			AddRow(p, "Заливка выше", cbHiColor, 9);
			AddPage(p, "Общие");
			tbName.TextChanged += DoChanged;
			tbAlias.TextChanged += DoChanged;
			tbDimension.TextChanged += DoChanged;
			cbStatus.ValueChanged += DoChanged;
			cbColor.ValueChanged += DoChanged;
			cbDash.ValueChanged += DoChanged;
			tbWidth.TextChanged += DoChanged;
			cbLoColor.ValueChanged += DoChanged;
			cbHiColor.ValueChanged += DoChanged;
			tbFill.TextChanged += DoChanged;

			p = new Panel();
			AddRow(p, "Кривая", cbCurve, 0);
			AddRow(p, "Отметки", listMarks, 1);
			listMarks.Height = 150;
			AddRow(p, "CPM", tbCpm, 7);
			AddRow(p, "Ly", tbLy, 8);
			AddPage(p, "Метки");
			cbCurve.SelectedIndexChanged += DoCurve_Changed;
			tbCpm.TextChanged += DoMarks_Changed;
			tbLy.TextChanged += DoMarks_Changed;
		}

		/// <summary>
		/// True, если нажата OK и поля записаны в кривые.
		/// </summary>
		public bool ShowDialog(Curve[] curves)
		{
			_curves = curves;
			// _curves is set before this check, so an empty array shows no dialog and leaves
			// nothing for DoApply.
			if (curves.Length == 0) return false;
			Curve c = curves[0];
			// Keeps these loads out of _changed, so only the user's later edits mark a field.
			_filling = true;
			tbName.Text = c.Name;
			tbAlias.Text = c.Alias;
			tbDimension.Text = c.Dimension;
			cbStatus.SelectedStatus = c.Status;
			cbColor.SelectedColor = c.Color;
			cbDash.SelectedDashStyle = c.Pen.DashStyle;
			tbWidth.ValueF = c.Pen.Width;
			cbLoColor.SelectedColor = c.Fill.LoColor;
			cbHiColor.SelectedColor = c.Fill.HiColor;
			tbFill.ValueF = c.Fill.Value;
			_filling = false;
			cbCurve.Curves = curves;
			cbCurve.SelectedCurve = c;
			// E.g. three curves give the title "Свойства: кривых 3".
			Text = curves.Length == 1 ? "Свойства: " + c.Name : "Свойства: кривых " + curves.Length;
			return ShowDialog() == DialogResult.OK;
		}

		protected override void DoApply()
		{
			// The width is checked before any curve is touched, so a bad width throws
			// UserException with every curve still unchanged.
			if (_changed.Contains(tbWidth) && !tbWidth.IsValid)
				throw new UserException("Неверная толщина линии: {0}", tbWidth.Text);
			foreach (Curve c in _curves)
			{
				if (_changed.Contains(tbName)) c.Name = tbName.Text;
				if (_changed.Contains(tbAlias)) c.Alias = tbAlias.Text;
				if (_changed.Contains(tbDimension)) c.Dimension = tbDimension.Text;
				if (_changed.Contains(cbStatus)) c.Status = cbStatus.SelectedStatus;
				if (_changed.Contains(cbColor)) c.Color = cbColor.SelectedColor;
				if (_changed.Contains(cbDash)) c.Pen.DashStyle = cbDash.SelectedDashStyle;
				if (_changed.Contains(tbWidth)) c.Pen.Width = tbWidth.ValueF;
				if (_changed.Contains(cbLoColor)) c.Fill.LoColor = cbLoColor.SelectedColor;
				if (_changed.Contains(cbHiColor)) c.Fill.HiColor = cbHiColor.SelectedColor;
				if (_changed.Contains(tbFill)) c.Fill.Value = tbFill.ValueF;
				// Заливка строится заново (Curve.Update) только по изменённым данным
				if (_changed.Contains(tbFill) || _changed.Contains(cbLoColor) || _changed.Contains(cbHiColor)) c.Data.Modified = true;
				double[] m;
				// Only curves that have depth marks and a pending entry in _marks get new CPM and
				// Ly, set together between BeginUpdate and EndUpdate.
				if (c.Marks != null && _marks.TryGetValue(c, out m))
				{
					c.Marks.BeginUpdate();
					c.Marks.Cpm = m[0];
					c.Marks.Ly = m[1];
					c.Marks.EndUpdate();
				}
			}
		}

		void DoChanged(object sender, EventArgs e)
		{
			// The sending control is the entry, so each control appears once however often it
			// changes.
			if (!_filling && !_changed.Contains((Control)sender)) _changed.Add((Control)sender);
		}

		/// <summary>
		/// Показывает отметки выбранной кривой и её ЦПМ и Ly, с правками, ещё не записанными в неё.
		/// </summary>
		void DoCurve_Changed(object sender, EventArgs e)
		{
			Curve c = cbCurve.SelectedCurve;
			DepthMarks marks = c == null ? null : c.Marks;
			double[] m = null;
			// A pending edit in _marks wins over the values stored in the curve; a curve without
			// marks shows NaN in both boxes and they are disabled.
			if (marks != null && !_marks.TryGetValue(c, out m)) m = new double[] { marks.Cpm, marks.Ly };
			if (m == null) m = new double[] { double.NaN, double.NaN };
			_filling = true;
			listMarks.Marks = marks;
			tbCpm.Value = m[0];
			tbLy.Value = m[1];
			tbCpm.Enabled = tbLy.Enabled = marks != null;
			_filling = false;
		}

		void DoMarks_Changed(object sender, EventArgs e)
		{
			Curve c = cbCurve.SelectedCurve;
			// A pair is stored only while both boxes parse, so a half-typed number leaves the last
			// valid pair in _marks.
			if (_filling || c == null || c.Marks == null || !tbCpm.IsValid || !tbLy.IsValid) return;
			_marks[c] = new double[] { tbCpm.Value, tbLy.Value };
		}

		static void AddRow(Panel p, string label, Control c, int row)
		{
			Label l = new Label();
			l.Text = label;
			// Rows are 28 pixels apart and each label sits 3 pixels below its control's top; e.g.
			// row 2 puts the label at y 67 and the control at y 64.
			l.SetBounds(8, 11 + row * 28, 95, 20);
			c.SetBounds(108, 8 + row * 28, 210, 22);
			p.Controls.Add(l);
			p.Controls.Add(c);
		}
	}
}

/*
 * Hosts a sequence of controls as wizard pages, showing one at a time in the panel and moving
 * between them with Back and Next, while the overridable DoNext and DoBack choose the target
 * index.
 */
using System;
using System.Windows.Forms;

namespace melteNor.UI
{
	public partial class WizzardDialog : Form
	{
		int _index;
		Control[] _steps = new Control[0];

		public WizzardDialog()
		{
			InitializeComponent();
		}

		protected virtual int DoNext()
		{
			return Index + 1;
		}

		protected virtual int DoBack()
		{
			return Index - 1;
		}

		public int Index
		{
			get { return _index; }
			set
			{
				// An index past the last step sets DialogResult to OK, which closes a modal dialog
				// instead of showing a page.
				if (value < StepCount)
				{
					_index = value;
					UpdatePanel();
				}
				else
				{
					DialogResult = DialogResult.OK;
				}
			}
		}

		public bool IsFirstStep
		{
			get
			{
				return Index == 0;
			}
		}

		public bool IsLastStep
		{
			get
			{
				return Index == StepCount - 1;
			}
		}

		public int StepCount
		{
			get { return _steps.Length; }
		}

		public Control Step
		{
			get
			{
				if (panel.Controls.Count == 1) return panel.Controls[0];
				return null;
			}
			set
			{
				panel.Controls.Clear();
				panel.Controls.Add(value);
				value.Dock = DockStyle.Fill;
			}
		}

		public Control[] Steps
		{
			get
			{
				return _steps;
			}
			set
			{
				if (value == null) throw new ArgumentException("steps cannot be null");
				_steps = value;
				UpdatePanel();
			}
		}

		public void InitSteps(params Control[] steps)
		{
			Steps = steps;
		}

		void UpdatePanel()
		{
			// Throws when the step array is empty, including when Steps itself is set to an empty
			// array.
			if (Steps.Length == 0) throw new Exception("Wizzard not initialized");
			Step = Steps[Index];
			btnBack.Enabled = !IsFirstStep;
			if (IsLastStep) btnNext.Text = "Готово";
			else btnNext.Text = "Далее >>";
		}

		void DoNext_Click(object sender, EventArgs e)
		{
			try
			{
				// A UserException thrown by DoNext leaves Index unchanged, because the assignment
				// never happens, and its message is shown instead.
				Index = DoNext();
			}
			catch (UserException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		void DoBack_Click(object sender, EventArgs e)
		{
			try
			{
				Index = DoBack();
			}
			catch (UserException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}

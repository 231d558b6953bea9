/*
 * A dialog that picks curves from an import file and builds Curve objects from them, optionally
 * with marks taken from another channel of the same file. The caller sets File, and FileName for
 * the caption, before Execute. Execute fills both lists, restores the last-used choices from
 * HEdit2.Options and shows the dialog. On OK it saves the choices back. Every control change goes
 * through DoCurveSelected, which enables the mark controls, allows OK only when IsValid holds and
 * rebuilds the preview through CreateCurves. After OK the caller gets the final curves from
 * CreateCurves.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using melteNor;
using melteNor.UI;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
	public partial class ImportForm : Form
	{
		private IImportFile file = null;

		public ImportForm()
		{
            InitializeComponent();
		}

        public bool Execute()
        {
            // Fill
            listCurves.Items.AddRange(file.GetCurveNames());
            // Both lists hold the same names in the same order, so a list index in either one is
            // the file channel index passed to GetData and GetDimension.
            listMarks.Items.AddRange(file.GetCurveNames());
            // Shows the file's depth range followed by its step in brackets.
            lSourceRange.Text = string.Format("{0} ({1})", file.GetRange(), Str.ToString(file.GetStep()));

            // Load defaults
            LoadDefaults();
            // Checks made from here on (a click, the Space key) refresh the dialog
            listCurves.ItemCheck += new ItemCheckEventHandler(DoItemChecked);

            // Go
            if (ShowDialog() == DialogResult.OK)
            {
                // Options are written only on OK, so Cancel leaves the stored defaults unchanged.
                SaveDefaults();
                return true;
            }
            return false;
        }

        public IImportFile File
        {
            set { file = value; }
            get { return file; }
        }

        public string FileName
        {
            set { Text = "Импорт " + Path.GetFileName(value); }
        }
        // bUseMarks
        public bool UseMarks
        {
            set { bUseMarks.Checked = value; }
            get { return bUseMarks.Checked; }
        }
        // Status
        public CurveStatus Status
        {
            set { listStatus.SelectedStatus = value; }
            get { return listStatus.SelectedStatus; }
        }
        // textMarkValue
        public float MarkValue
        {
            set { textMarkValue.Value = value; }
            get { return (float)textMarkValue.Value; }
        }
        // textLy
        public double Ly
        {
            set { textLy.Value = value; }
            get { return textLy.Value; }
        }
        public bool AutoCpm
        {
            set { bAutoCPM.Checked = value; }
            get { return bAutoCPM.Checked; }
        }

        // listMarks
        public int MarksIndex
        {
            set { listMarks.SelectedIndex = value; }
            get { return listMarks.SelectedIndex; }
        }
        public string MarksName
        {
            set
            {
                for (int i = 0; i < listMarks.Items.Count; i++)
                {
                    // The match ignores case, so a stored "gk" selects a channel listed as "GK".
                    // If no channel matches, marks are switched off instead of keeping whatever
                    // was selected before.
                    if (listMarks.Items[i].ToString().ToUpper() == value.ToUpper())
                    {
                        MarksIndex = i;
                        return;
                    }
                }
                UseMarks = false;
            }
            get
            {
                // Returns an empty string when no channel is selected.
                object item = listMarks.SelectedItem;
                if (item != null) return item.ToString();
                else return "";
            }
        }

        // ***
        public Curve[] CreateCurves()
        {
            // Проверим валидность
            if (!IsValid) return null;

            List<Curve> res = new List<Curve>();

            // Builds one curve per checked item, in ascending list order.
            foreach(int i in SelectedCurves) res.Add(CreateCurve(i));

            return res.ToArray();
        }
        private Curve CreateCurve(int index)
        {
            // Проверим валидность
            if (!IsValid) return null;

            // Создадим новую кривую
            Curve res = new Curve(listCurves.Items[index].ToString(), File.GetStep(), File.GetRange());

            // Задаем размерность
            if (File.GetDimension(index).Length > 0) res.Dimension = File.GetDimension(index);
                    
            // Задаем статус
            res.Status = Status;

            // Источник данных кривой
            res.SourceDepth = File.GetRange();

            // Запишем данные
            float[] data = new float[res.Data.Count];
            // Prefilling with NaN means any sample that GetData does not write stays a gap in the
            // curve.
            for (int j = 0; j < data.Length; j++) data[j] = float.NaN;
            File.GetData(index, res.Data.Range, data);
            res.Data.FromArray(data);

            // Если надо создадим отметки
            if (UseMarks)
            {
                // Создадим массив индексов
                int[] marks = CreateMarks(MarksIndex, MarkValue);

                // Установим в кривой
                res.Data.CreateMarks();
                res.Marks.Add(marks);
                // The marks start from the curve's own CPM option, and CalcCPM may then shift
                // them.
                res.Marks.Cpm = res.Options.CPM;
                res.Marks.Ly = Ly;

                // Check AutoCpm
                if (AutoCpm) CalcCPM(res);
            }

            // Pack
            res.Data.Pack();

            // return
            return res;
        }
        /// <summary>
        /// Collects the positions in the whole file range where the mark channel holds the
        /// requested value, with 0 being the first sample. The curve stores these positions as its
        /// marks.
        /// </summary>
        private int[] CreateMarks(int index, float value)
        {
            // Создадим массив индексов
            List<int> list = new List<int>();

            // Создадим и заполним массив искомой кривой
            float[] marks = new float[File.GetDataCount()];
            File.GetData(index, File.GetRange(), marks);

            // Получим индексы отмеченных точек
            for (int i = 0; i < marks.Length; i++)
            {
                if(Flt.Equals(marks[i], value, 0.01f)) list.Add(i);
            }

            // Return
            return list.ToArray();
        }
        /// <summary>
        /// Adds to Cpm the offset between the source start and the curve start, rounded to a whole
        /// number of mark steps. With a step of 10 and a distance of 23, round(2.3) is 2, so 20 is
        /// added. A distance of -17 adds -20. Math.Round rounds halves to even, so 25 gives 2.5,
        /// which becomes 2, and 20 is added.
        /// </summary>
        private void CalcCPM(Curve crv)
        {
            double step = HEdit2.Options.Marks.Step;

            // Вычисляем расстояние в метрах между началом кривой и истоником
            double distance = crv.SourceDepth.Min - crv.Data.Range.Min;

            // Округляем его до ближайшей метки
            double corrention = Math.Round(distance / step) * step;

            // Устанавливаем значение в объект кривой
            crv.Marks.Cpm += corrention;
        }


        // SelectedCurves
        public IEnumerable<int> SelectedCurves
        {
            get
            {
                for (int i = 0; i < listCurves.CheckedIndices.Count; i++)
                {
                    yield return listCurves.CheckedIndices[i];
                }
            }
        }

        // IsValid
        public bool IsValid
        {
            get
            {
                // OK needs at least one checked curve. With marks on, it also needs a mark channel
                // and valid values in both number fields.
                if (listCurves.CheckedIndices.Count == 0) return false;
                if (UseMarks)
                {
                    if (listMarks.SelectedIndex < 0) return false;
                    if (!textMarkValue.IsValid) return false;
                    if (!textLy.IsValid) return false;
                }
                return true;
            }
        }

        // DoCurveSelected
        private void DoCurveSelected()
        {
            listMarks.Enabled = UseMarks;
            textMarkValue.Enabled = UseMarks;
            textLy.Enabled = UseMarks;

            bAutoCPM.Enabled = UseMarks;

            btnOK.Enabled = IsValid;

            // Builds the curves afresh on every change. When IsValid fails, CreateCurves returns
            // null and the preview gets no curves.
            view.Curves = CreateCurves();
            view.VisibleDepth = CurveList.GetRange(view.Curves);
            // The target range is shown only when marks are on.
            if (UseMarks) lDestRange.Text = view.VisibleDepth.ToString();
            else lDestRange.Text = "---";
        }

        // LoadDefaults
        private void LoadDefaults()
        {
			for (int i = 0; i < listCurves.Items.Count; i++)
			{
				string name = listCurves.Items[i].ToString();
				// Each curve name has its own Loading flag, which decides whether it starts
				// checked.
				if (HEdit2.Options.Curves[name].Loading) listCurves.SetItemChecked(i, true);
			}

			UseMarks = HEdit2.Options.Marks.ImportMarks;
			// This must come after UseMarks, because a missing channel name sets UseMarks back to
			// false. Done the other way round, the stored flag would override that reset.
			MarksName = HEdit2.Options.Marks.ImportCurve;
			MarkValue = HEdit2.Options.Marks.ImportValue;
            AutoCpm = HEdit2.Options.Marks.AutocorrectCPM;
            Ly = HEdit2.Options.Marks.Ly;
        }
        // SaveDefaults
        private void SaveDefaults()
        {
			for (int i = 0; i < listCurves.Items.Count; i++)
			{
				string name = listCurves.Items[i].ToString();
				// Every listed name gets its flag rewritten, so names left unchecked are stored as
				// not loading.
				HEdit2.Options.Curves[name].Loading = listCurves.CheckedIndices.Contains(i);
			}

			HEdit2.Options.Marks.ImportMarks = UseMarks;
			// The mark settings are stored only while marks are on, so turning marks off keeps the
			// earlier channel, value, Ly and CPM choice for next time.
			if (UseMarks)
			{
				HEdit2.Options.Marks.ImportCurve = MarksName;
				HEdit2.Options.Marks.ImportValue = MarkValue;
                HEdit2.Options.Marks.Ly = Ly;
                HEdit2.Options.Marks.AutocorrectCPM = AutoCpm;
            }
		}

		private void DoHelp_Click(object sender, System.ComponentModel.CancelEventArgs e)
		{
			HEdit2.Help("file-import");
		}

        /// <summary>
        /// Only fires on a change of checked state; its handler refreshes the whole dialog. The
        /// event comes before the list takes the new state, so the refresh is posted to run after.
        /// </summary>
        private void DoItemChecked(object sender, ItemCheckEventArgs e)
        {
            BeginInvoke(new MethodInvoker(DoCurveSelected));
        }
        private void DoParamChanged(object sender, EventArgs e)
        {
            // These events fire after the control already holds its new value, so the refresh can
            // run at once, unlike the ItemCheck case.
            DoCurveSelected();
        }
	}
}

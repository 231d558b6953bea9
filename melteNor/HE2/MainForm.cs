/*
 * Builds the main window's behaviour around the shared HEdit2 state. The constructor loads
 * options, sets the exception dialog's info text, creates the actions and subscribes to HEdit2
 * events, then builds menus and toolbars from action names, opens files named on the command line
 * and shows the panel for the current mode. The handlers keep the caption, curve list, status hint
 * and active panel in step with HEdit2. Selection flows both ways: list box clicks are written to
 * HEdit2.Selected, and selection changes refresh every action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using melteNor.UI;
using melteNor.HE2.Data;
using melteNor.HE2.Action;
using melteNor.HE2.UI;

namespace melteNor.HE2
{
	public partial class MainForm : Form
	{

		public MainForm()
		{
			// Must come first, because every later step uses controls such as listCurves, the
			// menus and the frame.
			InitializeComponent();

			FileOptions.LoadParams(HEdit2.Options.Path.LicKey,
				PathOptions.GetKey());

			if (HEdit2.Licence == "") {
				ExceptionDialog.ApplicationInfo = string.Format("Version {0}", HEdit2.VersionString);
			}
			else {
				ExceptionDialog.ApplicationInfo = string.Format(
					"Version {0} Licenced {1} {2}",
					HEdit2.VersionString,
					HEdit2.LicOwner, HEdit2.LicDate);
			}

			//Создание списка команд
			ActionManager.CreateActions();

			//Подключение обработчиков
			HEdit2.DocumentLoaded += OnDocumentLoaded;
			// These handlers are attached before ProcessCommandLine, so events raised while
			// command-line files are opened already update the caption and curve list.
			HEdit2.FileNameChanged += OnFileNameChanged;
			HEdit2.Undo.Changed += OnUndoChanged;
			HEdit2.CurvesChanged += OnCurvesChanged;
			HEdit2.Selected.CurvesChanged += OnSelectCurves;
			HEdit2.PanelChanged += DoPanel_Changed;
			HEdit2.Selected.CurvesDataChanged += DoCurvesData_Changed;
			HEdit2.Hint += DoHint;

			InitActions();

			ProcessCommandLine();

			//отдельно вызываем
			DoPanel_Changed();

			//если не установлена лицензия - заставляем зарегистрироваться
			if (!Forms.AboutForm.IsLicenced)
				Forms.AboutForm.ShowAboutDialog();
		}

		/// <summary>
		/// Each array lists action names in display order, and the "-" entries mark group
		/// boundaries. The same name can appear in several places, for example "File.Add" in both
		/// the File menu and the curve list menu.
		/// </summary>
		void InitActions()
		{
			//Формирование меню
			//File
			ActionList.CreateMenu(mmi_File.DropDownItems, new string[]{
				"File.New", "File.Open", "File.Add", "File.Save", "File.SaveAs",
				"File.Export", "-", "File.Recent", "File.Close", "-", "Exit"});

			//Edit
			ActionList.CreateMenu(mmi_Edit.DropDownItems, new string[]{
				"Edit.Undo", "-", "Edit.Values", "-",
				"Edit.Cut", "Edit.Copy", "Edit.Paste", "-",
				"Panel.Edit", "Panel.Page", "Panel.Summary", "-", "Options"});

			//Curves
			ActionList.CreateMenu(mmi_Curves.DropDownItems, new string[]{
				"Marks.Remove", "Marks.RemoveEx", "Marks.CreateMissing", "Marks.CorrectDepth", "-",
				"Curves.Properties", "Curves.Calc", "Curves.Interpolate"});

			//Lyth
			ActionList.CreateMenu(mmi_Lyth.DropDownItems, new string[] {
				"Lyth.Import", "Lyth.Properties", "Lyth.Delete"});

			//Page
			ActionList.CreateMenu(mmi_Page.DropDownItems, new string[]{
				"Page.Add", "Page.Remove", "Page.Template.Load", "Page.Template.Save", "-",
				"Page.AddCurves", "Page.Properties",  
				"View.Page.Breaks", "-", 
				"Print.Setup", "Print.Print", 
				"-", "Page.Export.PDF"});

			//Help
			ActionList.CreateMenu(mmi_Help.DropDownItems, new string[]{
				"Help.Help", "Help.News", "-", "Web.Download", "Web.OpenSite", "-", "Help.About"});

			//Формирование панели управления
			ActionList.CreateToolBar(toolBar.Items, new string[]{
				"File.New", "File.Open", "File.Add", "File.Save", "-", "Edit.Values", "-",
				"Panel.Edit", "Panel.Page", "Panel.Summary", "-", "Help.Help"});

			//Формирование меню списка кривых
			ActionList.CreateMenu(menuList.Items, new string[]{
				"Curves.Properties", "-", "Page.AddCurves", "-",
				"File.Add", "Edit.PasteNew", "-",
				"Curves.MoveUp", "Curves.MoveDown", "-", "Curves.Remove"});
			//Формирование панели списка кривых
			ActionList.CreateToolBar(toolList.Items, new string[]{
				"Curves.MoveUp", "Curves.MoveDown", "-", "Curves.Remove"});

		}

		void UpdateWindowCaption()
		{
			// With no document the caption is the bare title. Otherwise the file name is shown in
			// brackets, with a trailing * when the document is modified, e.g. "Hole Editor 2 -
			// [well.las*]".
			if (HEdit2.Document == null) {
				Text = "Hole Editor 2";
				return;
			}

			string s = "Hole Editor 2 - [{0}]";
			if (HEdit2.IsDocumentModified) {
				s = "Hole Editor 2 - [{0}*]";
			}
			Text = string.Format(s, HEdit2.Document.FileName);
		}

		//*****************************************
		// Обработчики событий
		//
		void OnDocumentLoaded(Document doc)
		{
			UpdateWindowCaption();

			// A null document clears the curve list instead of leaving stale curves in it.
			if (doc != null)
				listCurves.Curves = doc.Curves.ToArray();
			else
				listCurves.Curves = null;

		}

		void OnFileNameChanged(Document doc)
		{
			UpdateWindowCaption();
		}

		void OnUndoChanged()
		{
			UpdateWindowCaption();
			//Заполнение меню  = зависит от Document
			ActionList.Update("Edit.Undo");
		}

		void OnCurvesChanged(Document doc)
		{
			// doc is dereferenced without a check, so this event must always supply a document.
			listCurves.Curves = doc.Curves.ToArray();
		}

		void DoSelectCurves(object sender, EventArgs e)
		{
			HEdit2.Selected.Curves = listCurves.SelectedCurves;
		}

		void OnSelectCurves()
		{
			//Обновление всех действий, т.к. действия зависят от списка кривых
			ActionList.Update();
		}

		void DoPanel_Changed()
		{
			// Start builds a fresh PanelStart on every switch, while Page, Summary and the default
			// reuse single shared instances. Any mode not listed falls back to the edit panel.
			switch (HEdit2.Mode) {
			case HeMode.Start:
				frame.CurrentControl = new PanelStart();
				break;
			case HeMode.Page:
				frame.CurrentControl = PanelPage.Instance;
				break;
			case HeMode.Summary:
				frame.CurrentControl = PanelInfo.Instance;
				break;
			default:
				frame.CurrentControl = PanelEdit.Instance;
				break;
			}
		}

		void DoCurvesData_Changed()
		{
			//Обновим данные о статусах кривых
			listCurves.Invalidate();
		}

		//Изменение текста в строке состояния
		void DoHint(string text)
		{
			labelHint.Text = text;
		}

		//Работа с командной строкой - процедура вызывается из конструктора
		void ProcessCommandLine()
		{
			//Чтение параметров комндной строки
			string[] args = Environment.GetCommandLineArgs();
			if (args == null) {
				return;
			}

			//filename - имя файла, который открываем
			for (int i = 1; i < args.Length; i++) {
				string s = args[i];
				//Параметры, начинающиеся с "/", пропускаются
				if (!s.StartsWith("/")) {
					// Each file argument is added separately, in command-line order.
					Action_FileAdd.Add(s);
				}
			}
		}

		void MainForm_DragOver(object sender, DragEventArgs e)
		{
			// The Copy effect is set only when file-drop data is present. For any other data the
			// effect is left unchanged, so the drop is not accepted.
			foreach (string t in e.Data.GetFormats()) {
				if (t == DataFormats.FileDrop) {
					e.Effect = DragDropEffects.Copy;
				}
			}
		}

		//Обработчик при перемещении файла на форму
		void MainForm_DragDrop(object sender, DragEventArgs e)
		{
			foreach (string t in e.Data.GetFormats()) {
				if (t == DataFormats.FileDrop) {
					// File-drop data holds an array of path strings, so all dropped files are
					// added in one call.
					Action_FileAdd.Add((string[])(e.Data.GetData(t)));
				}
			}
		}

		//Нажатие кнопки Del в файле кривых = Удалить кривые
		void DoCurveList_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) {
			case Keys.Delete:
				ActionList.Execute("Curves.Remove");
				break;
			}
		}

		//Закрытие формы - проверка сохранения файла
		void DoForm_Closing(object sender, FormClosingEventArgs e)
		{
			// Close returns false when the document must stay open, for example after the user
			// declines to close unsaved changes, and that cancels the form closing.
			e.Cancel = !Action_FileClose.Close();
		}

		/// <summary>
		/// Выбор кривых по разным принципам
		/// </summary>
		void DoSelect_Click(object sender, EventArgs e)
		{
			// The main split button and its Print item both select curves with Print status.
			if (sender == btnSelect)
				SelectCurves(CurveStatus.Print);
			else if (sender == btnSelectPrint)
				SelectCurves(CurveStatus.Print);
			else if (sender == btnSelectControl)
				SelectCurves(CurveStatus.Control);
			else if (sender == btnSelectCalibr)
				SelectCurves(CurveStatus.Calibrate);
			else if (sender == btnSelectDeleting)
				SelectCurves(CurveStatus.Deleting);
		}

		//Выбор кривых по признаку
		void SelectCurves(CurveStatus status)
		{
			if (HEdit2.Document == null)
				return;

			// Matching curves are collected in document order and then replace the list box
			// selection as a whole.
			List<Curve> cs = new List<Curve>();
			foreach (Curve c in HEdit2.Document.Curves) {
				if (c.Status == status)
					cs.Add(c);
			}
			listCurves.SelectedCurves = cs.ToArray();
		}

	}

}

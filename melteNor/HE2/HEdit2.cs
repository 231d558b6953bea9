/*
 * Static hub that holds the current document, undo stack, selection, mode and options. It
 * re-raises the document's own events as static events for the UI. Setting Document detaches
 * handlers from the old document, resets the selection and undo stack, refreshes the pages,
 * switches to edit mode, attaches to the new document and then fires DocumentLoaded. ActionList
 * hooks make each action that uses undo take a snapshot before it runs and commit it on success.
 */
using System;
using System.Windows.Forms;
using melteNor.HE2.Print;

namespace melteNor.HE2
{
	public static class HEdit2
	{
		public static string Licence = "";
		public static string LicOwner = "";
		public static string LicDate = "";
		public static string LicVersion = "";
		public static readonly int VersionInt = 31;
		/// <summary>
		/// With VersionInt 31 this gives "2.31", which Version parses back to the number 2.31.
		/// </summary>
		public static readonly string VersionString = "2." + VersionInt.ToString();
		public static readonly string URLzgsoft = "http://vendor.example/";

		static Document _document = null;
		static UndoStack _undo = new UndoStack();
		static HE2Selection _selected = new HE2Selection();
		static HeMode _mode = HeMode.Start;
		static Opt _options = new Opt();

		/// <summary>
		/// Runs once, before the class is first used, so every ActionList action passes through the
		/// undo hooks below.
		/// </summary>
		static HEdit2()
		{
			ActionList.BeforeAction += new melteNor.ActionHandler(DoBeforeAction);
			ActionList.Success += new melteNor.ActionHandler(DoDoneAction);
		}

		public static double Version => Str.ToDouble(VersionString);

		/// <summary>
		/// Each public event wraps a private one through add and remove accessors, so only this
		/// class can raise it.
		/// </summary>
		static event EmptyEventHandler PagesChangedEvent;
		public static event EmptyEventHandler PagesChanged
		{
			add
			{
				PagesChangedEvent += value;
			}
			remove
			{
				PagesChangedEvent -= value;
			}
		}

		static event EmptyEventHandler PanelChangedEvent;

		public static event EmptyEventHandler PanelChanged
		{
			add
			{
				PanelChangedEvent += value;
			}
			remove
			{
				PanelChangedEvent -= value;
			}
		}

		static event HintHandler HintEvent;

		public static event HintHandler Hint
		{
			add
			{
				HintEvent += value;
			}
			remove
			{
				HintEvent -= value;
			}
		}

		static event DocEventHandler DocumentLoadedEvent;

		public static event DocEventHandler DocumentLoaded
		{
			add
			{
				DocumentLoadedEvent += value;
			}
			remove
			{
				DocumentLoadedEvent -= value;
			}
		}

		static event DocEventHandler FileNameChangedEvent;

		public static event DocEventHandler FileNameChanged
		{
			add
			{
				FileNameChangedEvent += value;
			}
			remove
			{
				FileNameChangedEvent -= value;
			}
		}

		static event DocEventHandler LythChangedEvent;

		public static event DocEventHandler LythChanged
		{
			add
			{
				LythChangedEvent += value;
			}
			remove
			{
				LythChangedEvent -= value;
			}
		}

		static event DocEventHandler CurvesChangedEvent;

		public static event DocEventHandler CurvesChanged
		{
			add
			{
				CurvesChangedEvent += value;
			}
			remove
			{
				CurvesChangedEvent -= value;
			}
		}

		public static Document Document
		{
			get
			{
				return _document;
			}
			set
			{
				// Assigning the same document again does nothing, so the selection and undo
				// history survive.
				if (_document == value)
				{
					return;
				}
				// Order matters. Selection and undo are cleared and the pages refreshed before the
				// handlers attach and DocumentLoaded fires, so listeners only see a reset state.
				// Handlers on the previous document are detached first.
				if (_document != null)
				{
					_document.FileNameChanged -= new melteNor.HE2.DocEventHandler(HEdit2.OnFileNameChanged);
					_document.LythChanged -= new melteNor.HE2.DocEventHandler(HEdit2.OnLythChanged);
					_document.CurvesChanged -= new melteNor.HE2.DocEventHandler(HEdit2.OnCurvesChanged);
				}
				_document = value;
				Selected.Clear();
				Undo.Clear();
				UpdateDocument();
				// The Mode setter raises PanelChanged and refreshes ActionList. This happens even
				// when the new document is null.
				Mode = HeMode.Edit;
                if (_document != null)
                {
                    _document.FileNameChanged += new melteNor.HE2.DocEventHandler(HEdit2.OnFileNameChanged);
					_document.LythChanged += new melteNor.HE2.DocEventHandler(HEdit2.OnLythChanged);
					_document.CurvesChanged += new melteNor.HE2.DocEventHandler(HEdit2.OnCurvesChanged);
				}
				DoDocumentLoaded();
			}
		}

		public static UndoStack Undo => _undo;

		public static HE2Selection Selected => _selected;

		public static HeMode Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				_mode = value;
				OnPanelChanged();
			}
		}

		/// <summary>
		/// Opens page plus ".html" inside the help file at Options.Path.Help. Any failure is shown
		/// in a message box instead of being thrown.
		/// </summary>
		public static void Help(string page)
		{
			try
			{
				System.Windows.Forms.Help.ShowHelp(null, Options.Path.Help, page + ".html");
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format("Не удалось запустить справку {0}", e.Message));
			}
		}

		public static Opt Options => _options;

		/// <summary>
		/// Any entry on the undo stack counts as a change. A freshly loaded document reads as
		/// unmodified because the setter clears the stack.
		/// </summary>
		public static bool IsDocumentModified => Undo.HasUndos;

		/// <summary>
		/// Both update methods only raise PagesChanged.
		/// </summary>
		public static void UpdateDocument()
		{
			HEdit2.OnPagesChanged();
		}

		public static void UpdatePages()
		{
			HEdit2.OnPagesChanged();
		}

		/// <summary>
		/// Takes a full undo snapshot labelled with the action's text before the action runs.
		/// DoDoneAction commits it, but only through the Success event.
		/// </summary>
		static void DoBeforeAction(ActionBase action)
		{
			if (action.UseUndo)
			{
				Undo.CreateFullUndo(action.Text);
			}
		}

		static void DoDoneAction(ActionBase action)
		{
			if (action.UseUndo)
			{
				Undo.Commit();
			}
		}

		/// <summary>
		/// With no subscribers the hint is dropped.
		/// </summary>
		public static void SetHint(string text)
		{
			if (HintEvent != null)
			{
				HintEvent(text);
			}
		}

		static void OnPagesChanged()
		{
			if (PagesChangedEvent != null)
			{
				PagesChangedEvent();
			}
		}

		static void OnPanelChanged()
		{
			if (PanelChangedEvent != null)
			{
				PanelChangedEvent();
			}
			ActionList.Update();
		}

		static void DoDocumentLoaded()
		{
			if (DocumentLoadedEvent != null)
			{
				DocumentLoadedEvent(_document);
			}
		}

		static void OnFileNameChanged(Document doc)
		{
			if (FileNameChangedEvent != null)
			{
				FileNameChangedEvent(doc);
			}
		}

		static void OnLythChanged(Document doc)
		{
			if (LythChangedEvent != null)
			{
				LythChangedEvent(doc);
			}
		}

		static void OnCurvesChanged(Document doc)
		{
			if (CurvesChangedEvent != null)
			{
				CurvesChangedEvent(doc);
			}
		}

	}
}

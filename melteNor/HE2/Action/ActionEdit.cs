/*
 * Edit-menu actions that move curve data between the selected curves, the clipboard and the
 * document, plus undo and well-parameter editing. Copy turns the selected depth range of the
 * selected curves into a text table on the clipboard, and Cut reuses that copy before removing the
 * same range. Paste parses tab-separated clipboard text back into curves and appends them to the
 * selected curves by index, while Paste New adds them to the document as new curves. All actions
 * read and change shared state through HEdit2.Selected and HEdit2.Document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.Forms;
using melteNor.HE2.IO;
using melteNor.IO;
using melteNor.UI;

namespace melteNor.HE2.Action
{
	/// <summary>
	/// Copies the selected depth range of the selected curves; it does not change the document.
	/// </summary>
	internal sealed class Action_EditCopy : ActionBase
	{
		public Action_EditCopy() : base( "Edit.Copy", "Копировать", Edit_Icons.Edit_Copy, false ){}
		
		public override bool Enabled { get { return HEdit2.Selected.HasCurves; } }
		public override Keys Shortcut { get { return Keys.C | Keys.Control; } }

		protected override bool DoExecute()
		{
			CopyRange( HEdit2.Selected.Curves, HEdit2.Selected.Depth );
			return true;
		}

		//UTILS

		public static void CopyRange( Curve[] curves, Range range )
		{
			if( curves == null ) return;
			if( curves.Length == 0 ) return;
			//Get range
			range = range & CurveList.GetRange( curves );
			if( range.IsNull ) return;
            //Round to curve step
            double step = curves[0].Data.Step;
            range.Min = Math.Round( range.Min/step ) * step;
            range.Max = Math.Round( range.Max/step ) * step;
            //Make text table and put it to clipboard
			TextTable tt = TextAdapter.ToTextTable( curves, range, step, 3 );
            Clipboard.SetText( tt.ToString() );
		}
	}

	/// <summary>
	/// Copies the selected range to the clipboard, then deletes it from every selected curve.
	/// </summary>
	internal sealed class Action_EditCut : ActionBase
	{
		public Action_EditCut()
			: base( "Edit.Cut", "Вырезать", Edit_Icons.Edit_Cut, true ){}

		public override bool Enabled { get {return HEdit2.Selected.HasCurves;} }
		public override Keys Shortcut{get {return Keys.X | Keys.Control;}}

		protected override bool DoExecute()
		{
			// Must run before RemoveRange, otherwise the copied range would already be gone.
			Action_EditCopy.CopyRange( HEdit2.Selected.Curves, HEdit2.Selected.Depth );
			// Removal uses the selected depth range as is, not the range CopyRange narrowed and
			// snapped to the step.
			Range r = HEdit2.Selected.Depth;
			foreach( Curve cur in HEdit2.Selected.Curves )
				cur.Data.RemoveRange( r );
			HEdit2.Selected.UpdateCurvesData();
			return true;
		}
	}

	internal sealed class Action_EditPaste : ActionBase
	{
		public Action_EditPaste()
			: base( "Edit.Paste", "Вставить", Edit_Icons.Edit_Paste, true ) {}

		public override bool Enabled
		{
			get { return HEdit2.Selected.HasCurves; }
		}

		public override Keys Shortcut { get { return Keys.V | Keys.Control; } }

		/// <summary>
		/// Parses clipboard text with a tab separator and appends curve c of the clipboard to
		/// selected curve c, so column order in the text decides which curves receive which data.
		/// </summary>
		protected override bool DoExecute()
		{
			string text = Clipboard.GetText();
            if( text == null ) return false;
			TextTable tt = TextTable.Parse( text, "\t" );
            Curve[] src = TextAdapter.FromTextTable( tt );
            Curve[] dst = HEdit2.Selected.Curves;

            if( src.Length == 0 )
            {
                MessageBox.Show( "Данные в буфере обмена не содержат кривых" );
                return false;
            }
            if( src.Length == dst.Length )
            {
                for( int c=0; c<dst.Length; c++ )
                {
                    // Each source curve is packed before its data is appended to the matching
                    // target.
                    src[c].Data.Pack();
                    dst[c].Data.Append( src[c].Data );
                }
                HEdit2.Selected.UpdateCurves();
                return true;
            }

            // A count mismatch changes nothing; e.g. three curves in the clipboard against two
            // selected curves only shows this message.
            MessageBox.Show( "Количество кривых в буфере обмена не равно количеству выделенных кривых" );
            return false;
		}
	}

    /// <summary>
    /// Unlike Action_EditPaste, needs no selected curves, only clipboard text and an open document,
    /// and defines no shortcut.
    /// </summary>
    internal sealed class Action_EditPasteNew : ActionBase
    {
        public Action_EditPasteNew()
            : base("Edit.PasteNew", "Вставить кривые", Edit_Icons.Edit_Paste, true) { }

        public override bool Enabled
        {
            get { return Clipboard.ContainsText() && HEdit2.Document != null; }
        }
        protected override bool DoExecute()
        {
            string text = Clipboard.GetText();
            if (text == null) return false;
            TextTable tt = TextTable.Parse(text, "\t");
            Curve[] src = TextAdapter.FromTextTable(tt);

            if (src.Length == 0)
            {
                MessageBox.Show("Данные в буфере обмена не содержат кривых");
                return false;
            }

            // Every curve parsed from the clipboard is added to the document at once.
            HEdit2.Document.Curves.AddRange( src );

            return true;
        }
    }

	internal sealed class Action_EditUndo : ActionBase
	{
		public Action_EditUndo()
			: base( "Edit.Undo", "Отмена", Edit_Icons.Edit_Undo, false ){}

		public override bool Enabled
		{
			get { return HEdit2.Undo.HasUndos; }
		}
		public override Keys Shortcut{get {return Keys.Z | Keys.Control;}}
		/// <summary>
		/// The menu text is built on each read from the current undo entry's text.
		/// </summary>
		public override string Text
		{
			get { return "Отменить " + HEdit2.Undo.Text; }
		}

		protected override bool DoExecute()
		{
			// Reverts against the current document and then refreshes the pages.
			HEdit2.Undo.Revert( HEdit2.Document );
			HEdit2.UpdatePages();
			return true;
		}
	}

	internal sealed class Action_EditValues: ActionBase
	{
		public Action_EditValues()
			: base( "Edit.Values", "Параметры скважины", Edit_Icons.Edit_Values, true ){}

		public override bool Enabled
		{
			get { return HEdit2.Document != null; }
		}
		
		/// <summary>
		/// The dialog is given a new ValueCollection built from the document's values, and the
		/// document changes only through Assign when Execute returns true; otherwise the page is
		/// not refreshed and false is returned.
		/// </summary>
		protected override bool DoExecute()
		{
			ValuesForm diag = new ValuesForm();
			diag.Values = new ValueCollection( HEdit2.Document.Values );
			if( diag.Execute() )
			{
				HEdit2.Document.Values.Assign( diag.Values );
				HEdit2.Selected.UpdatePage();
				return true;
			}
			return false;

		}
	}
}

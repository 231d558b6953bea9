/*
 * Page-layout actions working on the print page shown in PanelPage: toggling curve fill, switching
 * the panel's edit mode, loading and saving XML templates, adding and removing pages, zooming, and
 * placing selected curves on a page. Most of them are enabled only in HeMode.Page and read the
 * current item from PanelPage.Instance.SelectedItem or the page from HEdit2.Selected.Page. New
 * pages receive a head read from a template through GlyphXmlReader, the same reader the template
 * loader uses, and GlyphXmlWriter writes a head back out. After a change the actions refresh the
 * pages or the selected page, and those whose Checked state depends on the change also call
 * ActionList.Update.
 */
using System;
using System.Collections.Generic;
using melteNor.UI;
using System.Windows.Forms;

namespace melteNor.HE2.Action
{
	public sealed class Action_PageItemCurveFill : ActionBase
	{
		public Action_PageItemCurveFill()
			: base("Page.Item.CurveFill", "Показывать заливки диаграмм", View_Icons.View_CurveFill, true ) 
		{
		}

		/// <summary>
		/// Shows as checked only in page mode with a PrintCurveList selected whose ShowFill is set.
		/// </summary>
		public override bool Checked
		{
			get 
			{
				if( HEdit2.Mode != HeMode.Page )
					return false;
				
				Print.PrintCurveList cur = PanelPage.Instance.SelectedItem as Print.PrintCurveList;				
				if( cur == null ) return false;
				
				return cur.ShowFill;
			}
		}
		public override bool Enabled
		{
			get 
			{
				return HEdit2.Mode == HeMode.Page && PanelPage.Instance.SelectedItem is Print.PrintCurveList;
			}
		}
		
		protected override bool DoExecute()
		{
			//select curves list from page
			Print.PrintCurveList cur = PanelPage.Instance.SelectedItem as Print.PrintCurveList;
			if( cur == null ) return false;
			
			// The undo entry is created before ShowFill is flipped and committed after it, so the
			// fill change can be reverted as one step.
			HEdit2.Undo.CreateFullUndo( "Заливка" );
			cur.ShowFill = !cur.ShowFill;
			HEdit2.Undo.Commit();
			
			//Refresh page panel
			HEdit2.UpdatePages();
			// Called after the change, as the mode and statistics actions also do after changing
			// what their Checked reads.
			ActionList.Update();
			
			return false;
		}
	}

	public sealed class Action_PageEditMode : ActionBase
	{
		/// <summary>
		/// Each read of Select, Hand or Pages creates a new action instance carrying its own
		/// PageEditMode.
		/// </summary>
		public static Action_PageEditMode Select
		{
			get { return new Action_PageEditMode( "Page.Mode.Select", "Редактирование", Page_Icons.Page_Mode_Select, PageEditMode.Select ); }
		}
		public static Action_PageEditMode Hand
		{
			get { return new Action_PageEditMode( "Page.Mode.Hand", "Перемещение", Page_Icons.Page_Mode_Hand, PageEditMode.Hand ); }
		}
		public static Action_PageEditMode Pages
		{
			get { return new Action_PageEditMode( "Page.Mode.Pages", "Страница", null, PageEditMode.Pages ); }
		}

		/// <summary>
		/// The mode this instance applies to the panel and compares against in Checked.
		/// </summary>
		private PageEditMode _mode;

		private Action_PageEditMode( string name, string text, System.Drawing.Image image, PageEditMode mode )
			:base( name, text, image, false )
		{
			_mode = mode;
		}

		public override bool Checked
		{
			// Guards against PanelPage.Instance being null, which Checked treats as unchecked.
			get { return PanelPage.Instance == null ? false : PanelPage.Instance.Mode == _mode; }
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Mode == HeMode.Page;
			}
		}
		protected override bool DoExecute()
		{
			PanelPage.Instance.Mode = _mode;
			ActionList.Update();
			return true;
		}
	}

	public sealed class Action_PageTemplateLoad : ActionBase
	{
		public Action_PageTemplateLoad()
			: base("Page.Template.Load", "Загрузить шаблон", Page_Icons.Page_Load, true ) 
		{
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null && HEdit2.Mode == HeMode.Page;
			}
		}

		protected override bool DoExecute()
		{
			OpenFileDialog diag = new OpenFileDialog();
			diag.Filter = "Xml page template|*.xml";
			// The dialog opens in the remembered head-template folder, which is updated only after
			// a successful load.
			diag.InitialDirectory = HEdit2.Options.Path.HeadFolder;

			if( diag.ShowDialog() == DialogResult.OK )
			{
				if( Load( diag.FileName ) )
				{
					HEdit2.Options.Path.HeadFolder = System.IO.Path.GetDirectoryName( diag.FileName );
					HEdit2.Selected.UpdatePage();

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns true or throws; a UserException or load error leaves DoExecute before the folder
		/// and page are updated.
		/// </summary>
		private bool Load( string path )
		{
			melteNor.IO.SimpleXml xml = melteNor.IO.SimpleXml.Load( path );
			Print.PrintHead head = PanelPage.Instance.SelectedItem as Print.PrintHead;

			// The root element name is compared in upper case, so "page", "Page" and "PAGE" all
			// take the first branch.
			switch( xml.Name.ToUpper() )
			{
				case "PAGE":
					// A PAGE template is read into the whole selected page.
					IO.GlyphXmlReader.Read( xml, HEdit2.Selected.Page );
					break;
				case "HEAD":
					// A HEAD template needs a head area selected in the panel, since it is read
					// into that item.
					if( head == null )
						throw new UserException( "Выделите область заголовка на странице" );
					IO.GlyphXmlReader.Read( xml, head );
					break;
				default:
					throw new UserException( "Неизвестный формат данных" );
			}

			return true;
		}
	}

	public sealed class Action_PageTemplateSave : ActionBase
	{
		public Action_PageTemplateSave()
			: base("Page.Template.Save", "Сохранить шаблон", Page_Icons.Page_Save, false) 
		{
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null && HEdit2.Mode == HeMode.Page;
			}
		}
		protected override bool DoExecute()
		{
			// Only a selected head area can be saved; with anything else selected a message is
			// shown and false is returned.
			Print.PrintHead head = PanelPage.Instance.SelectedItem as Print.PrintHead;

			if( head != null )
				return SaveHead( head );			

			MessageBox.Show("Выберите область заголовка, которую нужно сохранить" );
			return false;
		}

		private bool SaveHead( Print.PrintHead head )
		{
			SaveFileDialog diag = new SaveFileDialog();
			diag.Filter = "Xml page template|*.xml";
			diag.InitialDirectory = HEdit2.Options.Path.HeadFolder;

			if( diag.ShowDialog() == DialogResult.OK )
			{
				// The extension is forced to .xml, e.g. "top.txt" becomes "top.xml" and "top"
				// becomes "top.xml".
				diag.FileName = System.IO.Path.ChangeExtension( diag.FileName, ".xml" );
				IO.GlyphXmlWriter.Write( diag.FileName, head );
				HEdit2.Options.Path.HeadFolder = System.IO.Path.GetDirectoryName( diag.FileName );

				return true;
			}

			return false;
		}
	}

	public sealed class Action_PageAdd : ActionBase
	{
		public Action_PageAdd()
			: base("Page.Add", "Добавить страницу", Page_Icons.Page_Add, true) 
		{
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Document != null && HEdit2.Mode == HeMode.Page;
			}
		}
		protected override bool DoExecute()
		{
			// The page is built and given a head first; it joins the document only if that
			// succeeds.
			Print.PrintPage page = new Print.PrintPage();

			try
			{
				melteNor.IO.SimpleXml xml;
				// A configured template path is loaded from file; an empty path falls back to the
				// built-in default template text.
				if( HEdit2.Options.Print.HeadTemplate != "" )
					xml = melteNor.IO.SimpleXml.Load( HEdit2.Options.Print.HeadTemplate );
				else	
					xml = melteNor.IO.SimpleXml.LoadXml( HEdit2.Options.Print.DefaultHeadTemplate );

				Print.PrintHead head = new Print.PrintHead();
				// The head is added to the page before the template is read into it.
				page.Add( head );
				IO.GlyphXmlReader.Read( xml, head );
			}
			catch( Exception ex )
			{
				// Any failure while loading or reading the head lands here, and the new page is
				// discarded without being added.
				MessageBox.Show( "Не удалось загрузить шапку\r\n" + ex.Message + "\r\nУкажите другой файл в настройках печати или очистите строку, чтобы загрузить шапку страницы по умолчанию" );
				return false;
			}

			HEdit2.Document.Pages.Add( page );
			// The name uses the count after adding, e.g. with two pages present the new page is
			// numbered 3.
			page.Name = String.Format( "Страница {0}", HEdit2.Document.Pages.Count );
			HEdit2.UpdatePages();

			HEdit2.Selected.Page = page;

			return true;
		}
	}

	public sealed class Action_PageRemove : ActionBase
	{
		public Action_PageRemove()
			: base("Page.Remove", "Удалить страницу", Page_Icons.Page_Remove, true) 
		{
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null && HEdit2.Mode == HeMode.Page;
			}
		}
		protected override bool DoExecute()
		{
			if( HEdit2.Selected.Page == null ) return false;

			// Removal happens only when the user answers Yes; the selection is cleared so nothing
			// keeps pointing at the removed page.
			if( MessageBox.Show("Вы действительно хотите удалить страницу '" + HEdit2.Selected.Page.Name + "'?",
				"Удаление страницы", MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				HEdit2.Document.Pages.Remove( HEdit2.Selected.Page );
				HEdit2.Selected.Page = null;
				HEdit2.UpdatePages();
				return true;
			}
			return false;
		}
	}

	public sealed class Action_PageZoom : ActionBase
	{
		/// <summary>
		/// In and Out create new instances on each read; 1.2 and 0.8 are not inverses, so zooming
		/// in and then out leaves 1.2*0.8 = 0.96 of the start.
		/// </summary>
		public static Action_PageZoom In
		{
			get { return new Action_PageZoom( "Page.ZoomIn", "Увеличить масштаб", View_Icons.View_ZoomIn, 1.2f ) ; }
		}
		public static Action_PageZoom Out
		{
			get { return new Action_PageZoom( "Page.ZoomOut", "Уменьшить масштаб", View_Icons.View_ZoomOut, 0.8f ) ;  }
		}

		float ZoomFactor;

		private Action_PageZoom( string name, string text, System.Drawing.Image image, float factor )
			:base( name, text, image, false )
		{
			ZoomFactor = factor;
		}

		/// <summary>
		/// Needs only a selected page, not page mode.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null;
			}
		}
		protected override bool DoExecute()
		{
			PanelPage.Instance.Zoom = PanelPage.Instance.Zoom * ZoomFactor;
			return true;
		}
	}

	/// <summary>
	/// Adds the selected curves to a curve list on the selected page, asking which list when there
	/// are several.
	/// </summary>
	public class Action_PageAddCurves : ActionBase
	{
		public Action_PageAddCurves()
			:base( "Page.AddCurves", "Добавить кривые на страницу", Page_Icons.Curves_Add2Page, true )
		{

		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.HasCurves && HEdit2.Selected.Page != null;
			}
		}
		protected override bool DoExecute()
		{
			Print.PrintPage page = HEdit2.Selected.Page;

			//Select curve list
			ListForm sel = new ListForm();
			// Collects the page's existing curve lists; when there are none, a new list is added
			// to the page and used.
			foreach( Print.Glyph glyph in page.GetChilds() )
				if( glyph is Print.PrintCurveList ) sel.Items.Add( glyph );
			if( sel.Items.Count == 0 )
				sel.Items.Add( page.Add( new Print.PrintCurveList() ) );
			sel.SelectedItem = sel.Items[0];
			// With one list it is chosen without a dialog; with more, cancelling the dialog stops
			// the action.
			if( sel.Items.Count > 1 && sel.ShowDialog() != DialogResult.OK )
				return false;

			Print.PrintCurveList curList = sel.SelectedItem as Print.PrintCurveList;
			if( curList == null ) return false;

			AddCurves( HEdit2.Selected.Curves, curList );
			HEdit2.Selected.UpdatePage();
			return true;
		}

		/// <summary>
		/// For each curve builds a PrintCurve in the list with a scale and a text box as its
		/// children.
		/// </summary>
		private void AddCurves( Data.Curve[] curves, Print.PrintCurveList parent )
		{
			Print.PrintCurve pcur;
			Print.PrintCurveScale pscale;
			Print.PrintTextBox ptext;
			Single scWidth, scHeight, scTop;
			foreach( Data.Curve cur in curves )
			{
				//Graf
				pcur = new Print.PrintCurve( cur );
				parent.Add( pcur );
				//Scale
				pscale = new Print.PrintCurveScale();
				ptext = new Print.PrintTextBox();
				pcur.Add( pscale );
				pcur.Add( ptext );

				pscale.Pen = pcur.Pen;
				scWidth = cur.Options.PrintScaleWidth;
				scHeight = HEdit2.Options.Print.CurveScaleHeight;
				//Check scale size & bounds
				scTop = pcur.Depth2Mm( pcur.VisibleRange.Min )-scHeight;
				if( scTop < 0 ) scTop = 0;
				
				pscale.Bounds = new System.Drawing.RectangleF( 0, scTop, scWidth, scHeight );
				pscale.MarkStep = cur.Options.PrintMarkStep;
				pscale.NoZero = cur.Options.PrintNoZero;

				//Text
				ptext.AutoSize = true;
				ptext.MoveVert = false;
				ptext.SourceText = cur.Alias;
				// The label takes the curve's pen colour and shows the curve's Alias.
				ptext.Pen.Color = pcur.Pen.Color;
				ptext.Border = false;
				// Keeps width and height but moves the box to X 0 and up by its own height,
				// placing it just above its earlier position.
				ptext.Bounds = 
					new System.Drawing.RectangleF( 0, 
						ptext.Bounds.Y-ptext.Bounds.Height, 
						ptext.Bounds.Width, 
						ptext.Bounds.Height );
			}
		}
	}
}

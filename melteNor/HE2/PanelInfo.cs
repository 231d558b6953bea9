/*
 * A single shared panel that lists facts about the selected curves in a rich text box. Selection
 * events and the toolbar toggles rebuild the whole text from HEdit2.Selected.Curves. Each curve
 * gets a coloured heading followed by the sections whose buttons are checked. A copy button puts a
 * name, method, marks and range table on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using melteNor;
using melteNor.IO;

using melteNor.HE2.Data;
using melteNor.HE2.Error;

namespace melteNor.HE2
{
	public partial class PanelInfo : UserControl
	{
		/// <summary>
		/// Единственный экземпляр
		/// </summary>
		public static readonly PanelInfo Instance = new PanelInfo();

		/// <summary>
		/// Создание объекта
		/// </summary>
		public PanelInfo()
		{
			// Subscribes after InitializeComponent, so the toolbar and text box exist before any
			// event can call UpdateInfo.
			InitializeComponent();

			// Подписываемся на события выбора
			HEdit2.Selected.CurvesChanged += UpdateInfo;
			HEdit2.Selected.CurvesDataChanged += UpdateInfo;
		}

		protected override void OnParentChanged( EventArgs e )
		{
			base.OnParentChanged( e );

			// Fills the panel once it is attached, because UpdateInfo does nothing while Parent is
			// null.
			UpdateInfo();
		}

		void UpdateInfo()
		{
			if ( Parent == null )
				return;
				
			// Очистим информацию
			ClearText();

			foreach ( Curve crv in HEdit2.Selected.Curves )
				UpdateCurveInfo( crv );
		}

		void UpdateCurveInfo( Curve crv )
		{
			// 16 pt heading in the curve's pen color; a 12 pt empty line closes each curve's
			// block.
			AddText( crv.DisplayName, 16, crv.Pen.Color );

			// Вывести интервал кривой
			if ( bRange.Checked )
				UpdateRangeInfo( crv );

			// Вывести параметры диаграммы
			if ( bValues.Checked )
				UpdateValuesInfo( crv.Values );

			// Вывести информацию меток
			if ( bMarks.Checked )
				UpdateMarkInfo( crv );

			// Вывести информацию перекрытий
			if ( bControl.Checked )
				UpdateIntervalsInfo( crv );

			AddText( "", 12, Color.Black );
		}

		void UpdateRangeInfo( Curve crv )
		{
			// Записать информацию об интервале
			Range[] rngs = crv.Data.GetRanges();
			AddValue( "Интервал", crv.Data.Range );
			// Sub-intervals are listed only when the data has more than one range.
			if ( rngs.Length > 1 )
			{
				AddValue( "Состоит из интервалов" );
				foreach ( Range rng in rngs )
					AddValue( "-", rng );
			}

			// The recording interval appears only when it differs from the data range.
			if ( crv.Data.Range != crv.SourceDepth )
				AddValue( "Интервал записи", crv.SourceDepth );
		}

		void UpdateMarkInfo( Curve crv )
		{
			// Записать информацию о метках
			AddValue( "Шаг", crv.Data.Step );
			// Step is always shown; the two mark values only when Marks is set.
			if ( crv.Marks != null )
			{
				AddValue( "ЦПМ", crv.Marks.Cpm );
				AddValue( "Перетяжка", crv.Marks.Ly );
			}
		}

		void UpdateValuesInfo( ValueCollection values )
		{
			foreach ( ValueItem value in values )
				AddValue( String.Format( "  {0}: {1}", value.Key, value.Value ) );
		}

		void UpdateIntervalsInfo( Curve crv )
		{
			// Вывести информацию о пересечении интервалов
			Curve[] crvs = GetCurvesByName( crv.Name );
			// Control curves are the document's curves with the same name. With three curves named
			// the same, the count shown is 2 and each of the other two is listed.
			if ( crvs.Length <= 1 )
				return;

			AddValue( "Контрольных кривых " + crv.Name, crvs.Length - 1 );
			foreach ( Curve other in crvs )
			{
				if ( other == crv )	// Пропуск текущей кривой
					continue;

				AddValue( "-Интервал", other.Data.Range );
				// One line for each error calculator that the RMS options return for the pair.
				foreach ( ErrorCalc calc in HEdit2.Options.RMS.GetErrorCalculators( other, crv ) )
					AddValue( "-" + calc.ToString() );

				AddValue( "" );
			}
		}
		/// <summary>
		/// Получить кривые по имени
		/// </summary>
		/// <param name="name">имя кривой</param>
		/// <returns>набор кривых</returns>
		Curve[] GetCurvesByName( string name )
		{
			// Linear scan over all document curves; the result includes the given curve itself
			// when it is in the document.
			List<Curve> lst = new List<Curve>();
			foreach ( Curve crv in HEdit2.Document.Curves )
				if ( crv.Name == name )
					lst.Add( crv );

			return lst.ToArray();
		}

		/// <summary>
		/// Очистить содержимое
		/// </summary>
		void ClearText()
		{
			textOut.Text = "";
		}

		/// <summary>
		/// Добавить текст
		/// </summary>
		/// <param name="text">строка текста</param>
		/// <param name="size">размер шрифта</param>
		/// <param name="color">цвет текста</param>
		void AddText( string text, int size, Color color )
		{
			// Moves the caret to the end and sets the font and color on the empty selection before
			// inserting, so the formatting applies only to the new line.
			textOut.SelectionStart = textOut.TextLength;
			textOut.SelectionFont = new Font( "Arial", size );
			textOut.SelectionColor = color;
			textOut.SelectedText = text + "\r\n";
		}

		void AddValue( string value )
		{
			AddText( value, 14, Color.Black );
		}

		// Добавить пару
		void AddValue( string name, double value )
		{
			AddValue( String.Format( "{0}: {1}", name, Str.ToString( value ) ) );
		}

		// Добавить range
		void AddValue( string name, Range value )
		{
			AddValue( String.Format( "{0}: {1} ({2})", name, value, Str.ToString( value.Size ) ) );
		}

		void DoOption_Changed( object sender, EventArgs e )
		{
			// Any toggle rebuilds the whole text.
			UpdateInfo();
		}

		void DoSizeChanged( object sender, EventArgs e )
		{
			// Keeps the text box below the toolbar, filling the rest of the client area.
			textOut.Top = toolBar.Height;
			textOut.Width = ClientSize.Width;
			textOut.Height = ClientSize.Height - textOut.Top;
		}

		void DoCopyTable( object sender, EventArgs e )
		{
			Clipboard.SetText( CreateTable().ToString() );
		}

		// Создрание таблицы из видимых кривых
		TextTable CreateTable()
		{
			// Six columns, plus one header row above a row for each selected curve; indexing is
			// [column, row]. Two curves give three rows.
			TextTable tbl = new TextTable( 6, HEdit2.Selected.Curves.GetLength( 0 ) + 1 );
			tbl[0, 0] = "Имя";
			tbl[1, 0] = "Метод";
			tbl[2, 0] = "ЦПМ";
			tbl[3, 0] = "Перетяжка";
			tbl[4, 0] = "От";
			tbl[5, 0] = "До";

			for ( int i = 0; i < HEdit2.Selected.Curves.GetLength( 0 ); i++ )
			{
				Curve crv = HEdit2.Selected.Curves[i];
				tbl[0, i + 1] = crv.Name;
				tbl[1, i + 1] = crv.Alias;
				// Mark cells are left unset when the curve has no marks.
				if ( crv.Data.Marks != null )
				{
					tbl[2, i + 1] = crv.Data.Marks.Cpm.ToString();
					tbl[3, i + 1] = crv.Data.Marks.Ly.ToString();
				}
				tbl[4, i + 1] = crv.Data.Range.Min.ToString();
				tbl[5, i + 1] = crv.Data.Range.Max.ToString();
			}
			return tbl;
		}
	}
}

/*
 * Page-mode actions that edit the selected print page and its items: page properties, item
 * properties, adding and removing items, font, color and lock. Each class gates itself through
 * Enabled on HEdit2.Mode, HEdit2.Selected.Page or PanelPage.Instance.SelectedItem, and DoExecute
 * acts on that same shared selection. After a change, the action redraws the page through
 * HEdit2.Selected.UpdatePage or HEdit2.UpdatePages. Adding an item opens its properties form at
 * once, and if the form is cancelled the item is taken out again through the static
 * Action_PageItemRemove.Remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using melteNor.HE2.Print;
using melteNor.HE2.UI;

namespace melteNor.HE2.Action
{
	/// <summary>
	/// Параметров страницы
	/// </summary>
	public class Action_PageProperties : ActionBase
	{
		public Action_PageProperties()
			: base( "Page.Properties", "Параметры страницы", null, true )
		{ }

		/// <summary>
		/// Runs only in Page mode with a page selected, so DoExecute can pass the page to the form
		/// without a null check.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null && HEdit2.Mode == HeMode.Page;
			}
		}

		protected override bool DoExecute()
		{
			// Pages are refreshed only when the form is accepted; on cancel the action returns
			// false and nothing is redrawn.
			if ( PrintGlyphForm.Execute( HEdit2.Selected.Page ) )
			{
				HEdit2.UpdatePages();
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Работа с объектами страницы
	/// </summary>
	abstract public class Action_PageItem : ActionBase
	{
		public Action_PageItem( string name, string text, Image image )
			: base( name, text, image, true )
		{ }

		/// <summary>
		/// Shared gate for the item actions derived from this class: Page mode and an item selected
		/// in the page panel.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return HEdit2.Mode == HeMode.Page && PanelPage.Instance.SelectedItem != null;
			}
		}
	}


	/// <summary>
	/// Свойства объекта страницы
	/// </summary>
	public sealed class Action_PageItemProperties : Action_PageItem
	{
		public Action_PageItemProperties()
			: base( "Page.Item.Properties", "Свойства", null )
		{ }

		protected override bool DoExecute()
		{
			Glyph item = PanelPage.Instance.SelectedItem;
			if ( item == null )
				return false;

			// On accept, only the selected page is redrawn (UpdatePage), unlike the
			// page-properties action, which calls UpdatePages.
			if ( PrintGlyphForm.Execute( item ) )
			{
				HEdit2.Selected.UpdatePage();
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Добавление объекта на страницу
	/// </summary>
	public sealed class Action_PageItemAdd : ActionBase
	{
		/// <summary>
		/// Chooses which glyph DoExecute creates; only the three types compared there produce an
		/// item, and any other type makes DoExecute return false.
		/// </summary>
		Type _type;

		/// <summary>
		/// Each of these factory properties builds a new action instance on every access.
		/// </summary>
		public static Action_PageItemAdd TextBox
		{
			get { return new Action_PageItemAdd( "Page.Item.AddTextBox", "Добавить текст", typeof( melteNor.HE2.Print.PrintTextBox ) ); }
		}
		public static Action_PageItemAdd Head
		{
			get { return new Action_PageItemAdd( "Page.Item.AddHead", "Добавить заголовок", typeof( melteNor.HE2.Print.PrintHead ) ); }
		}
		public static Action_PageItemAdd CurveList
		{
			get { return new Action_PageItemAdd( "Page.Item.AddCurveList", "Добавить Область диаграмм", typeof( melteNor.HE2.Print.PrintCurveList ) ); }
		}

		public Action_PageItemAdd( string name, string text, Type type )
			: base( name, text, null, true )
		{
			_type = type;
		}

		public override bool Enabled
		{
			get
			{
				return HEdit2.Selected.Page != null;
			}
		}

		protected override bool DoExecute()
		{
			Glyph item = PanelPage.Instance.SelectedItem;
			Glyph page = HEdit2.Selected.Page;
			Glyph newItem = null;

			if ( _type == typeof( PrintTextBox ) )
			{
				// A text box needs the selected item as its parent; with nothing selected, nothing
				// is added.
				if ( item == null )
					return false;

				// The mouse position is in absolute page coordinates and is turned into the
				// parent's local coordinates, so the box lands under the cursor inside that
				// parent.
				PointF pt = PanelPage.Instance.MousePos;
				pt = item.Absolute2Local( pt );

				PrintTextBox entry = new PrintTextBox();
				entry.AutoSize = true;
				newItem = item.Add( entry );
				newItem.Pos = pt;
			}
			else if ( _type == typeof( PrintHead ) )
			{
				// Heads and curve lists go straight onto the page, whatever is selected.
				newItem = page.Add( new PrintHead() );
			}
			else if ( _type == typeof( PrintCurveList ) )
			{
				newItem = page.Add( new PrintCurveList() );
			}

			if ( newItem != null )
			{
				// The new item is selected before its form opens, so the panel shows it while it
				// is being edited.
				PanelPage.Instance.SelectedItem = newItem;
				if ( PrintGlyphForm.Execute( newItem ) )
					HEdit2.Selected.UpdatePage();
				else
				{
					// Отмена - удалим блок
					Action_PageItemRemove.Remove( newItem );
					// Clears the selection so it no longer points at the removed item; the action
					// still returns true because an item was created and handled.
					PanelPage.Instance.SelectedItem = null;
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Удаление объекта со страницы
	/// </summary>
	public sealed class Action_PageItemRemove : Action_PageItem
	{
		public Action_PageItemRemove()
			: base( "Page.Item.Remove", "Удалить", Edit_Icons.Edit_Remove )
		{ }

		protected override bool DoExecute()
		{
			Glyph item = PanelPage.Instance.SelectedItem;
			if ( item == null )
				return false;

			Glyph parent = item.Parent;
			if ( parent == null )
				return false;

			// Начало операции
			HEdit2.Undo.CreateFullUndo( "Удаление объекта" );
			// The undo snapshot is taken before the question. If the answer is Yes, the item is
			// removed, the page is redrawn and the undo is committed; if No, the method returns
			// false without calling Commit.
			if ( MessageBox.Show( "Удалить выбранный объект?", 
				"Удаление", MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				// Удаляем объект
				parent.Remove( item );
				HEdit2.Selected.UpdatePage();

				// Сохранение отмены и тихий выход
				HEdit2.Undo.Commit();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Bare removal with no confirmation, undo record or redraw; Action_PageItemAdd uses it to
		/// discard an item whose form was cancelled. Returns false for an item without a parent.
		/// </summary>
		public static bool Remove( Glyph item )
		{
			Glyph parent = item.Parent;
			if ( parent == null )
				return false;

			parent.Remove( item );

			return true;
		}
	}

	/// <summary>
	/// Шрифт
	/// </summary>
	public sealed class Action_PageItemFont : ActionBase
	{
		public Action_PageItemFont()
			: base( "Page.Item.Font", "Шрифт", Page_Icons.Page_ItemFont, true )
		{ }

		public override bool Enabled
		{
			get
			{
				// Enabled only when the selected item implements IGlyphFont, so DoExecute's cast
				// normally succeeds.
				return HEdit2.Mode == HeMode.Page && PanelPage.Instance.SelectedItem is IGlyphFont;
			}
		}

		protected override bool DoExecute()
		{
			Glyph item = PanelPage.Instance.SelectedItem;
			IGlyphFont font = item as IGlyphFont;
			if ( font == null )
				return false;

			// The dialog opens with the item's current font and pen color, and on OK writes both
			// back. The action returns true even when the dialog is cancelled.
			FontDialog dlg = new FontDialog();
			dlg.ShowColor = true;
			dlg.Font = font.Font;
			dlg.Color = item.Pen.Color;
			if ( dlg.ShowDialog() == DialogResult.OK )
			{
				font.Font = dlg.Font;
				item.Pen.Color = dlg.Color;
				HEdit2.Selected.UpdatePage();
			}

			return true;
		}
	}

	/// <summary>
	/// Цвет блока
	/// </summary>
	public sealed class Action_PageItemColor : ActionBase
	{
		public Action_PageItemColor()
			: base( "Page.Item.Color", "Цвет", Page_Icons.Page_ItemColor, true )
		{ }

		public override bool Enabled
		{
			get
			{
				return HEdit2.Mode == HeMode.Page && PanelPage.Instance.SelectedItem != null;
			}
		}

		protected override bool DoExecute()
		{
			Glyph item = PanelPage.Instance.SelectedItem;

			ColorDialog dlg = new ColorDialog();
			dlg.Color = item.Pen.Color;
			if ( dlg.ShowDialog() == DialogResult.OK )
			{
				item.Pen.Color = dlg.Color;
				HEdit2.Selected.UpdatePage();
				return true;
			}
			return false;
		}
	}

    /// <summary>
    /// Блокировка элемента
    /// </summary>
    public sealed class Action_PageItemLock : ActionBase
    {
        public Action_PageItemLock()
            : base("Page.Item.Lock", "Блокировка", Page_Icons.Page_ItemLock, true)
        { }

        /// <summary>
        /// Shows the lock state of a selected PrintHead; it is false outside Page mode or when any
        /// other item type is selected.
        /// </summary>
        public override bool Checked
        {
            get
            {
                if (HEdit2.Mode != HeMode.Page)
                    return false;

                PrintHead ph = PanelPage.Instance.SelectedItem as PrintHead;
                if (ph == null)
                    return false;

                return ph.Locked;
            }
        }

        public override bool Enabled
        {
            get
            {
                return HEdit2.Mode == HeMode.Page && PanelPage.Instance.SelectedItem  is PrintHead;
            }
        }

        protected override bool DoExecute()
        {
            PrintHead ph = PanelPage.Instance.SelectedItem as PrintHead;
            if (ph == null)
                return false;

            // ActionList.Update refreshes the actions so the check mark follows the new Locked
            // value.
            ph.Locked = !ph.Locked;
            ActionList.Update();
            return false;
        }
    }
}

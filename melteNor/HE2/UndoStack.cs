using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace melteNor.HE2 {
	/// <summary>
	/// Стек отмен изменений - запоминает старые версии документаов и обеспечивает их обратный
	/// импорт.
	/// </summary>
	public sealed class UndoStack {
		/// <summary>
		/// Базовый класс отмен изменений. 
		/// </summary>
		internal abstract class UndoItem {
			private string _text;

			public abstract void Revert(Document doc);

			public UndoItem(string text) {
				_text = text;
			}

			public string Text {
				get {
					return _text;
				}
			}
		}

		/// <summary>
		/// Реализация класса UndoItem, восстанавливающая документ HEdit целиком.
		/// </summary>
		internal sealed class FullUndo : UndoItem {
			/// <summary>
			/// Holds a full copy of the document made when the undo item is created.
			/// </summary>
			Document Storage = new Document();

			public FullUndo(string text, Document doc) : base(text) {
				Storage.Assign(doc);
			}

			public override void Revert(Document doc) {
				doc.Assign(Storage);
			}
		}

		/// <summary>
		/// At most 10 undo steps are kept; the oldest is dropped first.
		/// </summary>
		private const int MaxCount = 10;
		private List<UndoItem> Items = new List<UndoItem>();
		private UndoItem Next = null;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EmptyEventHandler Changed;

		/// <summary>
		/// Создает точку восстановления HEdit'а целиком.
		/// </summary>
		public void CreateFullUndo(string text) {
			// Only prepares the snapshot. It enters history only when Commit runs, and a second
			// call before Commit replaces it.
			Next = new FullUndo(text, HEdit2.Document);
		}

		/// <summary>
		/// Запоминает предыдущее состояние документа.
		/// </summary>
		public void Commit() {
			// A commit with no snapshot pending does nothing.
			if (Next == null) return;
			Items.Add(Next);
			Next = null;
			if (Items.Count > MaxCount) Items.RemoveAt(0);
			DoChanged();
		}

		/// <summary>
		/// Очищает список отмен
		/// </summary>
		public void Clear() {
			Items.Clear();
			Next = null;
			DoChanged();
		}

		/// <summary>
		/// Переключается на предыдущее состояние документа. Запоминаемые таким образом
		/// изменения удаляются из списка.
		/// </summary>
		public void Revert(Document doc) {
			if (!HasUndos) return;
			// Restores the newest snapshot and drops it from history, so a repeated revert goes
			// further back.
			Last.Revert(doc);
			Items.Remove(Last);
			DoChanged();
		}

		public bool HasUndos {
			get {
				return Items.Count > 0;
			}
		}

		public string Text {
			get {
				// Gives an empty string when there is nothing to undo.
				if (HasUndos) return Last.Text; else return "";
			}
		}

		private UndoItem Last {
			get { return Items[Items.Count - 1]; }
		}

		private void DoChanged() {
			if (Changed != null) Changed();
		}
	}
}

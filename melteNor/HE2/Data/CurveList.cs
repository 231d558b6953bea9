using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections;

namespace melteNor.HE2.Data {
	/// <summary>
	/// Контейнер кривых, обеспечивающий их хранение, передачу и уникальность.
	/// </summary>
	public class CurveList : IEnumerable<Curve> {
		/// <summary>
		/// Счетчик, обеспечивающий уникальность ID кривых. Любой новый ID гарантированно
		/// будет больше этого.
		/// </summary>
		private int LastID;
		private List<Curve> _items = new List<Curve>();

		public CurveList() {

		}

		public CurveList(CurveList source) {
			Assign(source);
		}

		public CurveList(IEnumerable<Curve> source) {
			AddRange(source);
		}

		/// <summary>
		/// Synchronized makes the event add and remove accessors lock the instance.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EmptyEventHandler Changed;

		public void Assign(CurveList source) {
			// With equal counts, existing curves are updated in place and keep their identity.
			// Otherwise the list is rebuilt from copies with new IDs, and LastID is not reset.
			if (Count == source.Count) {
				for (int i = 0; i < Count; i++) {
					this[i].Assign(source[i]);
				}
			} else {
				_items.Clear();
				foreach (Curve curve in source) {
					Add(new Curve(curve));
				}
			}
			DoChanged();
		}

		/// <summary>
		/// Удаляет все кривые из списка.
		/// </summary>
		public void Clear() {
			// Removes everything through Remove, so Changed fires exactly once.
			Remove(ToArray());
		}

		public int Count {
			get { return _items.Count; }
		}

		public Curve this[int idx] {
			get { return _items[idx]; }
		}

		public int IndexOf(Curve crv) {
			return _items.IndexOf(crv);
		}

		public Curve[] ToArray() {
			return _items.ToArray();
		}

		public bool Contains(Curve crv) {
			return _items.Contains(crv);
		}

		public bool Contains(int id) {
			foreach (Curve item in _items) {
				if (item.ID == id) return true;
			}
			return false;
		}

		/// <summary>
		/// Возвращает кривую, ID которой равно id.
		/// </summary>
		public Curve GetByID(int id) {
			foreach (Curve item in _items) {
				if (item.ID == id) return item;
			}
			return null;
		}

		/// <summary>
		/// Обменивает местами две кривые в массиве.
		/// </summary>
		public bool Exchange(int idx1, int idx2) {
			// Swapping an index with itself returns false and raises no event.
			if (idx1 == idx2) return false;
			if (idx1 < 0 || idx2 < 0 || idx1 >= Count || idx2 >= Count) return false;
			Curve c = _items[idx1];
			_items[idx1] = _items[idx2];
			_items[idx2] = c;
			DoChanged();
			return true;
		}

		/// <summary>
		/// Добавляет еще одну кривую в конец списка. ID кривой при этом будет изменен на новый 
		/// уникальный ID.
		/// </summary>
		public void Add(Curve crv) {
			CreateUniqueID(crv);
			_items.Add(crv);
			DoChanged();
		}

		/// <summary>
		/// Добавляет еще несколько кривых в конец списка. ID кривых при этом будут изменены
		/// на новый уникальные ID.
		/// </summary>
		public void AddRange(IEnumerable<Curve> curves) {
			foreach (Curve curve in curves) {
				CreateUniqueID(curve);
				_items.Add(curve);
			}
			DoChanged();
		}

		/// <summary>
		/// Удаляет указанные кривые
		/// </summary>
		public void Remove(Curve[] curves) {
			foreach (Curve curve in curves) {
				_items.Remove(curve);
			}
			DoChanged();
		}

		private void CreateUniqueID(Curve crv) {
			// A zero or duplicate ID is replaced with LastID+1. LastID only grows, so IDs are
			// never reused after removal. With existing IDs {3,5} and a new curve whose ID is 3,
			// it gets 6.
			if (crv.ID == 0 || Contains(crv.ID)) crv.ID = LastID + 1;
			if (LastID < crv.ID) LastID = crv.ID;
		}

		#region IEnumerable<Curve> Members

		IEnumerator IEnumerable.GetEnumerator() {
			return _items.GetEnumerator();
		}

		IEnumerator<Curve> IEnumerable<Curve>.GetEnumerator() {
			return _items.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Диапазон значений глубин
		/// </summary>
		public Range Range {
			get {
				// An empty list gives Range.Null; otherwise it is the union of all depth ranges.
				if (Count == 0) return Range.Null;
				Range res = this[0].Data.Range;
				for (int i = 1; i < Count; i++) {
					res |= this[i].Data.Range;
				}
				return res;
			}
		}

		/// <summary>
		/// Диапазон значений глубин для всех курсоров
		/// </summary>
		public static Range GetRange(Curve[] curves) {
			Range range = Range.Null;
			// A null array gives Range.Null instead of throwing.
			if (curves == null) return range;
			foreach (Curve curve in curves) {
				range |= curve.Data.Range;
			}
			return range;
		}

		/// <summary>
		/// Копирует массив кривых.
		/// </summary>
		public static Curve[] GetCopy(Curve[] curves) {
			List<Curve> res = new List<Curve>();
			foreach (Curve curve in curves) {
				res.Add(new Curve(curve));
			}
			return res.ToArray();
		}

		/// <summary>
		/// Возвращает массив уникальных имен кривых в верхнем регистре.
		/// </summary>
		public static string[] GetUniqueNames(Curve[] curves) {
			if (curves == null) return new string[0];
			List<string> res = new List<string>();
			foreach (Curve curve in curves) {
				// The comparison ignores case; the first spelling found is kept, in upper case.
				if (!res.Contains(curve.Name.ToUpper())) res.Add(curve.Name.ToUpper());
			}
			return res.ToArray();
		}

		private void DoChanged() {
			if (Changed != null) Changed();
		}
	}
}

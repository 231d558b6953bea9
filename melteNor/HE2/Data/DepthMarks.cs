/*
 * Keeps a list of sample indices that mark depths on a CurveData, and ties the curve's BaseDepth
 * to the first mark. Whenever the marks, Cpm or Ly change, UpdateDepth sets BaseDepth to Cpm − Ly
 * − FirstIndex·Step. BeginUpdate and EndUpdate nest a counter that holds back this recalculation,
 * and the final EndUpdate applies it once. Nothing is recalculated while there are no marks or
 * while Cpm or Ly is still NaN.
 */
using System;
using System.Collections.Generic;

namespace melteNor.HE2.Data {
	public class DepthMarks {
		CurveData _curve;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; any value above zero blocks UpdateDepth.
		/// </summary>
		int _locked = 0;
		List<int> _items = new List<int>();

		/// <summary>
		/// NaN means "not set yet"; UpdateDepth waits until both values are set.
		/// </summary>
		double _cpm = Double.NaN;
		double _ly = Double.NaN;

		public DepthMarks(CurveData curve, DepthMarks source) {
			_curve = curve;
			Assign(source);
		}

		/// <summary>
		/// The constructor goes through the Curve setter, which calls UpdateDepth, but an empty
		/// list makes that call do nothing.
		/// </summary>
		internal DepthMarks(CurveData curve) {
			Curve = curve;
		}

		/// <summary>
		/// Resets the lock counter to zero, so any BeginUpdate still open on this object is
		/// discarded.
		/// </summary>
		public void Assign(DepthMarks source) {
			_items.Clear();
			_items.AddRange(source._items);
			_cpm = source._cpm;
			_ly = source._ly;

			_locked = 0;
			UpdateDepth();
		}

		public CurveData Curve {
			get { return _curve; }
			internal set {
				_curve = value;
				UpdateDepth();
			}
		}


		public void BeginUpdate() {
			_locked++;
		}
		public void EndUpdate() {
			_locked--;
			UpdateDepth();
		}

		public double Cpm {
			get { return _cpm; }
			set {
				_cpm = value;
				UpdateDepth();
			}
		}
		public double Ly {
			get { return _ly; }
			set {
				_ly = value;
				UpdateDepth();
			}
		}

		#region List Methods

		public int Count {
			get { return _items.Count; }
		}
		/// <summary>
		/// Does not call UpdateDepth, so the curve keeps the BaseDepth it last received.
		/// </summary>
		public void Clear() {
			_items.Clear();
		}

		public int GetIndex(int idx) {
			return _items[idx];
		}

		public double GetMark(int idx) {
			if (Curve != null)
				return Curve.Idx2Depth(_items[idx]);
			else
				return Double.NaN;
		}

		public void RemoveAt(int idx) {
			_items.RemoveAt(idx);
			UpdateDepth();
		}

		public int IndexOf(int idx) {
			return _items.IndexOf(idx);
		}

		/// <summary>
		/// Walks backward so that removing an entry does not shift the entries still to be checked.
		/// </summary>
		public void RemoveRange(Range range) {
			for (int n = Count - 1; n >= 0; --n) {
				double d = GetMark(n);
				if (range.Contains(d))
					_items.RemoveAt(n);
			}
			UpdateDepth();
		}

		public IEnumerable<double> GetMarks() {
			if (Curve != null) {
				foreach (int i in _items) {
					yield return Curve.Idx2Depth(i);
				}
			}
		}
		
		public IEnumerable<double> GetMarks(Range range){
			if (Curve != null) {
				foreach (int i in _items) {
					double depth = Curve.Idx2Depth(i);
					if (range.Contains(depth))
						yield return depth;
				}
			}
		}

		public IEnumerable<int> GetIndexes() {
			return _items;
		}

		public int FirstIndex {
			get { return _items[0]; }
		}
		public int LastIndex {
			get { return _items[Count - 1]; }
		}

		public double First {
			get { return Curve.Idx2Depth(FirstIndex); }
		}

		public double Last {
			get { return Curve.Idx2Depth(LastIndex); }
		}

		/// <summary>
		/// FirstIndex must stay the smallest index because BaseDepth is derived from it, so after a
		/// second or later mark the list is re-sorted before the depth is recomputed.
		/// </summary>
		public void Add(int index) {
			_items.Add(index);
			if (Count == 1) {
				UpdateDepth();
				return;
			}

			if (index > LastIndex)
				return;

			_items.Sort();
			UpdateDepth();
		}

		/// <summary>
		/// Appends all indices, then sorts once, so the first mark stays the smallest.
		/// </summary>
		public void Add(IEnumerable<int> items) {
			_items.AddRange(items);
			_items.Sort();
			UpdateDepth();
		}

		#endregion

		/// <summary>
		/// Example: Cpm 1000, Ly 2, FirstIndex 50 and Step 0.1 give BaseDepth = 1000 − 2 − 5 = 993.
		/// </summary>
		internal void UpdateDepth() {
			if (_locked > 0 || Curve == null)
				return;

			if (Count == 0 || Double.IsNaN(Cpm) || Double.IsNaN(Ly))
				return;
			Curve.BaseDepth = Cpm - Ly - FirstIndex * Curve.Step;
		}

		/// <summary>
		/// Adds the same offset to every index, so the order holds and the depth is recomputed from
		/// the new first index.
		/// </summary>
		internal void Shift(int shift) {
			for (int i = 0; i < Count; i++) {
				_items[i] += shift;
			}
			UpdateDepth();
		}

	}
}

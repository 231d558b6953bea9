/*
 * Holds the current editing selection: an array of curves, one print page and a depth range.
 * Setting Curves or Page raises its own parameterless event through UpdateCurves or UpdatePage,
 * and callers that change curve contents in place raise CurvesDataChanged through
 * UpdateCurvesData. Depth raises no event.
 */
using System;
using System.Runtime.CompilerServices;

using melteNor.HE2.Data;
using melteNor.HE2.Print;

namespace melteNor.HE2 {
	/// <summary>
	/// Выделяемые для редактирования объекты
	/// </summary>
	public class HE2Selection {
		/// <summary>
		/// Starts as an empty array rather than null, so HasCurves can read Length without a null
		/// check.
		/// </summary>
		private Curve[] _curves = new Curve[0];
		private PrintPage _page = null;
		private Range _depth = Range.Null;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EmptyEventHandler CurvesChanged;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EmptyEventHandler CurvesDataChanged;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EmptyEventHandler PageChanged;

		public bool HasCurves {
			get {
				return _curves.Length > 0;
			}
		}

		public Curve[] Curves {
			get { return _curves; }
			set {
				_curves = value;
				UpdateCurves();
			}
		}

		public PrintPage Page {
			get { return _page; }
			set {
				_page = value;
				UpdatePage();
			}
		}

		public Range Depth {
			get { return _depth; }
			set { _depth = value; }
		}

		public void UpdateCurves() {
			DoCurvesChanged();
		}

		public void UpdateCurvesData() {
			DoCurvesDataChanged();
		}

		public void UpdatePage() {
			DoPageChanged();
		}

		/// <summary>
		/// Goes through the property setters, so CurvesChanged and PageChanged each fire once.
		/// Passing an empty array instead of null keeps HasCurves working.
		/// </summary>
		internal void Clear() {
			Curves = new Curve[] { };
			Page = null;
			Depth = Range.Null;
		}

		private void DoCurvesChanged() {
			if (CurvesChanged != null) CurvesChanged();
		}

		private void DoCurvesDataChanged() {
			if (CurvesDataChanged != null) CurvesDataChanged();
		}

		private void DoPageChanged() {
			if (PageChanged != null) PageChanged();
		}
	}
}

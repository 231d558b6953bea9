/*
 * Named, coloured values with a Fixed flag, kept in a list that can copy another list mark by mark
 * and report the span of its values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace melteNor.HE2.Data {
	public class UserMark {
		public double Value;
		public Color Color;
		public string Name;
		public bool Fixed;

		public UserMark(double v, string n, Color c) {
			Value = v;
			Color = c;
			Name = n;
			Fixed = false;
		}
		public UserMark(UserMark m) {
			Value = m.Value;
			Color = m.Color;
			Name = m.Name;
			Fixed = m.Fixed;
		}

	}
	public class UserMarks :List<UserMark> {
		/// <summary>
		/// Copies the marks, so the two lists share no mark objects.
		/// </summary>
		public void Assign(UserMarks s) {
			Clear();
			AddRange(s.ConvertAll(m => new UserMark(m)));
		}

		/// <summary>
		/// Starts from Range.Null and passes every value to Range.Add, so an empty list gives
		/// Range.Null.
		/// </summary>
		public Range Range {
			get {
				Range r = Range.Null;
				foreach (UserMark m in this) {
					r.Add(m.Value);
				}
				return r;
			}
		}
	}
}

/*
 * Equal-width histogram over [min, max] that finds the most frequent values. Add puts each value
 * in a bin and clamps out-of-range values into the end bins. GetMods returns the centres of every
 * bin that shares the top count. GetClasterCount suggests a bin count from the number of points
 * using Sturges' formula.
 */
using System;
using System.Collections.Generic;

namespace melteNor.HE2.Stat {
	public class ModCalculator {

		List<int> m_weights = new List<int>();
		float m_min;
		float m_max;
		float m_size;

		public List<int> Weights {
			get { return m_weights; }
		}

		public int Count {
			get { return m_weights.Count; }
		}

		public ModCalculator(int count, float min, float max) {
			for (int c = 0; c < count; c++)
				m_weights.Add(0);
			
			m_min = min;
			m_max = max;
			m_size = max - min;
		}

		//Добавляет число в таблицу
		public void Add(float v) {
			// Example: min 0, max 10 and 5 bins; 7 gives 0.7·5 = 3.5, which becomes bin 3, and 10
			// gives 5, which is clamped to bin 4.
			m_weights[GetIndex(v)]++;
		}

		/// <summary>
		/// maxweight starts at 1, so empty bins are never modes and a histogram with no values
		/// returns an empty array.
		/// </summary>
		public float[] GetMods() {
			List<float> list = new List<float>();
			int maxweight = 1;
			for (int i = 0; i < m_weights.Count; i++) {
				int weight = m_weights[i];

				if (weight > maxweight) {
					list.Clear();
					list.Add((float)GetClaster(i).Center);
					maxweight = weight;
				} else if (weight == maxweight) {
					list.Add((float)GetClaster(i).Center);
				}
			}

			return list.ToArray();
		}

		public Range GetClaster(int index) {
			return new Range(GetValue(index), GetValue(index + 1));
		}

		private int GetIndex(float v) {
			float fidx = (v - m_min) / m_size;
			int idx = (int)(fidx * m_weights.Count);
			if (idx < 0)
				return 0;
			if (idx >= m_weights.Count)
				return m_weights.Count - 1;
			return idx;
		}

		/// <summary>
		/// Lower edge of a bin; index Count gives max, so GetClaster of the last bin ends at max.
		/// </summary>
		private float GetValue(int index) {
			float fidx = (index / (float)m_weights.Count);
			return m_min + fidx * m_size;
		}

		//Формула Стёрджеса
		public static int GetClasterCount(int points) {
			return (int)(1 + 3.322 * Math.Log(points, 10));
		}

		#region Overrides
		
		/// <summary>
		/// Returns an empty string when there is no mode or eight or more. The number in
		/// parentheses is Count, the number of bins.
		/// </summary>
		public override string ToString() {
			float[] mods = GetMods();
			if (mods.Length == 0)
				return "";
			if (mods.Length >= 8)
				return "";

			String sMods = Str.ToString(mods[0], HEdit2.Options.View.RoundValue);
			for (int i = 1; i < mods.Length; i++)
				sMods += " , " + Str.ToString(mods[i], HEdit2.Options.View.RoundValue);
			sMods += " (" + Str.ToString(Count) + ")";
			return sMods;
		}
		#endregion
	}

}

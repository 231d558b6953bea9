using System;
using System.Collections.Generic;
using melteNor.IO;

namespace melteNor.HE2.Data
{
	/// <summary>
	/// Класс кривой
	/// </summary>
	public sealed class CurveData
	{
		/// <summary>
		/// Creates an empty curve with the default 0.05 m step and no points.
		/// </summary>
		public CurveData()
		{
		}
		public CurveData(double step)
		{
			_step = step;
		}
		public CurveData(double step, Range range)
		{
			_step = step;
			Range = range;
		}
		private bool _modified = true;

		public void Assign(CurveData source)
		{
			RemoveMarks();
			_step = source._step;
			_modified = source._modified;

			Range = source.Range;
			CopyFrom(source, Range);

			if (source.Marks != null)
			{
				CreateMarks();
				Marks.Assign(source.Marks);
			}
		}
		#region Размер

		/// <summary>
		/// Интервал определения кривой
		/// </summary>
		public Range Range
		{
			get
			{
				// An empty curve gives Idx2Depth(-1) as Max, so Max is one step below Min; e.g.
				// base 100, step 0.05 gives 100..99.95.
				return new Range(Idx2Depth(0), Idx2Depth(Count - 1));
			}
			set
			{
				if (Range == value)
				{
					return;
				}

				// A null range empties the array but leaves base depth and marks untouched.
				if (value.IsNull)
				{
					values = new float[0];
					return;
				}
				// With no points the old base depth is meaningless, so UnSafe must index from the
				// new Min to give 0..N-1.
				if (Count == 0)   // пустая кривая
				{
					_basedepth = value.Min;
				}
				// For a non-empty curve UnSafe yields indexes relative to the old base, e.g. base
				// 100, step 0.5, new 99..101 gives -2..2, so SetCount shifts existing data right
				// by 2.
				SetCount(UnSafe(value));
				// Set after SetCount because SetCount moves BaseDepth by Begin*Step; this fixes
				// the final value to exactly value.Min.
				_basedepth = value.Min;    // SetCount изменяет базовую глубину

				if (Marks != null)
				{
					Marks.UpdateDepth();
				}
				_modified = true;
			}
		}

		private double _basedepth;

		internal double BaseDepth
		{
			get
			{
				return _basedepth;
			}
			set
			{
				_basedepth = value;
				_modified = true;
			}
		}

		#endregion
		#region Маркеры

		/// <summary>
		/// Создает маркера
		/// </summary>
		public void CreateMarks()
		{
			_marks = new DepthMarks(this);
			_modified = true;
		}

		/// <summary>
		/// Уничтожает маркера
		/// </summary>
		public void RemoveMarks()
		{
			if (_marks != null)
			{
				_marks = null;
			}
			_modified = true;
		}

		private DepthMarks _marks;
		/// <summary>
		/// Маркера
		/// </summary>
		public DepthMarks Marks
		{
			get
			{
				return _marks;
			}
		}
		#endregion
		#region Доступ

		private double _step = 0.05;

		/// <summary>
		/// Шаг в метрах
		/// </summary>
		public double Step
		{
			get
			{
				return _step;
			}
			set
			{
				_step = value;
				_modified = true;
			}
		}
		/// <summary>
		/// Значение глубины по индексу
		/// </summary>
		/// <param name="idx"></param>
		/// <returns></returns>
		public double Idx2Depth(int idx)
		{
			return idx * _step + _basedepth;
		}

		/// <summary>
		/// Значение индекса по глубине
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public int Depth2Idx(double depth)
		{
			// Rounds to the nearest point, so depth 100.03 with base 100 and step 0.05 maps to
			// index 1, not 0.
			return Convert.ToInt32((depth - _basedepth) / _step);
		}

		/// <summary>
		/// Дробное значение индекса по глубине
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public decimal Depth2SmoothIdx(double depth)
		{
			return (decimal)((depth - _basedepth) / _step);
		}

		/// <summary>
		/// Количество точек
		/// </summary>
		public int Count
		{
			get
			{
				return values.Length;
			}
		}

		#region Работа с внутренним массивом

		/// <summary>
		/// Получает значение в точке по индексу
		/// </summary>
		public float this[int idx]
		{
			get
			{
				return values[idx];
			}
			set
			{
				values[idx] = value;
				_modified = true;
			}
		}
		#endregion
		/// <summary>
		/// Кривая модифицирована
		/// </summary>
		public bool Modified
		{
			get
			{
				return _modified;
			}
			set
			{
				_modified = value;
			}
		}
		#endregion
		#region Манипуляции

		/// <summary>
		/// Получает значение в точке по глубине
		/// </summary>
		public float GetValue(double depth)
		{
			int i = Depth2Idx(depth);
			if (i >= 0 && i < Count)
			{
				return values[i];
			}
			return float.NaN;
		}
		/// <summary>
		/// Задает значение в точке по глубине
		/// </summary>
		/// <param name="depth">глубина</param>
		/// <param name="expand">расширить интервал</param>
		/// <param name="val">значение</param>
		public void SetValue(double depth, float val, bool expand)
		{
			if (expand)
			{
				// Widening the range reallocates and shifts the array before the index is
				// computed, so Depth2Idx must run after this.
				if (!Range.Contains(depth))
				{
					Range |= depth;
				}
			}
			int i = Depth2Idx(depth);
			if (i >= 0 && i < Count)
			{
				values[i] = val;
			}
			_modified = true;
		}
		/// <summary>
		/// Получает значение в точке по глубине с линейной интерполяцией
		/// </summary>
		public float GetSmoothValue(double depth)
		{
			decimal prec = 1 / 1000000m;
			decimal orgindex = Depth2SmoothIdx(depth);
			// Rounding to 1e-6 removes floating noise so a depth that should sit on a point gives
			// Floor == Ceiling and reads that point exactly.
			orgindex = Math.Round(orgindex / prec) * prec;
			int i1 = (int)Math.Floor(orgindex);
			int i2 = (int)Math.Ceiling(orgindex);
			// On an exact point i1 == i2 and k is 0; any index outside 0..Count-1 yields NaN.
			if (i1 < 0 || i2 >= Count)
			{
				return float.NaN;
			}
			double k = (double)orgindex - i1;
			float val1 = values[i1];
			float val2 = values[i2];
			if (float.IsNaN(val1) || float.IsNaN(val2))
			{
				return float.NaN;
			}
			return (float)(val1 + k * (val2 - val1));
		}

		/// <summary>
		/// Очищает интервал
		/// </summary>
		public void ClearRange(Range range)
		{
			Indexes idx = Safe(range);
			ClearRange(values, idx.Begin, idx.End);
		}

		private void ClearRange(float[] buf, int min, int max)
		{
			for (int i = min; i <= max; i++)
			{
				buf[i] = float.NaN;
			}
			_modified = true;
		}
		/// <summary>
		/// Вырезает интервал
		/// </summary>
		public void RemoveRange(Range range)
		{
			ClearRange(range);
			Pack();
			_modified = true;
		}
		/// <summary>
		/// Упаковывает содержимое
		/// </summary>
		public void Pack()
		{
			int min = 0;
			int max = Count - 1;
			// min < max keeps at least one point even when every value is NaN, so the curve never
			// packs to zero length.
			while (min < max)
			{
				if (!float.IsNaN(values[min]))
				{
					break;
				}
				min++;
			}
			while (min < max)
			{
				if (!float.IsNaN(values[max]))
				{
					break;
				}
				max--;
			}

			SetCount(new Indexes(min, max));

			if (Marks != null)
			{
				Marks.UpdateDepth();
			}
			_modified = true;
		}

		/// <summary>
		/// Перечислитель, проходящий по точкам кривой в интервале
		/// </summary>
		public IEnumerable<int> GetIndexes(Range range)
		{
			if (!range.IsNull)
			{
				Indexes sr = Safe(range);
				for (int i = sr.Begin; i <= sr.End; i++)
				{
					yield return i;
				}
			}
		}

		public IEnumerable<double> GetDepths(Range range)
		{
			if (!range.IsNull)
			{
				Indexes sr = Safe(range);
				for (int i = sr.Begin; i <= sr.End; i++)
				{
					yield return Idx2Depth(i);
				}
			}
		}
		/// <summary>
		/// Копирует значения с совпадающим шагом в указанном интервале
		/// </summary>
		public void CopyFrom(CurveData source, Range range)
		{
			if (range.IsNull)
			{
				return;
			}
			// The target is widened first; values outside the source's range come back as NaN from
			// GetValue.
			Range |= range;
			foreach (double d in GetDepths(range))
			{
				SetValue(d, source.GetValue(d), false);
			}
			_modified = true;
		}
		/// <summary>
		/// Копирует значения с масштабированием
		/// </summary>
		public void CopyFrom(CurveData source, Range srcrange, Range destrange)
		{
			if (srcrange.IsNull || destrange.IsNull)
			{
				return;
			}
			Range |= destrange;
			foreach (double d in GetDepths(destrange))
			{
				double k;
				// A zero-size target maps every point to srcrange.Min.
				if (destrange.Size != 0)
				{
					k = (d - destrange.Min) / destrange.Size;
				}
				else
				{
					k = 0;
				}
				// Linear map of target depth to source depth: target 0..10 onto source 100..105
				// puts depth 4 at 102.
				double orgdepth = srcrange.Min + k * srcrange.Size;
				SetValue(d, source.GetValue(orgdepth), false);
			}
			_modified = true;
		}
		/// <summary>
		/// Копирует значения с масштабированием и линейной интерполяцией
		/// </summary>
		public void CopySmoothFrom(CurveData source, Range srcrange, Range destrange)
		{
			if (srcrange.IsNull || destrange.IsNull)
			{
				return;
			}
			Range |= destrange;
			foreach (double d in GetDepths(destrange))
			{
				double k;
				if (destrange.Size != 0)
				{
					k = (d - destrange.Min) / destrange.Size;
				}
				else
				{
					k = 0;
				}
				double orgdepth = srcrange.Min + k * srcrange.Size;
				SetValue(d, source.GetSmoothValue(orgdepth), false);
			}
			_modified = true;
		}

		/// <summary>
		/// Структура для описания интервала
		/// </summary>
		private struct Indexes
		{
			public int Begin;
			public int End;
			public Indexes(int begin, int end)
			{
				Begin = begin;
				End = end;
			}
			public int Length
			{
				get
				{
					// Inclusive bounds: Begin 2, End 5 gives 4 points; End < Begin gives zero or
					// less.
					return End - Begin + 1;
				}
			}
		}

		/// <summary>
		/// Получает копию точек
		/// </summary>
		public float[] ToArray()
		{
			float[] res = new float[Count];
			values.CopyTo(res, 0);
			return res;
		}
		/// <summary>
		/// Задает точки, перезаписывая размер
		/// </summary>
		public void FromArray(float[] src)
		{
			// The array is reused when lengths match; step and base depth are kept as they are.
			if (Count != src.Length)
			{
				values = new float[src.Length];
			}
			src.CopyTo(values, 0);
			_modified = true;
		}
		/// <summary>
		/// Интервал индексов, соответствующий глубинному диапазону
		/// </summary>
		private Indexes UnSafe(Range range)
		{
			// Indexes are rounded to nearest and may be negative or past Count; callers clamp or
			// resize.
			int begin = Convert.ToInt32(Depth2SmoothIdx(range.Min));
			int end = Convert.ToInt32(Depth2SmoothIdx(range.Max));
			return new Indexes(begin, end);
		}

		/// <summary>
		/// Безопасный интервал индексов, соответствующий глубинному диапазону
		/// </summary>
		private Indexes Safe(Range range)
		{
			Indexes idx = UnSafe(range);
			if (idx.Begin < 0)
			{
				idx.Begin = 0;
			}
			// On an empty curve End becomes -1, so loops over Begin..End do nothing.
			if (idx.End >= Count)
			{
				idx.End = Count - 1;
			}
			return idx;
		}

		/// <summary>
		/// Делает кривую соответствующей диапазону без очистки
		/// </summary>
		private void SetCount(Indexes idx)
		{
			_modified = true;
			if (idx.Length <= 0)
			{
				values = new float[0];
				return;
			}
			// No overlap with current data: the new array is all NaN and base depth is not moved
			// here.
			if (Count == 0 || idx.End < 0 || idx.Begin >= Count)
			{
				values = new float[idx.Length];
				ClearRange(values, 0, idx.Length - 1);
				return;
			}
			float[] nw = new float[idx.Length];
			Indexes src;
			src.Begin = Math.Max(0, idx.Begin);
			src.End = Math.Min(Count - 1, idx.End);
			Indexes dest;
			// Negative Begin means new points are prepended; data lands at -Begin in the new
			// array.
			dest.Begin = Math.Max(0, -idx.Begin);
			dest.End = Math.Min(nw.Length - 1, dest.Begin + src.Length - 1);
			if (dest.Begin > 0)
			{
				ClearRange(nw, 0, dest.Begin - 1);
			}
			if (dest.End < nw.Length)
			{
				ClearRange(nw, dest.End + 1, nw.Length - 1);
			}
			if (src.Length > 0)
			{
				Array.Copy(values, src.Begin, nw, dest.Begin, dest.Length);
			}
			// With marks the shift goes through Marks.Shift instead of moving BaseDepth directly.
			if (Marks != null)
			{
				Marks.Shift(-idx.Begin);
			}
			else
			{
				BaseDepth += idx.Begin * Step;
			}
			values = nw;
		}

		/// <summary>
		/// Получает минимальное, максимальное и среднее значение кривой в интервале
		/// </summary>
		/// <param name="range">интервал поиска</param>
		/// <param name="min">найденное минимальное значение</param>
		/// <param name="max">найденное максимальное значение</param>
		/// <param name="avg">найденное среднее значение</param>
		/// <returns>были ли найдены значения</returns>
		public bool GetExtends(Range range, out float min, out float max, out float avg)
		{
			min = float.NaN;
			max = float.NaN;
			avg = float.NaN;
			int cnt = 0;
			foreach (int i in GetIndexes(range))
			{
				float val = values[i];
				if (float.IsNaN(val))
					continue;
				if (float.IsNaN(min))
				{
					min = val;
					max = val;
					avg = val;
				}
				else
				{
					if (val < min)
					{
						min = val;
					}
					if (val > max)
					{
						max = val;
					}
					avg += val;
				}
				cnt++;
			}
			if (cnt > 0)
			{
				avg /= cnt;
			}
			return cnt > 0;
		}

		/// <summary>
		/// Получает среднее значение кривой в интервале
		/// </summary>
		/// <param name="range">интервал поиска</param>
		/// <returns></returns>
		public float GetAvgValue(Range range)
		{
			float avg = float.NaN;
			int cnt = 0;
			foreach (int i in GetIndexes(range))
			{
				float val = values[i];
				if (!float.IsNaN(val))
				{
					if (float.IsNaN(avg)) avg = val;
					else avg += val;
					cnt++;
				}
			}
			// With no valid points this is NaN / 0, which stays NaN.
			return avg / cnt;
		}
		/// <summary>
		/// Выделяет индексы со значениями в указанном диапразоне
		/// </summary>
		public int[] ExtractValueIndexes(Range range, float min, float max)
		{
			var list = new List<int>();
			foreach (int i in GetIndexes(range))
			{
				float val = values[i];
				if (!float.IsNaN(val))
				{
					if (min <= val && val <= max)
					{
						list.Add(i);
					}
				}
			}
			return list.ToArray();
		}
		/// <summary>
		/// Копирует значения с линейной интерполяцией в пересечении интервалов
		/// </summary>
		public void CopyInterpolated(CurveData source, Range range)
		{
			// The curve is trimmed to the intersection, and GetDepths clamps the loop to it.
			Range &= range;
			foreach (double d in GetDepths(range))
			{
				SetValue(d, source.GetSmoothValue(d), false);
			}
			_modified = true;
		}
		/// <summary>
		/// Получает список интервалов с данными
		/// </summary>
		public Range[] GetRanges()
		{
			var list = new List<Range>();
			double min = Range.Max;
			bool hasvalue = false;
			for (int i = 0; i < Count; i++)
			{
				if (float.IsNaN(this[i]))
				{
					if (hasvalue)
					{
						list.Add(new Range(min, Idx2Depth(i - 1)));
						// A closed interval ends at the last valid point before the NaN.
						min = Range.Max;
					}
					hasvalue = false;
				}
				else
				{
					if (!hasvalue)
					{
						min = Idx2Depth(i);
					}
					hasvalue = true;
				}
			}
			if (hasvalue)
			{
				// A run reaching the end closes at Range.Max, the depth of the last point.
				list.Add(new Range(min, Range.Max));
			}
			return list.ToArray();
		}
		/// <summary>
		/// Добавляет кривую в конец
		/// </summary>
		/// <param name="source"></param>
		public void Append(CurveData source)
		{
			Range |= source.Range;
			CopyFrom(source, source.Range);
		}
		
		/// <summary>
		/// Внутренние значения кривой
		/// </summary>
		private float[] values = new float[0];
		#endregion
	}
}

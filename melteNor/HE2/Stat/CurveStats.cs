/*
 * Statistics over the curve samples that fall within a list of ranges, skipping NaN samples. Min,
 * Max and Avg are computed together on first access and cached, with NaN meaning not yet computed.
 * When no valid sample exists they stay NaN and are recalculated on every access. Median, standard
 * deviation and the mode histogram are computed anew on each access.
 */
using System;
using System.Collections.Generic;
using melteNor.HE2.Data;

namespace melteNor.HE2.Stat
{
	public class CurveStats
	{
		CurveData _data;
		List<Range> _ranges = new List<Range>();

		/// <summary>
		/// The ranges are copied, so later changes to the caller's list have no effect.
		/// </summary>
		public CurveStats(CurveData d, List<Range> r)
		{
			_data = d;
			_ranges.AddRange(r);
		}

		float _min = float.NaN;
		float _max = float.NaN;
		float _avg = float.NaN;

		public float Min
		{
			get
			{
				if(float.IsNaN(_min))
				{
					CalcExtends();
				}
				return this._min;
			}
		}

		public float Max
		{
			get
			{
				if(float.IsNaN(_max))
				{
					CalcExtends();
				}
				return this._max;
			}
		}

		public float Avg
		{
			get
			{
				if(float.IsNaN(_avg))
				{
					CalcExtends();
				}
				return this._avg;
			}
		}

		public float Mediana => GetMediana();

		public ModCalculator Mod => GetMod();

		public float AvgSquare => GetAvgSquare();

		/// <summary>
		/// Indexes are yielded range by range, so a sample covered by two overlapping ranges counts
		/// twice.
		/// </summary>
		IEnumerable<int> GetIndexes()
		{
			foreach(Range r in _ranges) 
			{
				foreach(int i in _data.GetIndexes(r)) 
				{
					yield return i;
				}
			}
		}

		/// <summary>
		/// For example, samples 2, NaN and 4 give min 2, max 4 and an average of 6/2 = 3.
		/// </summary>
		void CalcExtends()
		{
			_min = float.NaN;
			_max = float.NaN;
			_avg = float.NaN;
			int count = 0;
			foreach(int i in GetIndexes()) 
			{
				float v = _data[i];
				if(float.IsNaN(v)) 
				{
					continue;
				}
				if(float.IsNaN(_min)) 
				{
					_min = v;
					_max = v;
					_avg = v;
				}
				else 
				{
					if(v < _min) 
					{
						_min = v;
					}
					if(v > _max) 
					{
						_max = v;
					}
					_avg += v;
				}
				count++;
			}
			if(count > 0)
			{
				_avg /= count;
			}
		}

		/// <summary>
		/// For example, 5, 1, 3 and 2 sort to 1, 2, 3, 5, and the even count gives (2+3)/2 = 2.5.
		/// Counts of one or two skip the sort.
		/// </summary>
		float GetMediana()
		{
			List<float> list = new List<float>();
			foreach(int i in GetIndexes()) 
			{
				float v = _data[i];
				if(float.IsNaN(v)) 
				{
					continue;
				}
				list.Add(v);
			}
			if(list.Count==0)
			{
				return float.NaN;
			}
			if(list.Count == 1) 
			{
				return list[0];
			}
			if(list.Count == 2) 
			{
				return (list[0]+list[1])/2f;
			}
			list.Sort();
			if((list.Count&1)==1)
			{
				return list[list.Count/2];
			}
			float a = list[list.Count/2-1];
			float b = list[list.Count/2];
			return (a+b)/2f;
		}

		/// <summary>
		/// Population deviation, divided by count. For example, 2 and 4 around an average of 3 give
		/// sqrt((1+1)/2) = 1.
		/// </summary>
		float GetAvgSquare()
		{
			float avg = Avg;
			float sum = 0;
			int count = 0;
			foreach(int i in GetIndexes()) 
			{
				float v = _data[i];
				if(float.IsNaN(v)) 
				{
					continue;
				}
				sum += (v-avg)*(v-avg);
				count++;
			}
			return (float)Math.Sqrt(sum/count);
		}

		/// <summary>
		/// In auto mode the class count is based on every index, including NaN samples. Only
		/// non-NaN values are added into classes spanning Min to Max.
		/// </summary>
		ModCalculator GetMod()
		{
			int count = HEdit2.Options.View.Stat.ModCount;
			if(HEdit2.Options.View.Stat.ModCountAuto) 
			{
				int n=0;
				foreach(int i in GetIndexes()) 
				{
					n++;
				}
				count = ModCalculator.GetClasterCount(n);
			}
			ModCalculator list = new ModCalculator(count, Min, Max);
			foreach(int i in GetIndexes()) 
			{
				float v = _data[i];
				if(float.IsNaN(v)) 
				{
					continue;
				}
				list.Add(v);
			}
			return list;
		}

	}
}

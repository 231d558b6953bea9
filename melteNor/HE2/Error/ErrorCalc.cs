/*
 * Base for error measures that compare a main curve with a control curve. Subclasses supply the
 * value, name and unit, and ToString formats them with the view rounding option. The shared range
 * is split into equal intervals.
 */
using System.Collections.Generic;
using melteNor.HE2.Data;

namespace melteNor.HE2.Error
{
	public abstract class ErrorCalc
	{
		protected CurveData Main;
		protected CurveData Control;

		public ErrorCalc(Curve main, Curve control)
		{
			this.Main = main.Data;
			this.Control = control.Data;
		}

		public abstract float GetError();
		public abstract string Name{ get; }
		public abstract string Dimension{ get; }
		public override string ToString()
		{
			return string.Format("{0}: {1}{2}", Name, Str.ToString(GetError(), HEdit2.Options.View.RoundValue), Dimension);
		}

		/// <summary>
		/// Both curves' ranges are combined with the &amp; operator of Range.
		/// </summary>
		public Range Range => Main.Range & Control.Range;

		public int IntervalCount => (int)(Range.Size / HEdit2.Options.RMS.Interval);

		/// <summary>
		/// IntervalCount truncates, so the intervals stretch to fill the range. For example, size
		/// 10 with an option interval of 3 gives 3 intervals of 3.33.
		/// </summary>
		public double MeanInterval => Range.Size/IntervalCount;

		public IEnumerable<Range> Intervals()
		{
			if(!Range.IsNull)
			{					
				double Interval = MeanInterval;
				// When IntervalCount is 0 this yields no intervals.
				for(int i = 0; i < IntervalCount; i++) 
				{
					Range r = new Range();
					r.Min = Range.Min + i * Interval;
					r.Max = r.Min + Interval;
					yield return r;
				}
			}
		}
	}
}

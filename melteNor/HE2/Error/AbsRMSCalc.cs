/*
 * Compares a main curve with a control curve by squaring the difference of their interval means,
 * then taking the root of the summed squares over twice the interval count.
 */
using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.Error
{
	/// <summary>
	/// Вычисление абсолютной среднеквадратической погрешности
	/// </summary>
	sealed class AbsRMSCalc : ErrorCalc
	{
		public AbsRMSCalc(Curve main, Curve control) :
			base(main, control)
		{
			_dimension = main.Dimension;
		}
		public override string Name
		{
			get
			{
				return "Абсолютная среднеквадратическая погрешность";
			}
		}

		private string _dimension;
		public override string Dimension
		{
			get
			{
				return " " + _dimension;
			}
		}

		public override float GetError()
		{
			int cnt = 0;
			float sum = 0;
			foreach (Range r in Intervals())
			{
				sum += GetS(r);
				cnt++;
			}
			// Example: two intervals with mean differences 1 and 3 give sqrt(10 / 4), about 1.58.
			return (float)Math.Sqrt(sum / (2 * cnt));
		}

		private float GetS(Range r)
		{
			float diff = Main.GetAvgValue(r) - Control.GetAvgValue(r);
			return diff * diff;
		}
	}
}

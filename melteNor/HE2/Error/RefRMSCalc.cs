using System;

using melteNor.HE2.Data;

namespace melteNor.HE2.Error {
	/// <summary>
	/// Среднеквадратическая погрешность.
	/// </summary>
	sealed class RefRMSCalc : ErrorCalc {
		/// <summary>
		/// Создает объект для вычисления СКО.
		/// </summary>
		/// <param name="main">Основная кривая.</param>
		/// <param name="control">Контрольная кривая.</param>
		public RefRMSCalc(Curve main, Curve control)
			: base(main, control) {
		}

		/// <summary>
		/// Возвращает описание метода вычислений.
		/// </summary>
		public override string Name {
			get {
				return "Относительная среднеквадратическая погрешность";
			}
		}

		/// <summary>
		/// Единицы измерения [%].
		/// </summary>
		public override string Dimension {
			get {
				return "%";
			}
		}

		/// <summary>
		/// Возвращает погрешность между кривыми.
		/// </summary>
		/// <returns></returns>
		public override float GetError() {
			int n = 0;
			float sum0 = 0;
			float sum1 = 0;
			foreach (Range range in Intervals()) {
				float value0 = Main.GetAvgValue(range);
				float value1 = Control.GetAvgValue(range);
				sum0 += Math.Abs(value0 - value1) * Math.Abs(value0 - value1);
				sum1 += Math.Abs(value0 + value1);
				n += 1;
			}
			//eps = 100% * 1 / sum1 * SQRT(2 * n *sum0)
			if (n > 0) {
				// eps = 100*sqrt(2*n*sum0)/sum1. For n=1 with averages 3 and 1: sqrt(8)/4*100,
				// about 70.7%.
				return (float)Math.Sqrt(2 * n * sum0) / sum1 * 100;
			}
			return float.NaN;
		}
	}
}

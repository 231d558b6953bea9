using System;

using melteNor.HE2.Data;

namespace melteNor.HE2.Error {
	/// <summary>
	/// Среднеквадратическая погрешность по методу градиента.
	/// </summary>
	sealed class GradientRMSCalc : ErrorCalc {
		/// <summary>
		/// Создает объект для вычисления СКО.
		/// </summary>
		/// <param name="main">Основная кривая.</param>
		/// <param name="control">Контрольная кривая.</param>
		public GradientRMSCalc(Data.Curve main,Data.Curve control) : base(main,control) {
		}

		/// <summary>
		/// Возвращает описание метода вычислений.
		/// </summary>
		public override string Name {
			get {
				return "Относительная среднеквадратическая погрешность (градиент)";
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
			// Npi counts depth intervals; SumZ sums the squared relative error per interval.
			int Npi = 0;
			//Сумма z[i]^2
			float SumZ = 0;
			float zi;
			foreach (Range range in Intervals()) {
				Npi++;
				//Среднеквадратическая погрешность вычисляется для каждого интервала.
				zi = GetZi(range);
				SumZ += zi * zi;
			}
			//По всем интервалам сложили - получили Z, количество интервалов - Npi
			if (Npi > 0) {
				// Sample RMS with an n-1 divisor, in percent. A single interval is divided by 1, as
				// 1/(Npi-1) would be infinite.
				return (float) Math.Sqrt(1f / Math.Max(Npi - 1f, 1f) * SumZ) * 100;
			} else {
				return float.NaN;
			}
		}

		/// <summary>
		/// Среднеквадратическая погрешность на интервале.
		/// </summary>
		/// <param name="range">Интервал глубин.</param>
		/// <returns>
		/// Среднеквадратическая погрешность на интервале или float.NaN, если нет погрешности.
		/// </returns>
		private float GetZi(Range range) {
			//Интеграл dH(C(t),Ck) - площадь индукции из основной кривой
			float Si = GetSquare(Main, range);
			//Интеграл dH(Cs,Ck) - площадь индукции из контрольной кривой
			float Ss = GetSquare(Control, range);
			//В числителе - вычтем интегралы, умножим на корень из 2. Нам нужно абсолютное значение.
			float top = (float)(Math.Sqrt(2) * Math.Abs(Si - Ss));
			//В знаменателе - сложим интегралы
			float bottom = Si + Ss;
			// Relative difference of the two areas, sqrt(2)*|Si-Ss|/(Si+Ss). For Si=3 and Ss=1
			// this gives about 0.707.
			return top / bottom;
		}


		/// <summary>
		/// Вычисляет интеграл между кривой и Х
		/// </summary>
		private float GetSquare(CurveData crv, Range range) {
			float Res = 0;
			foreach (double depth in crv.GetDepths(range)) {
				float value = crv.GetValue(depth);
				// Rectangle sum: each non-NaN sample adds value*Step, and NaN samples add nothing.
				if (!float.IsNaN(value)) Res += (float)(value * crv.Step);
			}
			return Res;
		}
	}
}

/*
 * Toggle actions for showing curve statistics: each of the seven instances is bound to one flag in
 * HEdit2.Options.View.Stat through its InfoType. Checked reads that flag and DoExecute flips it,
 * then the selected curves and the action states are refreshed so the display and the check mark
 * follow the new value. The actions are enabled only in HeMode.Edit.
 */
using System;
using System.Drawing;
using melteNor.HE2.UI;
using System.Windows.Forms;
using melteNor.UI;
using melteNor.HE2.IO;

namespace melteNor.HE2.Action
{
	public sealed class Action_Stat : ActionBase
	{
		/// <summary>
		/// Each static property creates a new instance on every read, tied to one statistic.
		/// </summary>
		public static Action_Stat Min
		{ 
			get { return new Action_Stat( "Curve.Stat.Min", "Показывать минимальное значение", 
				View_Icons.Stat_Min, InfoType.Min ); }
		}
		public static Action_Stat Avg
		{ 
			get { return new Action_Stat( "Curve.Stat.Avg", "Показывать среднее значение", 
				View_Icons.Stat_Avg, InfoType.Avg); }
		}
		public static Action_Stat Max
		{
			get { return new Action_Stat("Curve.Stat.Max", "Показывать максимальное значение",
				View_Icons.Stat_Max, InfoType.Max); }
		}
		public static Action_Stat Mediana
		{
			get { return new Action_Stat("Curve.Stat.Mediana", "Показывать медианное среднее",
				View_Icons.Stat_Med, InfoType.Mediana); }
		}
		public static Action_Stat Mod
		{
			get { return new Action_Stat("Curve.Stat.Mod", "Показывать значения мод",
				View_Icons.Stat_Mod, InfoType.Mod); }
		}
		public static Action_Stat AvgSquare
		{
			get { return new Action_Stat("Curve.Stat.AvgSquare", "Показывать Среднеквадратическое отклонение",
				View_Icons.Stat_AvgSquare, InfoType.AvgSquare); }
		}
		public static Action_Stat Common
		{
			get { return new Action_Stat("Curve.Stat.Common", "Показывать общую статистику для всех интервалов",
				View_Icons.Stat_Common, InfoType.Common); }
		}

		/// <summary>
		/// Selects which HEdit2.Options.View.Stat flag this instance reads and toggles.
		/// </summary>
		private enum InfoType { Min, Max, Avg, Mediana, Mod, AvgSquare, Common };
		InfoType infotype;

		private Action_Stat( string name, string text, System.Drawing.Image icon, InfoType type )
			: base( name, text, icon, false )
		{
			infotype = type;
		}

		public override bool Enabled
		{
			get{ return HEdit2.Mode == HeMode.Edit; }
		}

		public override bool Checked
		{
			get
			{
				// Maps the instance's InfoType to its option flag; any other value returns false.
				switch( infotype )
				{
					case InfoType.Min: return HEdit2.Options.View.Stat.Min;
					case InfoType.Avg: return HEdit2.Options.View.Stat.Avg;
					case InfoType.Max: return HEdit2.Options.View.Stat.Max;
					case InfoType.Mediana: return HEdit2.Options.View.Stat.Mediana;
					case InfoType.Mod: return HEdit2.Options.View.Stat.Mod;
					case InfoType.AvgSquare: return HEdit2.Options.View.Stat.AvgSquare;
					case InfoType.Common: return HEdit2.Options.View.Stat.Common;
				}
				return false;
			}
		}

		protected override bool DoExecute()
		{
			// Flips only the flag for this instance's InfoType; the others stay as they are.
			switch( infotype )
			{
				case InfoType.Min: HEdit2.Options.View.Stat.Min = !HEdit2.Options.View.Stat.Min; break;
				case InfoType.Avg: HEdit2.Options.View.Stat.Avg = !HEdit2.Options.View.Stat.Avg; break;
				case InfoType.Max: HEdit2.Options.View.Stat.Max = !HEdit2.Options.View.Stat.Max; break;
				case InfoType.Mediana: HEdit2.Options.View.Stat.Mediana = !HEdit2.Options.View.Stat.Mediana; break;
				case InfoType.Mod: HEdit2.Options.View.Stat.Mod = !HEdit2.Options.View.Stat.Mod; break;
				case InfoType.AvgSquare: HEdit2.Options.View.Stat.AvgSquare = !HEdit2.Options.View.Stat.AvgSquare; break;
				case InfoType.Common: HEdit2.Options.View.Stat.Common = !HEdit2.Options.View.Stat.Common; break;
			}
			
			// The curves are redrawn and ActionList.Update is called so the display and the
			// checked state reflect the new flag.
			HEdit2.Selected.UpdateCurves();
			ActionList.Update();
			return true;
		}
	}
}

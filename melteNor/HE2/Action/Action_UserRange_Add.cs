/*
 * Turns the current depth selection into a blue, unnamed user interval, rounds its bounds, and
 * adds it to the document only if the user confirms the dialog, then clears the selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace melteNor.HE2.Action {
  /// <summary>
  /// Пользовательские интервалы
  /// </summary>
  sealed class Action_UserRange_Add: ActionBase {
    public Action_UserRange_Add() : base("UserRange.Add", "Добавить интервал",null,true) {}
    public override bool Enabled { get { return !HEdit2.Selected.Depth.IsNull; } }
    protected override bool DoExecute() {
      // Enabled checks only the selection, so a missing document is caught here.
      if(HEdit2.Document==null) return false;
      if(HEdit2.Selected.Depth.IsNull) return false;
      Data.UserRange ur=new Data.UserRange(HEdit2.Selected.Depth,"",Color.Blue);
      // Math.Round keeps RoundDepth decimal places, so with RoundDepth 1 a bound of 1234.567
      // becomes 1234.6.
      ur.Range.Min=Math.Round(ur.Range.Min,HEdit2.Options.View.RoundDepth);
      ur.Range.Max=Math.Round(ur.Range.Max,HEdit2.Options.View.RoundDepth);
      UI.UserRangeDialog dlg=new UI.UserRangeDialog(ur);
      if(dlg.ShowDialog()==DialogResult.OK) {
        HEdit2.Document.Ranges.Add(ur);
        HEdit2.Selected.Depth=melteNor.Range.Null;
        return true;
        }
      else
        return false;
      }
    }
  }

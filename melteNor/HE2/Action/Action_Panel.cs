/*
 * Defines actions that switch HEdit2.Mode to a stored panel mode. Each one is enabled only while a
 * document is open, and shows as checked while the editor's mode equals its own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace melteNor.HE2.Action {
  public sealed class Action_Panel: ActionBase {
    HeMode _mode;
    /// <summary>
    /// Each read of Edit, Print or Summary builds a new instance, so two reads never return the
    /// same object.
    /// </summary>
    public static Action_Panel Edit { get { return new Action_Panel("Panel.Edit", "Редактировать", Panel_Icons.Panel_Edit, HeMode.Edit); } }
    public static Action_Panel Print { get { return new Action_Panel("Panel.Page", "Печать", Panel_Icons.Panel_Print, HeMode.Page); } }
    public static Action_Panel Summary { get { return new Action_Panel("Panel.Summary", "Инфо", Panel_Icons.Panel_Error, HeMode.Summary); } }
    public Action_Panel(string name,string text,System.Drawing.Image image,HeMode mode)
      : base(name,text,image,false) { _mode=mode; }
    public override bool Enabled { get { return(!(HEdit2.Document==null)); } }
    public override bool Checked { get { return(HEdit2.Mode==_mode); } }
    protected override bool DoExecute() {
      HEdit2.Mode=_mode;
      return true;
      }
    }
  }

/*
 * Fills ActionList at startup with every editor action, in a fixed order and in groups: file,
 * document and view, statistics, zoom, clipboard, curves, marks, user range, Lyth, pages, help,
 * web and printing. Most entries are new instances. Some are static members of an action class,
 * one per mode or variant. The export and save actions are added only under a licence-owner
 * condition at the end.
 */
using System.Linq;
using melteNor.HE2.Action;

namespace melteNor.HE2 {
  public static class ActionManager
    {
    /// <summary>
    /// Registration order is the order the actions are appended. Nothing here checks for
    /// duplicates, so each call appends the whole set again.
    /// </summary>
    public static void CreateActions()
      {
      ActionList.Add(new Action_FileAdd());

      ActionList.Add(new Action_FileNew());
      ActionList.Add(new Action_FileClose());
      ActionList.Add(new Action_FileExit());
      ActionList.Add(new Action_FileOpen());
      ActionList.Add(new Action_RecentFiles());
      ActionList.Add(new Action_PDFExport());

      // действия с документом
      ActionList.Add(new Action_EditUndo());
      ActionList.Add(new Action_EditValues());
      ActionList.Add(new Action_Options());
      // One static member per edit mode is registered. Each of these actions belongs to the same
      // class and differs only in the member used.
      ActionList.Add(Action_EditMode.Edit);
      ActionList.Add(Action_EditMode.Pen);
      ActionList.Add(Action_EditMode.Shift);
      ActionList.Add(Action_EditMode.Zoom);
      ActionList.Add(new Action_ViewCurveFill());
      ActionList.Add(new Action_ViewMarkValues());
      ActionList.Add(new Action_ViewLinePoints());
      ActionList.Add(new Action_ViewLineValue0());
      ActionList.Add(new Action_ViewLineDepth0());
      ActionList.Add(new Action_ViewDepthNet());
      ActionList.Add(new Action_ViewValueNet());
      ActionList.Add(new Action_ViewPageBreaks());
      // There are seven statistic variants, from Min to Common, each taken from a static member of
      // Action_Stat.
      ActionList.Add(Action_Stat.Min);
      ActionList.Add(Action_Stat.Avg);
      ActionList.Add(Action_Stat.Max);
      ActionList.Add(Action_Stat.Mediana);
      ActionList.Add(Action_Stat.Mod);
      ActionList.Add(Action_Stat.AvgSquare);
      ActionList.Add(Action_Stat.Common);

      ActionList.Add(new Action_ViewZoomOneScale());
      ActionList.Add(new Action_ViewZoomTile());
      ActionList.Add(new Action_ViewZoomAll());
      ActionList.Add(new Action_EditCut());
      ActionList.Add(new Action_EditCopy());
      ActionList.Add(new Action_EditPaste());
      ActionList.Add(new Action_EditPasteNew());
      ActionList.Add(new Action_CurvesCalc());
      ActionList.Add(new Action_CurvesProperties());
      ActionList.Add(new Action_CurvesInterpolate());
      ActionList.Add(new Action_CurvesRemove());
      ActionList.Add(new Action_CurvesRemoveRange());
      ActionList.Add(Action_CurvesMove.MoveUp);
      ActionList.Add(Action_CurvesMove.MoveDown);
      ActionList.Add(new Mark_CorrectDepthAction());
      ActionList.Add(new Mark_CreateMissingAction());
      ActionList.Add(new Mark_RemoveAction());
      ActionList.Add(new Mark_RemoveExAction());

      ActionList.Add(new Action_UserRange_Add());

      ActionList.Add(new LythAction_Import());
      ActionList.Add(new LythAction_Properties());
      ActionList.Add(new LythAction_Delete());

      // действия с страницами
      ActionList.Add(Action_Panel.Edit);
      // Because each Action_Panel property builds a fresh object, the three panel actions held in
      // ActionList are separate from any instance obtained by reading those properties later.
      ActionList.Add(Action_Panel.Print);
      ActionList.Add(Action_Panel.Summary);
      ActionList.Add(new Action_PageAdd());
      ActionList.Add(new Action_PageRemove());
      ActionList.Add(new Action_PageTemplateLoad());
      ActionList.Add(new Action_PageTemplateSave());
      ActionList.Add(Action_PageZoom.In);
      ActionList.Add(Action_PageZoom.Out);
      ActionList.Add(new Action_PageAddCurves());
      ActionList.Add(new Action_PageProperties());
      ActionList.Add(new Action_PageItemProperties());
      // The page item types TextBox, Head and CurveList each come from a static member of
      // Action_PageItemAdd.
      ActionList.Add(Action_PageItemAdd.TextBox);
      ActionList.Add(Action_PageItemAdd.Head);
      ActionList.Add(Action_PageItemAdd.CurveList);
      ActionList.Add(new Action_PageItemRemove());
      ActionList.Add(Action_PageEditMode.Select);
      ActionList.Add(Action_PageEditMode.Hand);
      ActionList.Add(new Action_PageItemFont());
      ActionList.Add(new Action_PageItemColor());
      ActionList.Add(new Action_PageItemLock());
      ActionList.Add(new Action_PageItemCurveFill());

      // Help, web and print actions are registered whatever the licence state.
      ActionList.Add(new Help_AboutAction());
      ActionList.Add(Action_Help.Help);
      ActionList.Add(Action_Help.News);

      ActionList.Add(new Action_WebDownload());
      ActionList.Add(new Action_WebOpenSite());

      ActionList.Add(new Action_PrintSetup());
      ActionList.Add(new Action_PrintPrint());

      // Export, Save and Save As are registered only when LicOwner is not equal to the empty
      // string. A null LicOwner also passes this test. Without these entries, the list has no
      // action for saving or exporting a document.
      if (HEdit2.LicOwner != "")
        {
        ActionList.Add(new Action_FileExport());
        ActionList.Add(new Action_FileSave());
        ActionList.Add(new Action_FileSaveAs());
        }
      }//CreateActions
    }
  }

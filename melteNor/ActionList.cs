/*
 * Keeps a process-wide registry of actions keyed by name, through which callers run an action by
 * name, refresh the actions' state and build menu items and toolbar buttons linked to registered
 * actions. The internal On methods raise the static events. OnSuccess and OnFail each raise their
 * own event and then Done, so a Done handler runs after either outcome.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace melteNor
{
	public static class ActionList
	{
		/// <summary>
		/// Names are unique: Add throws on a name that is already present, as Dictionary.Add does.
		/// </summary>
		static Dictionary<string, ActionBase> _items = new Dictionary<string, ActionBase>();

		static ActionHandler _evBeforeAction;
		public static event ActionHandler BeforeAction
		{
			add { _evBeforeAction += value; }
			remove { _evBeforeAction -= value; }
		}
		static ActionHandler _evDoneAction;
		public static event ActionHandler Done
		{
			add { _evDoneAction += value; }
			remove { _evDoneAction -= value; }
		}
		static ActionHandler _evSuccess;
		public static event ActionHandler Success
		{
			add { _evSuccess += value; }
			remove { _evSuccess -= value; }
		}
		static ActionHandler _evFail;
		public static event ActionHandler Fail
		{
			add { _evFail += value; }
			remove { _evFail -= value; }
		}

		public static void Add(ActionBase action)
		{
			_items.Add(action.Name, action);
		}

		/// <summary>
		/// Returns false without running anything when the name is unknown or the action is
		/// disabled; otherwise it returns the action's own result.
		/// </summary>
		public static bool Execute(string name)
		{
			ActionBase action;
			if (!_items.TryGetValue(name, out action)) return false;
			if (!action.Enabled) return false;
			return action.Execute();
		}

		/// <summary>
		/// Calls Update on every registered action, in dictionary order.
		/// </summary>
		public static void Update()
		{
			foreach (ActionBase action in _items.Values)
			{
				action.Update();
			}
		}

		public static void Update(string name)
		{
			ActionBase action;
			if (_items.TryGetValue(name, out action)) action.Update();
		}

		/// <summary>
		/// Each "-" in names becomes a separator; any other name that is not registered is skipped
		/// with no item and no error.
		/// </summary>
		public static void CreateMenu(ToolStripItemCollection menu, params string[] names)
		{
			foreach (string name in names)
			{
				if (name == "-") CreateSeparator(menu);
				else CreateMenuItem(menu, name);
			}
		}

		public static void CreateToolBar(ToolStripItemCollection toolbar, params string[] names)
		{
			foreach (string name in names)
			{
				if (name == "-") CreateSeparator(toolbar);
				else CreateToolBarItem(toolbar, name);
			}
		}

		/// <summary>
		/// Returns null for an unknown name instead of throwing.
		/// </summary>
		public static ActionBase GetAction(string name)
		{
			ActionBase action;
			if (_items.TryGetValue(name, out action)) return action;
			return null;
		}

		static void CreateSeparator(ToolStripItemCollection menu)
		{
			menu.Add(new ToolStripSeparator());
		}

		static void CreateMenuItem(ToolStripItemCollection menu, string name)
		{
			ActionBase action;
			if (_items.TryGetValue(name, out action))
			{
				// LinkTo comes before the item is added to the collection: Mono registers a menu
				// item's shortcut with the window only when the item is added with it already set.
				ToolStripItem i = new ToolStripMenuItem();
				action.LinkTo(i);
				menu.Add(i);
			}
		}

		/// <summary>
		/// Unlike a menu item, the button is added to the toolbar before LinkTo runs.
		/// </summary>
		static void CreateToolBarItem(ToolStripItemCollection toolbar, string name)
		{
			ActionBase action;
			if (_items.TryGetValue(name, out action))
			{
				ToolStripItem i = new ToolStripButton();
				toolbar.Add(i);
				action.LinkTo(i);
			}
		}

		internal static void OnBeforeAction(ActionBase action)
		{
			if (_evBeforeAction != null) _evBeforeAction(action);
		}

		internal static void OnDoneAction(ActionBase action)
		{
			if (_evDoneAction != null) _evDoneAction(action);
		}

		internal static void OnSuccess(ActionBase action)
		{
			if (_evSuccess != null) _evSuccess(action);
			OnDoneAction(action);
		}

		internal static void OnFail(ActionBase action)
		{
			if (_evFail != null) _evFail(action);
			OnDoneAction(action);
		}
	}
}

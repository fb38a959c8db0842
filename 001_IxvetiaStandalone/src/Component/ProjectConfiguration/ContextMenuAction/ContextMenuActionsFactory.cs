/*
 * Supplies the lists of context-menu actions: one for the create-new menu, holding a single
 * preconfigured ArcGIS Online entry, and one for element menus.
 */
using System.Collections.Generic;
using Ixvetia.Shared.ContextMenu;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
	public class ContextMenuActionsFactory
	{
		public List<IContextMenuAction> GetCreateNewContextMenuActions()
		{
			return new List<IContextMenuAction>()
			{
				new ContextMenuAddPreconfiguredArcGisOnlineService ()
			};
		}
		
		/// <summary>
		/// Each call returns new instances in a fixed order. If a caller applies them in list
		/// order, cut, copy and paste come after import fields and before expand and collapse.
		/// </summary>
		public List<IContextMenuAction> GetElementContextMenuActions()
		{
			return new List<IContextMenuAction>()
			{
				new ContextMenuActionAdd(),
				new ContextMenuActionReset(),
				new ContextMenuActionDelete(),
				new ContextMenuAddToRepmodel(),
				new ContextMenuActionWfsExtractNamespace(),
				new ContextMenuActionImportFields(),
				new ContextMenuActionTakeTocFromService(),
				new ContextMenuActionToolMeetingpoint(),
				new ContextMenuActionCutCopyPaste(),
				new ContextMenuActionCopyPath (),
				new ContextMenuActionExpandReduce (),
				new ContextMenuActionMoveUpDownTopBottom (),
			};
		}
	}
}

/*
 * Builds a tree of selectable portal items from a collection of web maps. The root groups each web
 * map under a folder node when the map's folder id matches a known folder; otherwise the map sits
 * directly under the root. Every node shares the root's deselect action and the caller's select
 * callback, so selecting a leaf first clears selection across the whole tree, then marks itself
 * and reports to the caller.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Portal;

namespace Ixvetia.Standalone.Shared.Wizard.Portal.Model
{
	public class ServiceItem : Screen
	{
		public string Name { get; private set; }

		public WebMap WebMap { get; private set; }

		public AgolFolder Folder { get; private set; }

		public bool IsItemSelected { get; set; }

		public Action DeselectAction { get; private set; }

		public PortalConnection PortalConnection { get; private set; }

		public Action<ServiceItem> SelectAction { get; private set; }

		List<ServiceItem> childServices = new List<ServiceItem>();

		public ServiceItem(PortalConnection connection, AgolFolderCollection folders, WebMapCollection webMapCollection, Action<ServiceItem> itemSelected)
		{
			PortalConnection = connection;
			SelectAction = itemSelected;
			// Bound to the root instance, so any child invoking DeselectAction clears the tree
			// from the root down.
			DeselectAction = DeselectAllItems;
			Name = global::Ixvetia.Standalone.Shared.Views.Wizard.Portal.Model.ServiceItem.Connection_PortalConnection;

			webMapCollection.WebMaps.ForEach(webMap =>
			{
				var target = this;
				var mapmemberNames = new List<string>();
				var itemRelations = new List<string>();

				AgolFolder childFolder = null;
				if (webMap.Folder != null)
				{
					childFolder = folders.Folders.FirstOrDefault(x => string.Equals(x.Id, webMap.Folder));
					if (childFolder != null)
					{
						mapmemberNames.Add(childFolder.Title);
						itemRelations.Add(webMap.Folder);
					}
				}

				mapmemberNames.Add(webMap.Title);
				itemRelations.Add(webMap.Id);

				// Walks every name but the last. A map in a known folder has two names and gets
				// one pass, for the folder level; a map without one gets zero passes and lands
				// under the root.
				for (int i = 0; i < mapmemberNames.Count - 1; i++)
				{
					ServiceItem parent = target;
					// Reuses an existing folder node, so maps in the same folder share one parent;
					// a node is only created for the first map of that folder.
					target = target.ChildServices
						.FirstOrDefault(x => string.Equals(itemRelations[i], x.WebMap?.Id) || string.Equals(itemRelations[i], x.Folder?.Id));

					if (target == null)
					{
						var item = new ServiceItem() { Name = mapmemberNames[i], Folder = childFolder, DeselectAction = DeselectAction, SelectAction = itemSelected, PortalConnection = connection };
						parent.ChildServices.Add(item);
						target = item;
					}
				}

				//Am ende hier landen
				var lastMapMember = mapmemberNames.LastOrDefault();
				target.ChildServices.Add(new ServiceItem() { Name = lastMapMember, WebMap = webMap, DeselectAction = DeselectAction, SelectAction = itemSelected, PortalConnection = connection });
			});
		}

		public ServiceItem()
		{
		}

		public void SelectItem()
		{
			// Folder nodes and the root carry no WebMap, so selecting them does nothing.
			if (WebMap == null)
				return;

			DeselectAction.Invoke();
			IsItemSelected = true;
			NotifyOfPropertyChange(() => IsItemSelected);
			SelectAction.Invoke(this);
		}

		public void DeselectAllItems()
		{
			IsItemSelected = false;
			NotifyOfPropertyChange(() => IsItemSelected);
			// Recursion reaches every descendant, not just direct children.
			ChildServices.ForEach(x => x.DeselectAllItems());
		}

		public List<ServiceItem> ChildServices
		{
			get { return childServices; }
			private set { childServices = value; }
		}
	}
}

/*
 * Groups the sub-entries of a context-menu element once it has more than ten. Entries whose text
 * shares a prefix before " - " with at least one other entry are moved under a new entry named
 * after that prefix. Groups are inserted at the top in the order found, followed by a null entry,
 * and ungrouped entries keep their order after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
	public class ContextMenuEnricherGroupService : IContextMenuEnricher
	{
		public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems,
			ContextMenuElement element, NewItemCommandParameter parameter)
		{
			// Eleven or more entries are needed; ten or fewer stay ungrouped.
			if (element.SubContextMenuElements.Count > 10) {
				CreateGroups(element);
			}
		}

		private int CreateGroups(ContextMenuElement element)
		{
			var createdGroupCounter = 0;
			GetGroupNames(element);
			foreach (var prefix in GetGroupNames(element)) {
				var prefixWithMinus = prefix + " - ";
				var relatedElement = element.SubContextMenuElements
					.FirstOrDefault(e => e.Text?.StartsWith(prefixWithMinus) ?? false);
				if (relatedElement != null) {
					// The counter doubles as the insert index, so groups land at positions 0, 1, 2
					// in discovery order.
					CreateNewGroup(element, createdGroupCounter++, prefix, prefixWithMinus);
				}
			}
			AddSeperatorIfGroupsCreated(element, createdGroupCounter);
			return createdGroupCounter;
		}

		private List<string> GetGroupNames(ContextMenuElement element)
		{
			// A prefix is the text before the first " - " and counts only if more than one entry
			// starts with it plus " - ". For example, "Roads - Main", "Roads - Minor" and "Rivers
			// - Rhine" give only "Roads".
			return element.SubContextMenuElements
				.Where(c => c.Text?.Contains(" - ") ?? false)
				.Select(c => c.Text?.Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault())
				.Where(c => !string.IsNullOrEmpty(c))
				.Where(c => element.SubContextMenuElements.Count(e => e.Text?.StartsWith(c + " - ") ?? false) > 1)
				.Distinct()
				.ToList();
		}

		private void CreateNewGroup(ContextMenuElement element, int createdGroupCounter, string prefix, string prefixWithMinus)
		{
			var groupElement = CreateGroupElement(element, createdGroupCounter, prefix);
			MoveElementIntoGroupElement(element, prefixWithMinus, groupElement);
		}

		private ContextMenuElement CreateGroupElement(ContextMenuElement element, int createdGroupCounter, string prefix)
		{
			var groupElement = new ContextMenuElement
			{
				Text = prefix
			};
			element.SubContextMenuElements.Insert(createdGroupCounter, groupElement);
			return groupElement;
		}

		private void MoveElementIntoGroupElement(ContextMenuElement element, string prefixWithMinus, ContextMenuElement groupElement)
		{
			element.SubContextMenuElements
				.Where(e => e.Text?.StartsWith(prefixWithMinus) ?? false)
				.ToList()
				.ForEach(e =>
				{
					element.SubContextMenuElements.Remove(e);
					// Removes the prefix and capitalises the rest, so "Roads - main" becomes
					// "Main" inside the "Roads" group.
					e.Text = e.Text.Replace(prefixWithMinus, string.Empty);
					e.Text = StringHelper.FirstCharToUpper(e.Text);
					groupElement.SubContextMenuElements.Add(e);
				});

		}

		private static void AddSeperatorIfGroupsCreated(ContextMenuElement element, int createdGroupCounter)
		{
			if (createdGroupCounter > 0) {
				// The index equals the group count, so the null entry sits directly after the last
				// group.
				element.SubContextMenuElements.Insert(createdGroupCounter, null);
			}
		}
	}
}

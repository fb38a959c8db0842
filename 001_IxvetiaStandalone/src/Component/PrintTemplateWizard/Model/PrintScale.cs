/*
 * Represents one selectable print scale whose displayed Name is looked up through the
 * globalisation helper from InternName, while ValueInAttribute is kept exactly as given. Toggling
 * IsChecked calls the HasChanges callback and then re-raises notifications for the flag and the
 * name.
 */
using System;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Model
{
	public class PrintScale : GlobalisedScreen
	{
		public bool _IsChecked;

		public PrintScale(string name, string valueInAttribute, Action hasChanges, bool isChecked = false)
		{
			HasChanges = hasChanges;
			ValueInAttribute = valueInAttribute;
			InternName = name;
			// The field is set directly, so the constructor fires no callback even though
			// HasChanges is already assigned.
			_IsChecked = isChecked;
		}

		public string ValueInAttribute { get; private set; }

		public string InternName { get; set; }

		[Globalisation.Helper.GlobalisationUpdateScreenProperty]
		public string Name
		{
			get { return Globalisation.Helper.GlobalisationHelper.LocaliseString(InternName); }
		}

		public bool IsChecked
		{
			get { return _IsChecked; }
			set
			{
				_IsChecked = value;
				HasChanges?.Invoke();
				Update();
			}
		}

		public Action HasChanges { get; set; }

		public void Update()
		{
			NotifyOfPropertyChange(() => IsChecked);
			// Name is computed from InternName on each read, so this notification makes bindings
			// fetch the localised text again.
			NotifyOfPropertyChange(() => Name);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}

/*
 * Holds one output format's name and checked flag; setting the flag runs the HasChanges callback
 * and then raises change notifications for both properties.
 */
using System;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Model
{
	public class OutputFormatState : GlobalisedScreen
	{
		public bool _IsChecked;

		public OutputFormatState(string name, bool isChecked)
		{
			Name = name;
			// The field is written directly, so construction fires neither the callback nor
			// notifications.
			_IsChecked = isChecked;
		}

		public string Name { get; set; }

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
			NotifyOfPropertyChange(() => Name);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}

/*
 * Collects the values entered across the create-application-profile wizard, building on
 * WizardState. These cover the profile's name, directory and languages, its web office addresses
 * and password, the UM database connection and sync options, and the authors chosen for import.
 * All members are plain settable properties except two: a derived read-only password value and a
 * get-only author collection that is created once.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using System.Collections.ObjectModel;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
	public class CreateApplicationProfileWizardState : WizardState
	{
		#region Fields

		public bool IsCreateNewSet { get; set; } = true;

		#endregion

		public string NewProfileName { get; set; }
		
		public string NewProfileProjectDirectory { get; set; }

		public string NewProfileLanguage { get; set; }
		
		public string NewProfileProjectLanguage { get; set; }

		public string NewProfileWebOfficeUrl { get; set; }

		public string NewProfileWebOfficeUrlUmAdminWeb { get; set; }

		public string NewProfileWebOfficePassword { get; set; }

		public string NewProfileWebOfficePasswordDecrypted
		{
			get
			{
				// Computed on every read, with nothing cached: a null or empty stored password
				// gives null, and any other value is passed to CFacade's DP and its result
				// returned.
				if (!string.IsNullOrEmpty(NewProfileWebOfficePassword))
					return new CFacade().DP(NewProfileWebOfficePassword);

				return null;
			}
		}

		public bool IsImportSet { get; set; }

		public string NewProfileUMDatabase { get; set; }

		public string NewProfileUMServerFileOrTNS { get; set; }

		public Ixvetia.Shared.Enums.UmDbType? NewProfileSelectedUMDBTypeEnum { get; set; }

		public string NewProfileUMPassword { get; set; }

		public string NewProfileUMUsername { get; set; }

		public ObservableCollection<WebOfficeAuthorImportItem> WebOfficeAuthorImportItems { get; } = new ObservableCollection<WebOfficeAuthorImportItem>();

		public bool NewProfileUMIsSynchronise { get; set; }

		public bool NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave { get; set; }
	}
}

/*
 * Holds German and English labels for an entity and turns them into text through a localised
 * format string. The German pair is used when the current culture is German and the English pair
 * otherwise, with FnParameter as the third argument.
 */
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
	public class ProOfficeEntity
	{
		public string LogoUrl { get; set; }

		public string FnParameter { get; set; }

		public string EntityDE { get; set; }

		public string EntityEN { get; set; }

		public string EntityObjectDE { get; set; }

		public string EntityObjectEN { get; set; }

		public override string ToString()
		{
			bool isCultureDe = GlobalisationHelper.IsCultureDe;
			return string.Format(GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE_ENTITY_INSTANCE"), isCultureDe ? EntityDE : EntityEN, isCultureDe ? EntityObjectDE : EntityObjectEN, FnParameter);
		}
	}
}

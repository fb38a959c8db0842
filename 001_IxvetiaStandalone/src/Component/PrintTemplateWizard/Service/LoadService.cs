namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex;
    using Ixvetia.XmlModel.Bralemex.Service;

    /// <summary>Define the load service.</summary>
    public class LoadService
    {
        /// <summary>Gets the title from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The title.</returns>
        internal string GetTitleFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            // All the string getters below fold the per-template values through
            // GetSameValueOrDifference: one shared value is shown as it is, and mixed values show
            // as a marker.
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetTitleFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the author from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The author.</returns>
        internal string GetAuthorFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetAuthorFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the copyright from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The copyright.</returns>
        internal string GetCopyrightFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetCopyrightFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the creator from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The creator.</returns>
        internal string GetCreatorFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetCreatorFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Loads the print templates.</summary>
        /// <param name="printTemplatePageViewModel">The print template page view model.</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="wizardState">State of the wizard.</param>
        /// <returns>The print templates.</returns>
        internal List<PrintTemplate> LoadPrintTemplates(PrintTemplatePageViewModel printTemplatePageViewModel, IProjectConfiguration projectConfiguration, PrintTemplateWizardState wizardState)
        {
            // Categories are read in the project language, and each template receives only their
            // third tuple item.
            var availableCategories = new BralemexSchemaPrintService().GetPlotCategories(projectConfiguration?.XmlModel, printTemplatePageViewModel.Wizard.ConfigurationProfile.ProjectLanguage);

            // The second argument is true for the Esri print tool, so only templates of the chosen
            // print kind are loaded. A null project configuration is passed on as a null XML
            // model.
            return new BralemexSchemaPrintService().GetPrintTemplates(projectConfiguration?.XmlModel, !wizardState.IsUseNoneEsriPrint).Select(e => new PrintTemplate(printTemplatePageViewModel, printTemplatePageViewModel.Wizard.ConfigurationProfile.ProjectLanguage, availableCategories.Select(c => c.Item3).ToList(), e)).ToList();
        }
        
        /// <summary>Gets the address from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The address.</returns>
        internal string GetAddressFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetAddressFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the organisation from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The organisation.</returns>
        internal string GetOrganisationFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetOrganisationFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the disclaimer from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The disclaimer.</returns>
        internal string GetDisclaimerFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetDisclaimerFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the logo from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="projectLanguage">The project language.</param>
        /// <returns>The Logo.</returns>
        internal string GetLogoFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetLogoFromPrintTemplates(isEsriPrintTool, projectConfiguration, projectLanguage));
        }

        /// <summary>Gets the is author changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is author changeable</returns>
        internal bool? GetIsAuthorChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            // The "changeable" flags are three-state: true or false when all templates agree, and
            // null when they differ or there are no templates.
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsAuthorChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the is creator changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is creator changeable.</returns>
        internal bool? GetIsCreatorChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsCreatorChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the is organisation changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is organisation changeable.</returns>
        internal bool? GetIsOrganisationChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsOrganisationChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the is address changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is address changeable.</returns>
        internal bool? GetIsAddressChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsAddressChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the is disclaimer changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is disclaimer changeable.</returns>
        internal bool? GetIsDisclaimerChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsDisclaimerChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }
        
        /// <summary>Gets the is copyright changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is copyright changeable.</returns>
        internal bool? GetIsCopyrightChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsCopyrightChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the is title changeable from print templates.</summary>
        /// <param name="isEsriPrintTool">if set to <c>true</c> [is esri print tool].</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <returns>The is title changeable.</returns>
        internal bool? GetIsTitleChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return GetSameValueOrDifference(new BralemexSchemaPrintService().GetIsTitleChangableFromPrintTemplates(isEsriPrintTool, projectConfiguration));
        }

        /// <summary>Gets the same value or difference.</summary>
        /// <param name="values">The values.</param>
        /// <returns>The values or null.</returns>
        internal bool? GetSameValueOrDifference(List<bool> values)
        {
            // An empty list gives null, so "no templates" cannot be told apart from "templates
            // disagree".
            if (!values.Any())
            {
                return null;
            }

            // Compares each value to the first one, for example [true, true] gives true and [true,
            // false] gives null.
            if (values.All(v => object.Equals(v, values.FirstOrDefault())))
            {
                return values.FirstOrDefault();
            }

            return null;
        }

        /// <summary>Gets the same value or difference.</summary>
        /// <param name="values">The values.</param>
        /// <returns>The values or null.</returns>
        internal string GetSameValueOrDifference(List<string> values)
        {
            // No templates gives an empty string rather than the marker, so the field shows blank.
            if (!values.Any())
            {
                return string.Empty;
            }

            // string.Equals is ordinal and case-sensitive, so "Title" and "title" count as
            // different. Two null values count as equal, so all-null input returns null.
            if (values.All(v => string.Equals(v, values.FirstOrDefault())))
            {
                return values.FirstOrDefault();
            }

            // Any difference gives the shared marker. When this value is saved back, it must be
            // distinguished from real text.
            return BralemexSchemaConstants.MultipleValuesString;
        }
    }
}

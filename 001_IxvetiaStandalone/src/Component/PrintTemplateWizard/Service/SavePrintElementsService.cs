/*
 * Writes the print template wizard's state into the project's XML configuration and announces each
 * changed element through the event aggregator. Save runs a fixed order: create an Esri print
 * service if needed, write each applied template, add or remove each output format, set the
 * default format, copy the shared title and other text settings onto every template of the chosen
 * kind, then publish the print tool. Every step gets !state.IsUseNoneEsriPrint as its Esri flag,
 * so one wizard choice picks which print tool all steps read and write.
 */
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Service
{
	/// <summary>
	/// Has no fields; each step builds a new BralemexSchemaPrintService, and the steps see each
	/// other's results through the project configuration they modify.
	/// </summary>
	public class SavePrintElementsService
	{
		public void Save(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, PrintTemplateWizardState state)
		{
			// Runs first, so any service it creates exists before the template, format and
			// settings steps fetch the print tool.
			CreateServiceIfNeeded(eventAggregator, projectConfiguration, state, configurationProfile.ProjectLanguage);
			// Only templates marked IsApply are created or updated here; SaveSettings later still
			// writes to every template of the kind.
			state.PrintTemplates.Where(t => t.IsApply).ToList().ForEach(e => SavePrintTemplate(eventAggregator, projectConfiguration, !state.IsUseNoneEsriPrint, e, configurationProfile.ProjectLanguage));
			// Every format state is processed, so unchecked formats are removed rather than
			// skipped.
			state.OutputFormatStates.ToList().ForEach(e => SaveOutputFormat(eventAggregator, projectConfiguration, !state.IsUseNoneEsriPrint, e));
			SaveDefaultState(eventAggregator, projectConfiguration, !state.IsUseNoneEsriPrint, state.DefaultOutputFormatState);
			// Runs after the template loop, so templates added just above also receive the shared
			// settings.
			SaveSettings(eventAggregator, projectConfiguration, state, configurationProfile.ProjectLanguage);
			EventHelper.PublishElementAndParentChanged(new BralemexSchemaPrintService().GetOrCreatePrintTool(projectConfiguration, !state.IsUseNoneEsriPrint), projectConfiguration, eventAggregator);
		}

		internal void SavePrintTemplate(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, bool isEsriService, PrintTemplate e, string projectLanguages)
		{
			// Either reuses the template's existing element or adds a new one; all setters below
			// write to this element.
			var created = CreateIfNotExisting(eventAggregator, projectConfiguration, isEsriService, e);
			new BralemexSchemaPrintService().SetPrintTemplateHighResolution(created, e.IsHighResolution);
			new BralemexSchemaPrintService().SetPrintTemplateName(projectConfiguration?.XmlModel, created, e.Name, projectLanguages);

			// Index plot, series print and category are set only for the non-Esri tool; for the
			// Esri tool this method publishes nothing itself and relies on the publish at the end
			// of Save and, for new templates, the one in CreateIfNotExisting.
			if (!isEsriService)
			{
				new BralemexSchemaPrintService().SetPrintTemplateIndexPlot(projectConfiguration, created, e.IsIndexPlot);
				new BralemexSchemaPrintService().SetIsPrintTemplateSeriesPrint(projectConfiguration, created, e.IsSerialPrint);
				// With a category, the category and its parent are published in place of the
				// template; for example, an empty PlotCategory takes the else branch and publishes
				// only the template.
				if (e.PlotCategory != null && !string.IsNullOrEmpty(e.PlotCategory))
				{
					var plotCategory = new BralemexSchemaPrintService().SetPrintTemplateCategory(projectConfiguration?.BralemexSchema, projectConfiguration?.XmlModel, created, e.PlotCategory, projectLanguages);
					var summaryElement = plotCategory?.Parent;
					if (summaryElement != null) EventHelper.PublishElementAndParentChanged(summaryElement, projectConfiguration, eventAggregator);
					if (plotCategory != null) EventHelper.PublishElementAndParentChanged(plotCategory, projectConfiguration, eventAggregator);
				}
				else
				{
					EventHelper.PublishElementAndParentChanged(created, projectConfiguration, eventAggregator);
				}
			}
			// Scales from GeneratedPrintScale are written for both tool kinds.
			new BralemexSchemaPrintService().SetPrintScales(created, e.GeneratedPrintScale);

		}

	
		private IXmlElement CreateIfNotExisting(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, bool isEsriService, PrintTemplate e)
		{
			// When ExistingElement is null, a template is added under the print tool using
			// PrintPageId and is published with its parent straight away.
			var created = e.ExistingElement;
			if (created == null)
			{
				var tool = new BralemexSchemaPrintService().GetOrCreatePrintTool(projectConfiguration, isEsriService);
				created = new BralemexSchemaPrintService().AddPrintTemplate(projectConfiguration, tool, e.PrintPageId, isEsriService);
				EventHelper.PublishElementAndParentChanged(created, projectConfiguration, eventAggregator);
			}
			return created;
		}

		private void SaveOutputFormat(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, bool isEsriService, OutputFormatState e)
		{
			// Tool and format container are fetched again for each format state, so this needs no
			// setup from earlier steps.
			var tool = new BralemexSchemaPrintService().GetOrCreatePrintTool(projectConfiguration, isEsriService);
			var parent = new BralemexSchemaPrintService().GetOrCreatePrintOutputFormats(projectConfiguration?.XmlModel, tool, isEsriService);
			if (e.IsChecked)
			{
				// The tool is published below.
				new BralemexSchemaPrintService().GetOrCreatePrintOutputFormat(projectConfiguration?.XmlModel, parent, e.Name);
			}
			else
			{
				new BralemexSchemaPrintService().RemovePrintOutputFormat(parent, e.Name);
			}
			// Only the tool itself is published, not its parent, once per format state.
			EventHelper.PublishElementChanged(tool, projectConfiguration, eventAggregator);
		}

		private void SaveDefaultState(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, bool isEsriTool, string defaultOutputFormat)
		{
			// Publishes whatever element SetDefaultOutputFormat returns, without its parent.
			EventHelper.PublishElementChanged(new BralemexSchemaPrintService().SetDefaultOutputFormat(projectConfiguration, isEsriTool, defaultOutputFormat), projectConfiguration, eventAggregator);
		}

		private void CreateServiceIfNeeded(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, PrintTemplateWizardState state, string projectLanguage)
		{
			// A service is created only when the Esri print is used and no existing service was
			// chosen; for example, IsUseNoneEsriPrint false and IsUseExistingService false leads
			// to CreateService.
			if (state.IsUseNoneEsriPrint)
			{
				return;
			}

			if (state.IsUseExistingService)
			{
				return;
			}

			CreateService(eventAggregator, projectConfiguration, state, projectLanguage);
		}

		private void CreateService(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, PrintTemplateWizardState state, string projectLanguage)
		{
			// Builds the service tool from the wizard's selected URL, name, federation flag,
			// credentials and task names, passing the project language.
			var printTool = new BralemexSchemaPrintService().CreatePrintingToolService(
				projectConfiguration,
				state.SelectedPrintServiceUrl,
				state.SelectedPrintServiceName,
				state.SelectedPrintServiceIsFederated,
				state.SelectedPrintServiceUsername,
				state.SelectedPrintServicePassword,
				state.SelectedPrintServiceMapExportTask,
				state.SelectedPrintServiceGetLayoutTemplateInfoTask,
				projectLanguage);
			EventHelper.PublishElementAndParentChanged(printTool, projectConfiguration, eventAggregator);
		}

		private void SaveSettings(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, PrintTemplateWizardState state, string projectLanguage)
		{
			// XmlModel is read here without a null check, so projectConfiguration must not be
			// null, unlike in the other steps. Templates are read from the model rather than from
			// state, so the same values go to every template of the chosen kind.
			new BralemexSchemaPrintService().GetPrintTemplates(projectConfiguration.XmlModel, !state.IsUseNoneEsriPrint).ForEach(
				template =>
				{
					SaveTitle(projectConfiguration, template, state.Title, state.IsTitleChangeable, projectLanguage);
					SaveCreator(projectConfiguration, template, state.Creator, state.IsCreatorChangeable, projectLanguage);
					SaveOrganisation(projectConfiguration, template, state.Organisation, state.IsOrganisationChangeable, projectLanguage);
					SaveDisclaimer(projectConfiguration, template, state.Disclaimer, state.IsDisclaimerChangeable, projectLanguage);
					// Logo is the one setting passed without a changeable flag.
					SaveLogo(projectConfiguration, template, state.Logo, projectLanguage);
					SaveAddress(projectConfiguration, template, state.Address, state.IsAddressChangeable, projectLanguage);
					SaveCopyright(projectConfiguration, template, state.Copyright, state.IsCopyrightChangeable, projectLanguage);
					SaveAuthor(projectConfiguration, template, state.Author, state.IsAuthorChangeable, projectLanguage);
					// Each template is published with its parent after all eight values are set.
					EventHelper.PublishElementAndParentChanged(template, projectConfiguration, eventAggregator);
				});
		}

		/// <summary>
		/// Each of these wrappers passes the value, the nullable changeable flag and the language
		/// unchanged to a new BralemexSchemaPrintService.
		/// </summary>
		private void SaveAddress(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetAddress(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveLogo(IProjectConfiguration projectConfiguration, IXmlElement template, string value, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetLogo(projectConfiguration, template, value, projectLanguage);
		}

		private void SaveDisclaimer(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetDisclaimer(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveOrganisation(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetOrganisation(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveCreator(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetCreator(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveTitle(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetTitle(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveAuthor(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetAuthor(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}

		private void SaveCopyright(IProjectConfiguration projectConfiguration, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
		{
			new BralemexSchemaPrintService().SetCopyright(projectConfiguration, template, value, isChangeAble, projectLanguage);
		}
	}
}

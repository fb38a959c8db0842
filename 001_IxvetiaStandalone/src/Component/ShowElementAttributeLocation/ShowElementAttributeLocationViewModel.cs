/*
 * Searches a schema model for elements and attributes whose name, or one of their first two
 * annotations, contains the typed filter text, ignoring case, and shows the matches in two
 * observable lists. Setting FilterText starts Filter on a worker thread. Filter computes both
 * lists off the UI thread and then pushes them onto it through the dispatcher helper. A version
 * counter shared between the setter and Filter lets only the most recent run change the lists.
 * Reset must supply the model and configuration profile, since Filter leaves both lists empty
 * while no model is set.
 */
using System.Threading.Tasks;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ShowElementAttributeLocation.Model;
using Ixvetia.Standalone.Shared.Wizard;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XsdModel;
using Ixvetia.Globalisation.Settings;

namespace Ixvetia.Standalone.Component.ShowElementAttributeLocation{
	public class ShowElementAttributeLocationViewModel : Ixvetia.Standalone.Shared.Caliburn.GlobalisedScreen {

		private IXsdModelBase _Model;
		private Ixvetia.Shared.ConfigurationProfile _ConfigurationProfile;
		public ObservableCollection<ElementItem> Elements { get; } = new ObservableCollection<ElementItem>();
		public ObservableCollection<ElementItem> Attributes { get; } = new ObservableCollection<ElementItem>();

		private string _FilterText = "";
		/// <summary>
		/// Incremented on each FilterText change. A Filter run applies its results only if this
		/// still equals the value it read at start.
		/// </summary>
		private int _FilterVersion;
		public string FilterText {
			get{ return _FilterText; }
			set {
				_FilterText = value;
				NotifyOfPropertyChange(()=> FilterText);
				// Filtering runs on a worker thread so typing stays responsive; every change
				// starts a new run, and only the latest run may change the lists.
				System.Threading.Interlocked.Increment(ref _FilterVersion);
				System.Threading.Tasks.Task.Run(() => Filter());
			}
		}

		public void Reset(ConfigurationProfile configurationProfile, IXsdModelBase model) {
			FilterText = "";
			_Model = model;
			_ConfigurationProfile = configurationProfile;
		}

		public void Filter() {
			// Suppose "a" then "ab" are typed quickly. The run for "a" reads version 1, the setter
			// then moves it to 2, and the first run's UI updates are skipped at both checks.
			int version = System.Threading.Volatile.Read(ref _FilterVersion);
			DispatcherHelper.ExecuteOnUiThreadSupportTesting(()=> {
				// The lists are cleared at once, so stale matches vanish while the new search
				// runs.
				if(version != System.Threading.Volatile.Read(ref _FilterVersion)) {return;}
				Elements.Clear();
				Attributes.Clear();
			});
			// With no model or an empty filter, the lists stay cleared and nothing is searched.
			if(_Model == null || string.IsNullOrEmpty(FilterText)) {return;}
			List<ElementItem> elementItems = GetFilteredElements();
			List<AttributeItem> attributeItems = GetFilteredAttributes();
			DispatcherHelper.ExecuteOnUiThreadSupportTesting(()=> {
				// The version is checked again on the UI thread because a newer run may have
				// started while the matches were being computed.
				if(version != System.Threading.Volatile.Read(ref _FilterVersion)) {return;}
				Elements.Clear();
				Attributes.Clear();
				elementItems.ForEach(i => Elements.Add(i));
				attributeItems.ForEach(i => Attributes.Add(i));
			});
		}

		private List<ElementItem> GetFilteredElements() {
			// An element matches by its name, or by one of its first two app annotations. It must
			// have an ELEMENT_SYNXML entry first in its parent path. Matches sharing the same
			// display path are shown once.
			return _Model.GetAllElements()
				.Where(e => e.Name.ToLower().Contains(FilterText.ToLower()) 
				            || e.GetAnnotationsApp().Take(2).Any(a => (a.Content?.ToLower().Contains(FilterText.ToLower()) ?? false)))
				.Where(e => string.Equals(e.GetPathFromParent().FirstOrDefault().Name, BralemexSchemaConstants.ELEMENT_SYNXML))
				.Select(e => {
					return new ElementItem() {
						Path = e.GetPathWithSlashesAndEnglishGermanNames(_ConfigurationProfile.Language, name => string.Equals(name, BralemexSchemaConstants.ELEMENT_SYNXMLS) || string.Equals(name, BralemexSchemaConstants.ELEMENT_SYNXML)),
						AttributeToolTip = "Attr: " + string.Join(", " , e.Attributes.Select(x => x.GetName()))
					};
				}).DistinctBy(e => e.Path).ToList();
		}

		private List<AttributeItem> GetFilteredAttributes() {
			// Attributes are gathered from every element and filtered the same way, but by the
			// attribute's own name and annotations. The path comes from the owning schema element.
			return _Model.GetAllElements()
				.SelectMany(e => e.Attributes)
				.Where(e => e.GetName().ToLower().Contains(FilterText.ToLower()) 
					        || e.GetAnnotations().Take(2).Any(a => (a.Content?.ToLower().Contains(FilterText.ToLower()) ?? false)))
				.Where(e => string.Equals(e.SchemaElement.GetPathFromParent().FirstOrDefault().Name, BralemexSchemaConstants.ELEMENT_SYNXML))
				.Select(a => {
					// The attribute name uses the first documentation annotation unless the
					// profile language starts with the English two-letter code, in which case it
					// uses the second. The raw name is added in brackets. Duplicates are removed
					// by path plus this name, so one attribute name can appear under several
					// paths.
					return new AttributeItem() {
						Path = a.SchemaElement.GetPathWithSlashesAndEnglishGermanNames(_ConfigurationProfile.Language, name => string.Equals(name, BralemexSchemaConstants.ELEMENT_SYNXMLS) || string.Equals(name, BralemexSchemaConstants.ELEMENT_SYNXML)),
						AttributeToolTip = "Attr: " + string.Join(", " , a.SchemaElement.Attributes.Select(x => x.GetName())),
						AttributeName = (!_ConfigurationProfile.Language.StartsWith(GlobalisationSettings.TWO_LETTER_EN) ? a.GetAnnotationsByType(AnnotationNode.AnnotationType.Documentation).FirstOrDefault()?.Content : a.GetAnnotationsByType(AnnotationNode.AnnotationType.Documentation).Skip(1).FirstOrDefault()?.Content) + " (" + a.GetName() + ")"
					};
				}).DistinctBy(e => e.Path + e.AttributeName).ToList();
		}
	}
}

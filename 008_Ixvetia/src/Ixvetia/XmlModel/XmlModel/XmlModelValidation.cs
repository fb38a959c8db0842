/*
 * Runs schema validation through a new XmlValidator, filling either the model's own Errors and
 * Warnings or collections supplied by the caller. When both configuration objects are present, it
 * then sorts the custom validators' results into error and warning lists before calling the
 * caller's callback. It also copies children and attributes between elements, and releases the
 * document and event handlers on disposal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlModel.Validation;

namespace Ixvetia.XmlModel.XmlModel
{
	public partial class XmlModel
	{
		/// <summary>
		/// Default targets for validation results. Only the synchronous overload without
		/// collections and the asynchronous method fill them.
		/// </summary>
		public ObservableCollection<ValidationError> Errors { get; } = new ObservableCollection<ValidationError>();

		public ObservableCollection<ValidationError> Warnings { get; } = new ObservableCollection<ValidationError>();

		/// <summary>
		/// A single instance is shared by every validator this model creates, synchronous and
		/// asynchronous alike.
		/// </summary>
		private XmlValidator.LongWrapper keyIndexerSync = new XmlValidator.LongWrapper(0);

		/// <summary>
		/// The custom step runs only when both configuration and projectConfig are non-null. Each
		/// custom result goes to the errors list unless IsWarning is set, and only then is
		/// validationDoneCallback called.
		/// </summary>
		public async Task ValidateDocumentAgainstSchemaAsync(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig,IValidationErrorFactory factory, Action<List<ValidationError>, List<ValidationError>> validationDoneCallback)
		{
			await new XmlValidator(uiDispatcher, factory, XsdModel, this, Errors, Warnings, keyIndexerSync).ValidateDocumentAgainstSchemaAsync((re, wa) =>
			{
				if (configuration != null && projectConfig != null)
				{
					new BralemexXmlCustomValidator().Validators.ForEach(d =>
					{
						d.GetCustomErrorsAndWarnings(notificationService, configuration, projectConfig).ToList().ForEach(e =>
						{
							if (!e.IsWarning)
							{
								re.Add (e);
							}
							else
							{
								wa.Add (e);
							}
						});
					});
				}

				validationDoneCallback(re, wa);
			});
		}

		public void ValidateDocumentAgainstSchema(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory factory, Action<List<ValidationError>, List<ValidationError>> validationDoneCallback)
		{
			ValidateDocumentAgainstSchema(uiDispatcher, notificationService, configuration, projectConfig, factory, validationDoneCallback, Errors, Warnings);
		}

		/// <summary>
		/// This overload lets callers collect results separately. SaveAs uses it so a save check
		/// leaves the model's lists unchanged.
		/// </summary>
		public void ValidateDocumentAgainstSchema(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory factory, Action<List<ValidationError>, List<ValidationError>> validationDoneCallback,
			ObservableCollection<ValidationError> errors, ObservableCollection<ValidationError> warnings)
		{
		new XmlValidator(uiDispatcher, factory, XsdModel, this, errors, warnings, keyIndexerSync).ValidateDocumentAgainstSchema((re, wa) =>
			{

				if (configuration != null && projectConfig != null)
				{
					new BralemexXmlCustomValidator().Validators.ForEach(d =>
					{
						d.GetCustomErrorsAndWarnings(notificationService, configuration, projectConfig).ToList().ForEach(e =>
						{
							if (!e.IsWarning)
							{
								re.Add (e);
							}
							else
							{
								wa.Add (e);
							}
						});
					});
				}

				validationDoneCallback(re, wa);
			});
		}

		/// <summary>
		/// Adds the attributes and children from existing to target if possible.
		/// </summary>
		/// <param name="existingElement">Existing element.</param>
		/// <param name="newElement">New element.</param>
		public void AddAttributesAndChildrenFromExistingToTargetIfPossible(IXmlElement existingElement, IXmlElement newElement)
		{
			if (existingElement != null)
			{
				existingElement.Children.ForEach(e =>
				{
					var list = GetAddablePosition(newElement, null, true);

					if (list.ContainsKey(e.Name))
					{
						newElement.AddChildElement(e, list[e.Name]);
					}
				});

				existingElement.Attributes.ToList().ForEach(e => newElement.SetAttribute(e.Name, e.Value, false));
			}
		}

		#region IDisposable implementation

		private bool isDisposed;

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Runs only once. A recursive call also disposes XMLDocument through its IDisposable
		/// implementation. Both event handler delegates are cleared in either case, so subscribers
		/// stop receiving notifications.
		/// </summary>
		public void Dispose(bool recursive)
		{
			if (isDisposed)
			{
				return;
			}

			isDisposed = true;

			if (recursive)
			{
				((IDisposable)XMLDocument).Dispose();
			}

			errorsChangedCallback = null;
			elementChangedCallback = null;
		}
		#endregion
	}
}

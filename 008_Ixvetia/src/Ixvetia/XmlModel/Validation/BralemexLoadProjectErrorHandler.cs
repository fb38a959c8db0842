/*
 * Decides whether a schema validation error raised while loading a project is tolerated or
 * reported. TryHandleError wraps the exception in a ValidationError to read its error type and
 * arguments. It returns null for tolerated cases, and otherwise a localised message built from the
 * exception's line number and message.
 */
using System;
using System.Linq;
using System.Xml.Schema;
using log4net;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Validation
{
	public class BralemexLoadProjectErrorHandler
	{
		#region private
		readonly ILog _log = new DefaultLoggerAdapter<BralemexLoadProjectErrorHandler>();
		#endregion
		#region public

		public BralemexLoadProjectErrorHandler()
		{
		}

		/// <summary>
		/// A null result means the error is tolerated, either silently or after a logged warning; a
		/// non-null string is the text to report. The checks run in order, and the first matching
		/// rule returns.
		/// </summary>
		public string TryHandleError(XmlSchemaValidationException errorException)
		{
			ValidationError xsdError = new ValidationError(errorException);

			#region ignore
			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_InvalidElementContentExpecting)
			{
				return null;
			}

			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_UndeclaredAttribute)
			{
				return null;
			}

			// A missing required attribute is tolerated only when the first error argument equals
			// the layer-id mapping reference name; any other missing attribute falls through to
			// the reported message.
			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_MissRequiredAttribute && string.Equals(xsdError.ErrorArgs.FirstOrDefault(), BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING))
			{
				return null;
			}

			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_MissingKey)
			{
				return null;
			}

			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_InvalidElementContent)
			{
				// The ?? false means a null message never matches, so the warning is logged only
				// for a message that contains the constant.
				if (errorException.Message?.Contains(BralemexSchemaConstants.ERROR_MESSAGE_XSD_NO_TEXT_CHILD_ELEMENTS) ?? false)
				{
					_log.Warn(Environment.NewLine + string.Format(GlobalisationHelper.LocaliseString(Properties.ErrorMessages.ProjectSchemaSuccesfulLoadedWithErrors), errorException.LineNumber, UrlHelper.RemoveLastCharsFromIfExist(errorException.Message, Environment.NewLine)));
					return null;
				}
			}

			if (xsdError.ErrorType == XmlSchemaExceptionErrorType.Sch_UnresolvedKeyref)
			{
				if (errorException.Message?.Contains(BralemexSchemaConstants.ERROR_MESSAGE_XSD_NAME_BEGIN_WITH_) ?? false)
				{
					_log.Warn(Environment.NewLine + string.Format(GlobalisationHelper.LocaliseString(Properties.ErrorMessages.ProjectSchemaSuccesfulLoadedWithErrors), errorException.LineNumber, UrlHelper.RemoveLastCharsFromIfExist(errorException.Message, Environment.NewLine)));
					return null;
				}
			}

			#endregion
			// A null message is passed to the format as null instead of being trimmed.
			return string.Format(GlobalisationHelper.LocaliseString(Properties.ErrorMessages.ProjectSchemaSuccesfulLoadedWithErrors), errorException.LineNumber, errorException.Message == null ? null : UrlHelper.RemoveLastCharsFromIfExist(errorException.Message, Environment.NewLine));
		}
		#endregion
	}
}

/*
 * Builds ValidationError objects from schema validation exceptions, first forwarding each
 * exception to the callback given at construction; the schema argument is unused.
 */
using System;
using System.Xml.Schema;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.Validation
{
    public class BralemexValidationErrorCallbackFactory : IValidationErrorFactory
    {				
		public event Action<Exception> ErrorOccured;

		public BralemexValidationErrorCallbackFactory(Action<Exception> errorOccured)
		{
			ErrorOccured = errorOccured;
		}

		public ValidationError CreateValidationErrorByException(IXsdModelBase schema, XmlSchemaValidationException ex)
		{
			ErrorOccured?.Invoke(ex);
			return new ValidationError(ex);
		}
    }
}

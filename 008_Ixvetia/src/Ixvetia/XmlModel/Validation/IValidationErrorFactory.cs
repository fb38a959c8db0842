/*
 * Turns an XML schema validation exception into the program's ValidationError, given the XSD
 * model.
 */
using Ixvetia.XmlModel.XsdModel;
using System.Xml.Schema;

namespace Ixvetia.XmlModel.Validation
{
    public interface IValidationErrorFactory
    {
        ValidationError CreateValidationErrorByException(IXsdModelBase schema, XmlSchemaValidationException ex);
    }
}

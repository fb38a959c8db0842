using System;
using System.Xml.Schema;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Properties;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Validation
{
  /// <summary>
  /// Class to wrap XmlSchemaValidationExecption designed for warebench project.
  /// </summary>
  public class ValidationError
  {
    /// <summary>
    /// Indicates the error is a warning or not.
    /// </summary>
    private bool isWarning;

    /// <summary>
    /// Returns inner exception type.
    /// </summary>
    protected XmlSchemaValidationException xmlSchemaValidationException;

    /// <summary>
    /// Gets/sets warning or error state.
    /// </summary>
    public bool IsWarning
    {
      get
      {
        return isWarning;
      }
      set
      {
        isWarning = value;
      }
    }
    /// <summary>
    /// Message to display about the exception.
    /// </summary>
    private string _Message;
    /// <summary>
    /// Gets/sets display message.
    /// </summary>
    public string Message
    {
      get { return _Message; }
      set { _Message = value; }
    }
    /// <summary>
    /// Element attribute message to display about the exception.
    /// </summary>
    private string _ElementAttributeMessage;
    /// <summary>
    /// Gets/sets element/attribute display message.
    /// </summary>
    public string ElementAttributeMessage 
    { 
      get { return _ElementAttributeMessage; } 
      set { _ElementAttributeMessage = value; } 
    }
    /// <summary>
    /// Gets/sets Element.
    /// </summary>
    public IXmlElement Element { get; set; }
    /// <summary>
    /// Gets/sets AttributeName.
    /// </summary>
    public string AttributeName { get; set; }

    /// <summary>
    /// Category of the error.
    /// </summary>
    public CategoryType _Category = CategoryType.VALIDATION_ERROR_CATEGORY_GENERAL;
    /// <summary>
    /// Gets/sets the category of the error.
    /// </summary>
    public CategoryType Category
    {
      get { return _Category; }
      set { _Category = value; }
    }
    /// <summary>
    /// Gets the text of the error category of the validation error.
    /// <remarks>Only used for displaying purpose</remarks>
    /// </summary>
    public string CategoryText
    {
      get
      {
        // The enum name itself serves as the localisation key, so renaming a CategoryType member
        // changes the displayed text.
        return GlobalisationHelper.LocaliseString(Category.ToString(), null);
      }
    }

    /// <summary>
    /// Common function for building an error message string that contains an element and an attribute name.
    /// <remarks>The implementation do not consider element identification strings and is used in background</remarks>
    /// <param name="projectConfiguration">The data model</param>
    /// <param name="element">An element contained within model</param>
    /// <param name="projectLanguage">The language identifier of the this project</param>
    /// <returns>An element xml path string with it's project referenced node names</returns>
    /// </summary>
    public static string GenerateElementAttributeMessage(IProjectConfiguration projectConfiguration,
                                                         IXmlElement element, string projectLanguage)
    {
      return projectConfiguration.BralemexSchema.GenerateNodeNamePath(projectConfiguration, element, GlobalisationSettings.Instance.Language, projectLanguage, true);
    }

    /// <summary>
    /// Common function for building an error message string that contains an element and an attribute name.
    /// <remarks>The implementation do not consider element identification strings and is used in background</remarks>
    /// </summary>
    /// <param name="projectConfiguration">The data model</param>
    /// <param name="element">An element contained within model</param>
    /// <param name="attribute">An attributes name on given element</param>
    /// <param name="projectLanguage">The language identifier of the this project</param>
    /// <returns>An element/attribute string with it's project referenced node names</returns>
    public static string GenerateElementAttributeMessage(IProjectConfiguration projectConfiguration,
                                                  IXmlElement element, string attribute, string projectLanguage)
    {
      // Produces the element path, then the attribute separator, then the localised attribute
      // name.
      return GenerateElementAttributeMessage(projectConfiguration, element, projectLanguage) + Xml_Model.XML_ATTRIBUTE_SEPERATOR +
       projectConfiguration.BralemexSchema.GenerateNodeAttributeName(element, attribute, GlobalisationSettings.Instance.Language, false);
    }

    /// <summary>
    /// Setter for the underlying exception.
    /// </summary>
    /// <param name="ex">The underlying exception.</param>
    public ValidationError(XmlSchemaValidationException ex)
    {
      this.xmlSchemaValidationException = ex;
    }

    /// <summary>
    /// Default constructor for the class.
    /// </summary>
    public ValidationError()
    {
    }

    /// <summary>
    /// Get underlying exception error type.
    /// </summary>
    public XmlSchemaExceptionErrorType ErrorType
    {
      get
      {
        if (xmlSchemaValidationException == null)
        {
          return XmlSchemaExceptionErrorType.UNKNOWN;
        }
        // MessageAlias is a non-public member of XmlSchemaValidationException; it holds the
        // resource key of the failure, which is matched by name against this enum.
        var name = typeof(XmlSchemaValidationException).GetProperty("MessageAlias", 
          System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                        .GetValue(xmlSchemaValidationException) as string;
        // A linear scan over all enum names; an alias with no member of the same name yields
        // UNKNOWN, so enum member names must equal the framework keys exactly.
        foreach (XmlSchemaExceptionErrorType error in Enum.GetValues(typeof(XmlSchemaExceptionErrorType)))
        {
          if (Enum.GetName(typeof(XmlSchemaExceptionErrorType), error).Equals(name))
          {
            return error;
          }
        }
        return XmlSchemaExceptionErrorType.UNKNOWN;
      }
    }

    /// <summary>
    /// Get underlying error arguments as string
    /// </summary>
    public string[] ErrorArgs
    {
      get
      {
        if (xmlSchemaValidationException == null)
        {
          return new string[0];
        }
        // MessageArgs is non-public as well; callers check its Length before indexing, so the
        // arguments depend on each error type's format.
        return typeof(XmlSchemaValidationException).GetProperty("MessageArgs", 
          System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                    .GetValue(xmlSchemaValidationException) as string[];
      }
    }

    /// <summary>
    /// Get CSV header formatted string
    /// </summary>
    public static string CsvHeader
    {
      get
      {
        return GlobalisationHelper.LocaliseString(Xml_Model.Validation_Err_Csv_Message, null) + Xml_Model.COMA_SEPERATORL + 
          GlobalisationHelper.LocaliseString(Xml_Model.Validation_Err_Csv_Category, null) + Xml_Model.COMA_SEPERATORL +
          GlobalisationHelper.LocaliseString(Xml_Model.Validation_Err_Csv_Desc, null) + Xml_Model.COMA_SEPERATORL +
          GlobalisationHelper.LocaliseString(Xml_Model.Validation_Err_Csv_Element, null);
      }
    }

    /// <summary>
    /// Get CSV data formatted string
    /// </summary>
    public string CsvText
    {
      get
      {
        // Fields are joined by the separator; a field containing the separator, a quote or a line
        // break is quoted so the columns of that row stay aligned.
        return CsvField(IsWarning ? 
          GlobalisationHelper.LocaliseString(Xml_Model.Validation_Error_Warning, null) : 
          GlobalisationHelper.LocaliseString(Xml_Model.Validation_Error_Error, null)) + Xml_Model.COMA_SEPERATORL + 
          CsvField(CategoryText) + Xml_Model.COMA_SEPERATORL +
          CsvField(Message) + Xml_Model.COMA_SEPERATORL + CsvField(ElementAttributeMessage);
      }
    }

    /// <summary>
    /// Quotes a CSV field when it contains a separator, a quote or a line break.
    /// </summary>
    /// <param name="value">The field value.</param>
    /// <returns>The field as it is written to CSV.</returns>
    private static string CsvField(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }
      if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 && !value.Contains(Xml_Model.COMA_SEPERATORL))
      {
        return value;
      }
      return "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Represents whether validation error should be displayed on the UI.
    /// </summary>
    bool isDoNotShowNotification = false;

    /// <summary>
    /// Gets a value indicating whether validation error should be displayed on the UI.
    /// </summary>
    public bool IsDoNotShowNotification
    {
      get { return this.isDoNotShowNotification; }
      internal set { this.isDoNotShowNotification = value; }
    }
  }
}

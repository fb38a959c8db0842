/*
 * Turns validation findings into ValidationError objects that carry a category, a localised
 * message and a display path for the element and attribute involved. Missing-resource warnings are
 * built from a schema lookup of the resource element and reported against its parent. Schema
 * validation exceptions are read for their error type and arguments, and these choose one of four
 * branches that refine the category, target element, attribute name and message. Every path
 * renders node names through the project's schema, using the UI language and the project language.
 * Exception-based errors end by assigning the message and rebuilding the element/attribute display
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;
using XmlAttribute = System.Xml.XmlAttribute;
using XmlElement = System.Xml.XmlElement;

namespace Ixvetia.XmlModel.Validation
{
  /// <summary>
  /// Class to create custom validation error type instances.
  /// </summary>
  public class BralemexValidationErrorFactory : IValidationErrorFactory
  {
    /// <summary>
    /// Configuration from currently loaded project.
    /// </summary>
    private readonly IProjectConfiguration projectConfiguration;
    /// <summary>
    /// Current warebench configuration object.
    /// </summary>
    private readonly ConfigurationProfile config;


    /// <summary>
    /// Creates a new instance of factory.
    /// </summary>
    /// <param name="config">The configuration to use for the factory</param>
    /// <param name="projectConfiguration">Configuration of current opened project instance in warebench application.</param>
    public BralemexValidationErrorFactory(ConfigurationProfile config, IProjectConfiguration projectConfiguration)
    {
      // projectConfiguration supplies the schema and model used for naming and lookups. config
      // supplies ProjectLanguage for path rendering.
      this.config = config;
      this.projectConfiguration = projectConfiguration;
    }

    /// <summary>
    /// Creates a validation warning hat is caused by a missing resource bundle.
    /// </summary>
    /// <param name="schema">The schema from currently loaded resource file</param>
    /// <param name="element">The referencing resource element holding a missing resource reference</param>
    /// <param name="language">The missing language</param>
    /// <returns>An instance of ValidationError with pre-selected content regarding a missing resource reference</returns>
    public ValidationError CreateResourceValidationWarning(IXsdModelBase schema, IXmlElement element, string language)
    {
      // The category is fixed to missing resource here. The remaining fields depend on whether the
      // resource element has a parent.
      ValidationError error = new ValidationError
      {
        IsWarning = false, Category = CategoryType.VALIDATION_ERROR_CATEGORY_MISSING_RESOURCE
      };
      // The schema node must be found before anything is filled in. Otherwise an exception is
      // thrown instead of returning a partial error.
      SchemaElementNode schemaElement = schema.GetSchemaElementFromNode(element);
      if (schemaElement == null)
      {
         throw new Ixvetia.Shared.Exceptions.XmlSchemaException(string.Format(Properties.Xml_Model.Validation_Err_SchemaElemNotFound, this.GetType(),
          element.Name));
      }

      // The error points at the parent of the resource element, so the displayed path names the
      // element that holds the resource reference rather than the resource node itself.
      error.Element = element?.Parent;
      if (error?.Element != null)
      {
        // The display name comes from the schema node's annotation in the current UI language. It
        // is used both in the message and as the suffix of the path.
        string attributeName = this.projectConfiguration.BralemexSchema.GetNodeNameByAnnotation(schemaElement, GlobalisationSettings.Instance.Language);
        error.Message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_Resource, null), attributeName, language);
        // Builds the parent's node path, then the attribute separator, then the annotated display
        // name.
        error.ElementAttributeMessage = this.projectConfiguration.BralemexSchema.GenerateNodeNamePath(this.projectConfiguration, error.Element, GlobalisationSettings.Instance.Language, this.config.ProjectLanguage, true) +
         Properties.Xml_Model.XML_ATTRIBUTE_SEPERATOR + attributeName;
        error.AttributeName = schemaElement.Name;
      }
      else
      {
        // Without a parent, only a fallback message with the element name is produced; no path or
        // attribute name is set.
        error.Message = Properties.Xml_Model.Validation_Err_ResourceFound + element?.Name;
      }

      return error;
    }


    /// <summary>
    /// Provides a warning message that the maximum amount of possible resource warnings are reached.
    /// </summary>
    /// <param name="nr">The number of further warnings in total</param>
    /// <returns>An instance of ValidationError</returns>
    public ValidationError CreateMoreResourceValidationWarning(int nr)
    {
      // nr is the count of warnings left out, formatted into the localised text. No element is
      // set, so no path is shown.
      ValidationError error = new ValidationError
      {
        IsWarning = false, Category = CategoryType.VALIDATION_ERROR_CATEGORY_MISSING_RESOURCE,
        Message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_More_Resources, null), nr)
      };
      return error;
    }

    /// <summary>
    /// Creates a concrete validation error type instance from an instance of XmlSchemaValidationException.
    /// </summary>
    /// <param name="ex">The given XmlSchemaValidationException instance.</param>
    /// <returns>An instance of ValidationError</returns>
    public ValidationError CreateValidationErrorByException(IXsdModelBase schema, XmlSchemaValidationException ex)
    {
      // The constructor keeps the exception so that ErrorType and ErrorArgs can be read from it;
      // both are read once and reused below.
      ValidationError error = new ValidationError(ex);
      XmlSchemaExceptionErrorType errorType = error.ErrorType;
      var errorArgs = error.ErrorArgs;
      var message = ex.Message;
      // The source object decides what the error points at: an element directly, or an attribute's
      // owner element plus that attribute's name. Any other source, including null, raises
      // XmlSchemaException wrapping the original exception and its message.
      if (ex.SourceObject is XmlElement)
      {
        error.Element = (ex.SourceObject as XmlElement).WrapXmlElement();
      }
      else if (ex.SourceObject is XmlAttribute)
      {
        var attribute = (ex.SourceObject as XmlAttribute).WrapXmlAttribute();
        error.Element = attribute.OwnerElement;
        error.AttributeName = attribute.Name;
      }
      else
      {
        if (ex.SourceObject == null)
        {
          throw new System.Xml.Schema.XmlSchemaException(string.Format(Properties.Xml_Model.Validation_Err_OriginalMessageNotFound, message), ex);
        }
        throw new System.Xml.Schema.XmlSchemaException(string.Format(Properties.Xml_Model.Validation_Err_OriginalWrongFormatMessage, ex.SourceObject.GetType(), message), ex);
      }

      // schemaElement stays null when no element is known. This disables all four branches,
      // leaving the exception's own message.
      SchemaElementNode schemaElement = null;
      if (error.Element != null)
      {
        schemaElement = schema.GetSchemaElementFromNode(error.Element);
      }
      //process missing required attribute error
      if (errorType == XmlSchemaExceptionErrorType.Sch_MissRequiredAttribute && schemaElement != null && errorArgs.Length > 0)
      {
        // errorArgs[0] holds the missing attribute's name, matched against the schema's
        // attributes. If none matches, AttributeName keeps its earlier value.
        error.Category = CategoryType.VALIDATION_ERROR_CATEGORY_MISSING_ATTRIBUTE;
        var attribute = schemaElement.Attributes.Where(d => d.GetName().Equals(errorArgs[0])).FirstOrDefault();
        if (attribute != null)
        {
          error.AttributeName = attribute.GetName();
        }
        // The message is replaced with the localised "required attribute" text only when an
        // attribute name is known.
        if (error.Element != null && !string.IsNullOrEmpty(error.AttributeName))
        {
          message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_Required_attr, null), projectConfiguration.BralemexSchema.GenerateNodeAttributeName(error.Element, error.AttributeName, GlobalisationSettings.Instance.Language, false));
        }
      }
      //process incompleteness error (missing child)
      else if (errorType == XmlSchemaExceptionErrorType.Sch_IncompleteContentExpecting && error.Element != null && schemaElement != null && errorArgs.Length > 1)
      {
        // errorArgs[1] holds the expected child names as a quoted, comma-separated list.
        error.Category = CategoryType.VALIDATION_ERROR_CATEGORY_MISSING_CHILD;
        string childNames = string.Empty;
        // For example, "'a, b'" loses its quotes and splits into "a" and " b". Each part is
        // trimmed before being matched to a schema child by name.
        errorArgs[1].Trim(new char[] { '\'' }).Split(new char[] { ',' }).Distinct().ToList().ForEach(d =>
        {
          var childElement = schemaElement.ElementChildren.Where(s => s.Name.Equals(d.Trim())).FirstOrDefault();
          if (childElement != null && childElement.ElementChildren.Count(f => f.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)) == 0)//do not show resource child if it is only optional
          {
            // Each name is prefixed with the entry separator. The format step therefore trims
            // commas and then whitespace from both ends. If no child passes the filter, an empty
            // list is formatted.
            childNames += Properties.Xml_Model.ENTRY_SEPERATOR + projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, null, childElement, GlobalisationSettings.Instance.Language, this.config.ProjectLanguage);
          }
        });
        message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_Missing_chil, null), childNames.Trim(new char[] { ',' }).Trim());
      }
      //process unsolved reference error
      else if (errorType == XmlSchemaExceptionErrorType.Sch_UnresolvedKeyref && schemaElement != null && errorArgs.Length > 1)
      {
        // errorArgs[0] is the value that could not be resolved and errorArgs[1] is the key name.
        error.Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE;
        var value = errorArgs[0];
        //key name is used, not key reference name
        var keyName = errorArgs[1];
        List<Tuple<IXmlElement, string>> targets = new List<Tuple<IXmlElement, string>>();
        // For every keyref of the key, the schema's target references are resolved. Every model
        // element of the target schema node whose attribute equals the value is collected with
        // that attribute's name. The cost grows with the number of model elements scanned.
        foreach (var keyRef in schema.GetKeyRefsByKeyName(keyName))
        {
          foreach (var targetReference in schema.FindTargetReferenceForKey(keyRef, true))
          {
            foreach (var targetElement in this.projectConfiguration.XmlModel.GetElementsFromSchemaElement(targetReference.AttributeNodeBase.SchemaElement, null))
            {
              if (targetElement.GetAttribute(targetReference.AttributeNodeBase.GetName(), false).Equals(value))
              {
                targets.Add(new Tuple<IXmlElement, string>(targetElement, targetReference.AttributeNodeBase.GetName()));
              }
            }
          }
        }
        if (targets.Count > 0)
        {
          //target found
          var node = targets.FirstOrDefault(d => error.Element.IsTargetElementOrItsParentThis(d.Item1));
          // A target related to the original element through IsTargetElementOrItsParentThis is
          // preferred; otherwise the first target is used. Either way the error is re-pointed to
          // the referencing element and attribute.
          if (node != null)
          {
            error.Element = node.Item1;
            error.AttributeName = node.Item2;
          }
          else
          {
            error.Element = targets.FirstOrDefault().Item1;
            error.AttributeName = targets.FirstOrDefault().Item2;
          }
        }

        // When no target was found, an attribute name exists only if the source was an attribute.
        // Otherwise the exception text is kept.
        if (error.Element != null && !string.IsNullOrEmpty(error.AttributeName))
        {
          message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_Search_attr, null), projectConfiguration.BralemexSchema.GenerateNodeAttributeName(error.Element, error.AttributeName, GlobalisationSettings.Instance.Language, false), value);
        }
      }
      //process duplicate key error
      else if (errorType == XmlSchemaExceptionErrorType.Sch_DuplicateKey && schemaElement != null && errorArgs.Length > 1)
      {
        // errorArgs[1] is the constraint name. It is lowered here and compared against lowered
        // unique names, so matching ignores case.
        error.Category = CategoryType.VALIDATION_ERROR_CATEGORY_DUPLICATE_KEY;
        var uniqueKeyName = errorArgs[1].ToLower();
        if (error.Element != null)
        {
          // Takes the first schema attribute declaring a unique with that name, and that unique
          // itself.
          var attribute = schemaElement.Attributes.FirstOrDefault(d => d.Uniques.Any(u => u.Name.ToLower().Equals(uniqueKeyName)));
          UniqueNode key = attribute?.Uniques?.FirstOrDefault(d => d.Name.ToLower().Equals(uniqueKeyName));
          if (attribute != null && key != null)
          {
            message = string.Format(GlobalisationHelper.LocaliseString(Properties.Xml_Model.Validation_Err_Key_Violation, null), uniqueKeyName, projectConfiguration.BralemexSchema.GenerateNodeAttributeName(error.Element, attribute.GetName(), GlobalisationSettings.Instance.Language, false));
            // When the unique has annotations and one yields text in the UI language, that text is
            // appended to the message.
            if (key.Annotations.Count > 0)
            {
              var keyText = BralemexSchema.GetNodeNameByAnnotation(key.Annotations, GlobalisationSettings.Instance.Language, false);
              if (keyText != null)
              {
                message = string.Format(Properties.Xml_Model.Validation_Err_Key_Violation_key, message, keyText);
              }
            }

            // Setting the attribute name makes the final block render an element-plus-attribute
            // path.
            error.AttributeName = attribute.GetName();
            error.Message = string.Format(Properties.Xml_Model.Validation_Err_Key_Violation_extended, projectConfiguration.BralemexSchema.GenerateNodeNamePath(projectConfiguration, error.Element, GlobalisationSettings.Instance.Language,
             config.ProjectLanguage, true), message);
          }
        }
      }

      // Either the original exception text or the text built by a branch becomes the displayed
      // message.
      error.Message = message;
      //redraw element and attribute message when resolved error occured
      if (error.Element != null && !string.IsNullOrEmpty(error.AttributeName))
      {
        // An attribute name adds an attribute suffix to the path. An element alone gives just the
        // path, and with neither, ElementAttributeMessage stays unset.
        error.ElementAttributeMessage = ValidationError.GenerateElementAttributeMessage(this.projectConfiguration, error.Element, error.AttributeName, this.config.ProjectLanguage);
      }
      else if (error.Element != null)
      {
        error.ElementAttributeMessage = ValidationError.GenerateElementAttributeMessage(this.projectConfiguration, error.Element, this.config.ProjectLanguage);
      }

      return error;
    }
  }
}

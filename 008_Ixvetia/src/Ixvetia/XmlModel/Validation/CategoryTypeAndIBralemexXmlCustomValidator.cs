/*
 * Names the categories that a validation finding falls into. Error categories cover missing
 * children, attributes and resources, unresolved references, duplicate keys, map views and general
 * cases. Warning categories cover missing layers, fields, shape fields and indexes. A custom
 * validator returns extra errors and warnings for a project configuration, given a notification
 * service and a configuration profile.
 */
using Ixvetia.Shared;

using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.XsdModel;
using System.Collections.Generic;

namespace Ixvetia.XmlModel.Validation
{
    public enum CategoryType
    {
        VALIDATION_ERROR_CATEGORY_MISSING_CHILD,
        VALIDATION_ERROR_CATEGORY_GENERAL,
        VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
        VALIDATION_ERROR_CATEGORY_DUPLICATE_KEY,
        VALIDATION_ERROR_CATEGORY_MAPVIEW,
        VALIDATION_ERROR_CATEGORY_MISSING_ATTRIBUTE,
        VALIDATION_WARNING_CATEGORY_MISSING_LAYER,
        VALIDATION_WARNING_CATEGORY_MISSING_FIELD,
        VALIDATION_WARNING_CATEGORY_MISSING_FIELD_SHAPE,
        VALIDATION_ERROR_CATEGORY_MISSING_RESOURCE,
        VALIDATION_WARNING_CATEGORY_MISSING_INDEX,
    }

    public interface IBralemexXmlCustomValidator
    {
        IEnumerable<ValidationError>  GetCustomErrorsAndWarnings(Ixvetia.Shared.NotificationService.INotificationService notificationService, Ixvetia.Shared.ConfigurationProfile config, IProjectConfiguration projectConfig);
    }

}

/*
 * Declares one operation that reads WebOffice author profiles from a registry abstraction and
 * returns them as a list of import items.
 */
using System.Collections.Generic;
using Ixvetia.Shared.RegistryKey;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services
{
    public interface IWebOfficeAuthorRegistryImportService
    {
        List<WebOfficeAuthorImportItem> GetAllWebOfficeProfiles(IRegistry registry);
    }
}

/*
 * Two key configuration modes for an integration: CONCATENATED or SEPERATED.
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
  using System.ComponentModel;


  public enum KeyConfigurationTypeEnum
  {
    CONCATENATED,

    SEPERATED,
  }
}

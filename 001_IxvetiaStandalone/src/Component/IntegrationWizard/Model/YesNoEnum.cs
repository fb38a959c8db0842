/*
 * Two-valued choice for the integration wizard; YES is 0 and NO is 1.
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
  using System.ComponentModel;


  public enum YesNoEnum
  {
    YES,

    NO,
  }
}

/*
 * Two integration call types, GEOMAN_WIDGET (value 0) and DIRECT (value 1).
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model
{
  using System.ComponentModel;


  public enum CallTypeEnum
  {
    GEOMAN_WIDGET,

    DIRECT
  }
}

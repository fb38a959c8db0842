/*
 * Two stored-query link operators, OR and AND, each described by its own name.
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
  using System.ComponentModel;


  public enum LinkType
  {
    [Description("STOREDQUERY_LINK_TYPE_OR")]
    STOREDQUERY_LINK_TYPE_OR,

    [Description("STOREDQUERY_LINK_TYPE_AND")]
    STOREDQUERY_LINK_TYPE_AND
  }
}

/*
 * Seven stored-query condition operators; each Description attribute carries text identical to its
 * member name.
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
  using System.ComponentModel;


  public enum ConditionType
  {
    [Description("STOREDQUERY_SYN_EQUALS")]
    STOREDQUERY_SYN_EQUALS,

    [Description("STOREDQUERY_SYN_SMALLER")]
    STOREDQUERY_SYN_SMALLER,

    /// <summary>
    /// Negation is expressed by separate members, not a flag; only smaller and greater have negated
    /// forms.
    /// </summary>
    [Description("STOREDQUERY_SYN_SMALLER_NEGATED")]
    STOREDQUERY_SYN_SMALLER_NEGATED,

    [Description("STOREDQUERY_SYN_GREATER")]
    STOREDQUERY_SYN_GREATER,

    [Description("STOREDQUERY_SYN_GREATER_NEGATED")]
    STOREDQUERY_SYN_GREATER_NEGATED,

    [Description("STOREDQUERY_SYN_BETWEEN")]
    STOREDQUERY_SYN_BETWEEN,

    [Description("STOREDQUERY_SYN_LIKE")]
    STOREDQUERY_SYN_LIKE,
  }
}

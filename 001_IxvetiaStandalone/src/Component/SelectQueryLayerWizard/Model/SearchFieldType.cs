/*
 * Four stored-query search field kinds, each with a Description identical to its name.
 */
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
  using System.ComponentModel;


  public enum SearchFieldType
  {
    [Description("STOREDQUERY_SEARCHFIELD_TYPE_TEXT")]
    STOREDQUERY_SEARCHFIELD_TYPE_TEXT,

    [Description("STOREDQUERY_SEARCHFIELD_TYPE_CHOICE")]
    STOREDQUERY_SEARCHFIELD_TYPE_CHOICE,

    /// <summary>
    /// The extended and auto variants use the CHOISE form in both name and description.
    /// </summary>
    [Description("STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_EXTENDED")]
    STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_EXTENDED,

    [Description("STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO")]
    STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO
  }
}

/*
 * Four kinds of right-hand view for the project tree view model.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
  using Ixvetia.Shared;

  public enum TreeViewModelRightViewType
  {
    ATTRIBUTE_VIEW,

    TOC_FROM_SERVICE_VIEW,

    ELEMENT_NOT_VALID_VIEW,

    ADD_ARCGIS_SERVICE_BY_WIZARD,
  }
}

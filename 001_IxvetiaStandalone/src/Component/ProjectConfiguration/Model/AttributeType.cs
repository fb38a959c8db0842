/*
 * Eight attribute kinds: fixed value, string, timestamp, popup options and four filters.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Model
{
  public enum AttributeType
  {
    FixedValue,

    String,

    StringFilter,

    KeyFilter,

    ColourFilter,

    TimeStamp,

    CoordFilter,

    PopupOptions,
  }
}

namespace Ixvetia.Shared.Converter
{
    /// <summary>
    /// Colours are written as text "#RRGGBB"; RESTRICTION_PATTERN_COLOUR is the XSD pattern of
    /// that text, which marks colour attributes in the project schema.
    /// </summary>
    public class ColourToStringConverter
    {
        public static readonly string RESTRICTION_PATTERN_COLOUR = "#[0-9a-fA-F]{6}";
    }
}

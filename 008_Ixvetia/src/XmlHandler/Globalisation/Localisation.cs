// The first commit hides these strings: its code calls this holder, but the holder is not part of it and the values
// are not in the source. Nothing is decoded here; For answers its key in place of the value.
namespace XmlHandler.Globalisation
{
    public static class Localisation
    {
        public static string For(string key) => key;
    }
}

namespace bralemex.UserMgmt
{
    // Constants shared by the SQL connectors.
    internal static class Globals
    {
        // length of a GUID written as text with hyphens (column ID and every *_ID column)
        internal const int sqlUUID_LengthString = 36;
    }
}

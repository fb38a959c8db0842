// Stand-in: holders of the arithmetic error code from the product's support code, which is not
// part of the source. Ixvetia.Shared XmlSchemaException.InitException assigns the code to them.

public static class SessionSettings
{
    public static class Strings
    {
        public static string ArithmeticErrorIdentifier;
    }
}

public static class ClassGzPrecision
{
    public static string ArithmeticErrorIdentifier;
}

public static class ClassHgUmrechnung
{
    public static string ArithmeticErrorIdentifier;
}

namespace Support
{
    public static class ClassAiWarnung
    {
        public static string ArithmeticErrorIdentifier;
    }
}

namespace Ixvetia.Shared
{
    /// <summary>
    /// Localisation keys of shared messages; each value is its own name, the key in the
    /// Globalisation texts (pass it to GlobalisationHelper.LocaliseString).
    /// </summary>
    public static class StringResources
    {
        public const string ConfigurationFileCouldNotBeFound = nameof(ConfigurationFileCouldNotBeFound);
        public const string ConfigurationFileCouldNotBeParsed = nameof(ConfigurationFileCouldNotBeParsed);
        public const string WorkingFolderHasUnencryptedPassword = nameof(WorkingFolderHasUnencryptedPassword);
        public const string WorkingFolderHasUserConflict = nameof(WorkingFolderHasUserConflict);
    }
}

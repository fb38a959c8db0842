namespace Ixvetia.Standalone.Shared
{
    /// <summary>
    /// Texts and localisation keys of the portal web map page (Wizard/Portal). Members passed to
    /// LocaliseString hold their own name, the key in Ixvetia.Globalisation's Txt.resx.
    /// </summary>
    internal static class StringRes
    {
        internal const string Dlg_ErrorTemplate = nameof(Dlg_ErrorTemplate);

        internal const string Dlg_WarningTemplate = nameof(Dlg_WarningTemplate);

        internal const string Dlg_LayersEmpty = nameof(Dlg_LayersEmpty);

        internal const string Dlg_Label_ErrorOpening_Colon = " Error while opening: ";

        /// <summary>Joins the parts of a layer's path.</summary>
        internal const string Sys_SplitChar = "/";
    }
}

namespace Ixvetia.Standalone.Shared.Wgt.Properties
{
    /// <summary>
    /// Texts and localisation keys of the wizard framework (WizardViewModel). Members passed to
    /// LocaliseString hold their own name, the key in Ixvetia.Globalisation's Txt.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>{0}: wizard type.</summary>
        internal const string EventAggregatorIsNull = "{0}: no event aggregator was injected, so the wizard does not react to project events.";

        /// <summary>{0}: wizard type.</summary>
        internal const string NotAllAddWizardPagesAreImplemented = "{0}: the wizard has no pages; AddPages must add at least one page.";

        internal const string PageOpenedAgain = nameof(PageOpenedAgain);

        internal const string PageIsReopenedAgainInformYourSelf = nameof(PageIsReopenedAgainInformYourSelf);

        internal const string WizardAreFinished = nameof(WizardAreFinished);
    }
}

/*
 * Holds one group of tool names inside a ribbon and, once BaseRibbonSet has wired it, the matching
 * Tool objects in the same order.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    using System.Collections.Generic;

    public class RibbonSection : RibbonTranslation
    {
        /// <summary>
        /// Starts empty; BaseRibbonSet.WireSection appends one entry per name in RibbonToolNames.
        /// </summary>
        private readonly List<Tool> _ribbonTools = new List<Tool>();

        private List<string> _ribbonToolNames;
        public List<string> RibbonToolNames
        {
            get
            {
                return this._ribbonToolNames;
            }
            private set
            {
                this._ribbonToolNames = value;
            }
        }

        public List<Tool> RibbonTools
        {
            get
            {
                return this._ribbonTools;
            }
        }

        /// <summary>
        /// Leaves every translation null; RibbonSetStartCreateProject uses this form for the
        /// sections of all ribbons after the first.
        /// </summary>
        public RibbonSection(List<string> ribbonToolNames)
        {
            this.RibbonToolNames = ribbonToolNames;
        }

        /// <summary>
        /// Stores the name list by reference; changing that list after the owning set is built does
        /// not alter RibbonTools, which is filled once during construction.
        /// </summary>
        public RibbonSection(List<string> ribbonToolNames,
            string translationDE, string translationEN, string translationFR, string translationSK, string translationES, string translationRO, string translationRU, string translationIT, string translationTR, string translationHU, string translationAR)
        {
            this.RibbonToolNames = ribbonToolNames;
            this.TranslationDE = translationDE;
            this.TranslationEN = translationEN;
            this.TranslationFR = translationFR;
            this.TranslationSK = translationSK;
            this.TranslationES = translationES;
            this.TranslationRO = translationRO;
            this.TranslationRU = translationRU;
            this.TranslationIT = translationIT;
            this.TranslationTR = translationTR;
            this.TranslationHU = translationHU;
            this.TranslationAR = translationAR;
        }
    }
}

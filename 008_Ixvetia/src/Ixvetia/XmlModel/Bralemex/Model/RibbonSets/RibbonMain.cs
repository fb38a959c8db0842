/*
 * Describes one top-level ribbon entry: its sections plus the eleven translation strings it
 * inherits from RibbonTranslation.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    using System.Collections.Generic;

    public class RibbonMain : RibbonTranslation
    {
        /// <summary>
        /// The empty list from this initializer is replaced in the constructor, so Sections returns
        /// the caller's list itself; passing null makes BaseRibbonSet.WireRibbon throw.
        /// </summary>
        private readonly List<RibbonSection> _sections = new List<RibbonSection>();
        public List<RibbonSection> Sections
        {
            get
            {
                return this._sections;
            }
        }

        /// <summary>
        /// The eleven strings are positional and all of type string, so a call site that swaps two
        /// of them still compiles.
        /// </summary>
        public RibbonMain(List<RibbonSection> ribbonSections,
            string translationDE, string translationEN, string translationFR, string translationSK, string translationES, string translationRO, string translationRU, string translationIT, string translationTR, string translationHU, string translationAR)
        {
            this._sections = ribbonSections;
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

/*
 * Builds a ribbon model: a subclass supplies tool names and a list of ribbons, and construction
 * turns each name into a Tool, then links every section of every ribbon to those Tool objects by
 * name. All of this runs once, inside the constructor, so Tools and each section's RibbonTools are
 * filled as soon as a set exists. Sections that list the same name share one Tool instance.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class BaseRibbonSet
    {
        private readonly List<Tool> _tools = new List<Tool>();

        /// <summary>
        /// Read once by the base constructor, before any derived constructor body has run, so an
        /// override must not rely on fields that the derived class sets.
        /// </summary>
        protected abstract List<string> ToolNames { get; }
        public List<Tool> Tools
        {
            get
            {
                return this._tools;
            }
        }

        private List<RibbonMain> _ribbons;
        public List<RibbonMain> Ribbons
        {
            get
            {
                return this._ribbons;
            }
            private set
            {
                this._ribbons = value;
            }
        }

        public BaseRibbonSet(List<RibbonMain> ribbons)
        {
            this.Ribbons = ribbons;

            // Tools must be filled before wiring, because WireSection looks names up in Tools;
            // reversing these two steps would leave every section holding only nulls.
            this.ToolNames.ForEach(this.AddTool);

            // Wire the ribbon sections to the tools
            this.Ribbons.ForEach(this.WireRibbon);
        }

        private void AddTool(string toolName)
        {
            this.Tools.Add(new Tool() { Name = toolName });
        }

        private void WireRibbon(RibbonMain ribbonMain)
        {
            ribbonMain.Sections.ForEach(this.WireSection);
        }

        private void WireSection(RibbonSection ribbonSection)
        {
            // The lookup is ordinal and case-sensitive and takes the first match; a name with no
            // tool adds null, so RibbonTools stays index-aligned with RibbonToolNames.
            ribbonSection.RibbonToolNames.ForEach(delegate(string ribbonToolName)
                                                  {
                                                      ribbonSection.RibbonTools.Add(
                                                          this.Tools.FirstOrDefault(delegate(Tool t)
                                                                                    {
                                                                                        return string.Equals(
                                                                                            t.Name,
                                                                                            ribbonToolName); }));
                                                  });
        }
    }
}

/*
 * Defines one fixed ribbon set: a hard-coded list of five top-level ribbons, each with sections of
 * tool names taken from BralemexSchemaConstants, plus the full list of tool names. Construction
 * passes the ribbon list to BaseRibbonSet, which reads ToolNames to create one Tool per name and
 * then links each section's names to those tools. Only the first ribbon has translated sections;
 * the sections of the other four use the one-argument RibbonSection constructor and keep null
 * translations. Every ribbon itself receives eleven translation strings.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.RibbonSets
{
    using System.Collections.Generic;

    /// <summary>
    /// Five ribbons are built in this order: one with three sections (ZOOMIN, ZOOMOUT, PAN;
    /// SELECT_RECTANGLE, SELECT_CLEAR, IDENTIFY_LAYER; SEARCH_TOOL_PRINT, EMAILMAP), one with a
    /// single section of ZOOMIN, ZOOMOUT, PAN, ZOOMLAST and ZOOMFULL, a Select ribbon with two
    /// one-name sections, a Measure ribbon with three sections (MARKUP and the three MEASURE names,
    /// then SELECT_CLEAR, then EMAILMAP), and a Print ribbon with one section holding
    /// SEARCH_TOOL_PRINT and MAPEXPORT. Sections that repeat a name, such as SELECT_CLEAR in three
    /// ribbons, all point to one shared Tool.
    /// </summary>
    public class RibbonSetStartCreateProject : BaseRibbonSet
    {
        /// <summary>
        /// Translations come only from PayloadDecoder calls, eleven per ribbon or translated
        /// section, in the parameter order of the RibbonMain and RibbonSection constructors. The
        /// second ribbon repeats the calls of the first ribbon's first section (jA three times,
        /// then ja through jE), the Select ribbon those of its second section and the Print ribbon
        /// those of its third, while the first ribbon starts its own sequence with jp twice and the
        /// Measure ribbon with ju. The body is empty because the base constructor stores the list,
        /// creates the tools and wires every section before it returns.
        /// </summary>
        public RibbonSetStartCreateProject()
            :base(new List<RibbonMain>
                  {
                        new RibbonMain(
                        new List<RibbonSection>
                        {
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_ZOOMIN,
                                    BralemexSchemaConstants.ELEMENT_TOOL_ZOOMOUT,
                                    BralemexSchemaConstants.ELEMENT_TOOL_PAN
                                }, 
                                Payloads.PayloadDecoder.jA(), 
                                Payloads.PayloadDecoder.jA(),
                                Payloads.PayloadDecoder.jA(), 
                                Payloads.PayloadDecoder.ja(), 
                                Payloads.PayloadDecoder.jB(), 
                                Payloads.PayloadDecoder.jb(), 
                                Payloads.PayloadDecoder.jC(), 
                                Payloads.PayloadDecoder.jc(), 
                                Payloads.PayloadDecoder.jD(), 
                                Payloads.PayloadDecoder.jd(), 
                                Payloads.PayloadDecoder.jE()),
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_SELECT_RECTANGLE,
                                    BralemexSchemaConstants.ELEMENT_TOOL_SELECT_CLEAR,
                                    BralemexSchemaConstants.ELEMENT_TOOL_IDENTIFY_LAYER
                                },
                                Payloads.PayloadDecoder.je(), 
                                Payloads.PayloadDecoder.jF(),
                                Payloads.PayloadDecoder.jf(), 
                                Payloads.PayloadDecoder.jG(), 
                                Payloads.PayloadDecoder.jg(), 
                                Payloads.PayloadDecoder.jH(), 
                                Payloads.PayloadDecoder.jh(), 
                                Payloads.PayloadDecoder.jI(), 
                                Payloads.PayloadDecoder.ji(), 
                                Payloads.PayloadDecoder.jJ(), 
                                Payloads.PayloadDecoder.jj()),
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_PRINT,
                                    BralemexSchemaConstants.ELEMENT_TOOL_EMAILMAP
                                },
                                Payloads.PayloadDecoder.jK(), 
                                Payloads.PayloadDecoder.jk(),
                                Payloads.PayloadDecoder.jL(), 
                                Payloads.PayloadDecoder.jl(), 
                                Payloads.PayloadDecoder.jM(), 
                                Payloads.PayloadDecoder.jm(), 
                                Payloads.PayloadDecoder.jN(), 
                                Payloads.PayloadDecoder.jn(), 
                                Payloads.PayloadDecoder.jO(), 
                                Payloads.PayloadDecoder.jo(), 
                                Payloads.PayloadDecoder.jP())
                        },
                            Payloads.PayloadDecoder.jp(), 
                            Payloads.PayloadDecoder.jp(),
                            Payloads.PayloadDecoder.jQ(), 
                            Payloads.PayloadDecoder.jq(),
                            Payloads.PayloadDecoder.jR(), 
                            Payloads.PayloadDecoder.jr(), 
                            Payloads.PayloadDecoder.jS(), 
                            Payloads.PayloadDecoder.js(), 
                            Payloads.PayloadDecoder.jT(), 
                            Payloads.PayloadDecoder.jt(), 
                            Payloads.PayloadDecoder.jU()),
                        new RibbonMain(
                        new List<RibbonSection>
                        {
                            new RibbonSection(
                            new List<string>
                            {
                                BralemexSchemaConstants.ELEMENT_TOOL_ZOOMIN,
                                BralemexSchemaConstants.ELEMENT_TOOL_ZOOMOUT,
                                BralemexSchemaConstants.ELEMENT_TOOL_PAN,
                                BralemexSchemaConstants.ELEMENT_TOOL_ZOOMLAST,
                                BralemexSchemaConstants.ELEMENT_TOOL_ZOOMFULL
                            })
                        },
                            Payloads.PayloadDecoder.jA(), 
                            Payloads.PayloadDecoder.jA(),
                            Payloads.PayloadDecoder.jA(), 
                            Payloads.PayloadDecoder.ja(), 
                            Payloads.PayloadDecoder.jB(), 
                            Payloads.PayloadDecoder.jb(), 
                            Payloads.PayloadDecoder.jC(), 
                            Payloads.PayloadDecoder.jc(), 
                            Payloads.PayloadDecoder.jD(), 
                            Payloads.PayloadDecoder.jd(), 
                            Payloads.PayloadDecoder.jE()),
                  
                        // Select
                        new RibbonMain(
                        new List<RibbonSection>
                        {
                            new RibbonSection (
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_SELECT_RECTANGLE
                                }),
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_SELECT_CLEAR
                                })
                        },
                            Payloads.PayloadDecoder.je(), 
                            Payloads.PayloadDecoder.jF(),
                            Payloads.PayloadDecoder.jf(), 
                            Payloads.PayloadDecoder.jG(), 
                            Payloads.PayloadDecoder.jg(), 
                            Payloads.PayloadDecoder.jH(), 
                            Payloads.PayloadDecoder.jh(), 
                            Payloads.PayloadDecoder.jI(), 
                            Payloads.PayloadDecoder.ji(), 
                            Payloads.PayloadDecoder.jJ(), 
                            Payloads.PayloadDecoder.jj()),
                  
                        // Measure
                         new RibbonMain(
                        new List<RibbonSection>
                        {
                            new RibbonSection (
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_MARKUP,
                                    BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_AREA,
                                    BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_LINE,
                                    BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_POINT
                                }),
                            new RibbonSection (
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_SELECT_CLEAR
                                }),
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_TOOL_EMAILMAP
                                })
                        },
                            Payloads.PayloadDecoder.ju(), 
                            Payloads.PayloadDecoder.jV(),
                            Payloads.PayloadDecoder.jv(), 
                            Payloads.PayloadDecoder.jW(), 
                            Payloads.PayloadDecoder.jw(), 
                            Payloads.PayloadDecoder.jX(), 
                            Payloads.PayloadDecoder.jx(), 
                            Payloads.PayloadDecoder.jY(), 
                            Payloads.PayloadDecoder.jy(), 
                            Payloads.PayloadDecoder.jZ(), 
                            Payloads.PayloadDecoder.jz()),
                      
                        // Print
                        new RibbonMain(
                        new List<RibbonSection>
                        {
                            new RibbonSection(
                                new List<string>
                                {
                                    BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_PRINT,
                                    BralemexSchemaConstants.ELEMENT_TOOL_MAPEXPORT
                                })
                        },
                            Payloads.PayloadDecoder.jK(), 
                            Payloads.PayloadDecoder.jk(),
                            Payloads.PayloadDecoder.jL(), 
                            Payloads.PayloadDecoder.jl(), 
                            Payloads.PayloadDecoder.jM(), 
                            Payloads.PayloadDecoder.jm(), 
                            Payloads.PayloadDecoder.jN(), 
                            Payloads.PayloadDecoder.jn(), 
                            Payloads.PayloadDecoder.jO(), 
                            Payloads.PayloadDecoder.jo(), 
                            Payloads.PayloadDecoder.jP()),

                  })
        {   }

        /// <summary>
        /// Holds eighteen names: five zoom and pan tools, three selection and identify tools, four
        /// measure and markup tools, and six further tools. FAVORITES, HELP and IDENTIFY_MAPTIP are
        /// used by no section, so they end up in Tools but in no RibbonTools list. Any name that a
        /// section uses must be listed here, or the base lookup finds nothing and that section gets
        /// a null entry at the name's position.
        /// </summary>
        protected override List<string> ToolNames
        {
            // Builds a new list on each read, so a caller that changes the returned list cannot
            // affect a later read. The base constructor reads it once while this object is still
            // being constructed, which works because the getter uses no instance fields.
            get
            {
                // The order here becomes the order of the base Tools list, for example ZOOMIN at
                // index 0 and IDENTIFY_MAPTIP at index 17. A duplicate entry would add a second
                // Tool with the same name that no section could reach, since the lookup takes the
                // first match.
                List<string> toolNames = new List<string>
                {
                      BralemexSchemaConstants.ELEMENT_TOOL_ZOOMIN,
                      BralemexSchemaConstants.ELEMENT_TOOL_ZOOMOUT,
                      BralemexSchemaConstants.ELEMENT_TOOL_PAN,
                      BralemexSchemaConstants.ELEMENT_TOOL_ZOOMLAST,
                      BralemexSchemaConstants.ELEMENT_TOOL_ZOOMFULL,
           
                      BralemexSchemaConstants.ELEMENT_TOOL_SELECT_RECTANGLE,
                      BralemexSchemaConstants.ELEMENT_TOOL_SELECT_CLEAR,
                      BralemexSchemaConstants.ELEMENT_TOOL_IDENTIFY_LAYER,
          
                      BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_POINT,
                      BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_LINE,
                      BralemexSchemaConstants.ELEMENT_TOOL_MEASURE_AREA,
                      BralemexSchemaConstants.ELEMENT_TOOL_MARKUP,
          
                      BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_PRINT,
                      BralemexSchemaConstants.ELEMENT_TOOL_MAPEXPORT,
                      BralemexSchemaConstants.ELEMENT_TOOL_FAVORITES,
                      BralemexSchemaConstants.ELEMENT_TOOL_EMAILMAP,
                      BralemexSchemaConstants.ELEMENT_TOOL_HELP,
                      BralemexSchemaConstants.ELEMENT_TOOL_IDENTIFY_MAPTIP
                  };
                // Returned as built, with no sorting or duplicate removal, so AddTool receives the
                // names in exactly the order written above.
                return toolNames;
            }
        }
    }
}

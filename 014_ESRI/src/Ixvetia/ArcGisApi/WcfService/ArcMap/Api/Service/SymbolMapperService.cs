/*
 * Turns a marker, line or fill symbol into a short string array of its sizes and RGB colors, with
 * each color written as "R,G,B".
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service
{
    public class SymbolMapperService
    {
        /// <summary>
        /// Returns null for a null symbol, for a symbol that is none of the three kinds, and when a
        /// needed color is not an IRgbColor. The casts are checked in the order marker, line, fill,
        /// so a symbol implementing several of them takes the first matching branch.
        /// </summary>
        public string[] GetSymbolStrings(ISymbol symSelection)
        {
            if (symSelection == null)
            {
                return null;
            }
            string[] str = null;
            IMarkerSymbol pMarkerSymbol = symSelection as IMarkerSymbol;
            ILineSymbol pLineSymbol = symSelection as ILineSymbol;
            IFillSymbol pFillSymbol = symSelection as IFillSymbol;
            if (pMarkerSymbol != null)
            {
                double angle = pMarkerSymbol.Angle;
                double size = pMarkerSymbol.Size;
                IRgbColor markerColor = pMarkerSymbol.Color as IRgbColor;

                if (markerColor != null)
                {
                    // Example: angle 0, size 8 and pure red give ["0", "8", "255,0,0"];
                    // double.ToString follows the current culture, so 8.5 may come out as "8,5".
                    str = new string[] { angle.ToString(), size.ToString(),
                                        markerColor.Red  + "," + markerColor.Green + "," + markerColor.Blue };
                }
            }
            else if (pLineSymbol != null)
            {
                double width = pLineSymbol.Width;
                IRgbColor lineColor = pLineSymbol.Color as IRgbColor;

                if (lineColor != null)
                {
                    str = new string[] { width.ToString(), 
                                        lineColor.Red  + "," + lineColor.Green + "," + lineColor.Blue };
                }

            }
            else if (pFillSymbol != null)
            {
                double outWidth = pFillSymbol.Outline.Width;
                IRgbColor fillColor = pFillSymbol.Color as IRgbColor;
                IRgbColor outColor = pFillSymbol.Outline.Color as IRgbColor;

                if (fillColor != null && outColor != null)
                {
                    // Unlike in the other branches, the width comes last here: fill color, outline
                    // color, then outline width.
                    str = new string[] { fillColor.Red + "," + fillColor.Green + "," + fillColor.Blue ,
                                        outColor.Red  + "," + outColor.Green + "," + outColor.Blue ,
                                        outWidth.ToString()};
                }

            }
            return str;
        }
    }
}

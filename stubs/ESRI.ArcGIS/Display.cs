// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Display), which no registry serves.
// Only the members this project calls.
namespace ESRI.ArcGIS.Display
{
    public interface IDisplayTransformation
    {
    }

    public interface IDisplayTransformationScales
    {
        int UserScaleCount { get; }
        double GetUserScale(int Index);
    }

    public interface IScreenDisplay
    {
        IDisplayTransformation DisplayTransformation { get; }
    }

    /// <summary>
    /// RGB here, and the channels of IRgbColor, are read-only; ArcObjects lets them be set.
    /// </summary>
    public interface IColor
    {
        int RGB { get; }
    }

    public interface IRgbColor : IColor
    {
        int Red { get; }
        int Green { get; }
        int Blue { get; }
    }

    public interface ISymbol
    {
    }

    public interface IMarkerSymbol
    {
        double Angle { get; }
        double Size { get; }
        IColor Color { get; }
    }

    public interface ILineSymbol
    {
        double Width { get; }
        IColor Color { get; }
    }

    public interface IFillSymbol
    {
        IColor Color { get; }
        ILineSymbol Outline { get; }
    }
}

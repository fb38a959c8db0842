namespace Ixvetia.Shared.Helper.BubbleScrollEventExtension
{
    /// <summary>
    /// Marks models whose views pass mouse-wheel scrolling on to the parent.
    /// </summary>
    public interface IBubbleScrollEventOverwriter
    {
    }
}

/*
 * Lists nine notification positions with explicit values 0 to 8; Center is 8, not the middle
 * entry.
 */
namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public enum NotificationPosition
    {
        TopLeft = 0,
        TopRight = 1,
        TopCenter = 2,
        BottomLeft = 3,
        BottomRight = 4,
        BottomCenter = 5,
        CenterLeft = 6,
        CenterRight = 7,
        Center = 8
    }
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
    /// <summary>
    /// Tooltips of the preset-service menu entries: the thumbnail named by a style (or image) resource key,
    /// built once per key on the UI thread and reused.
    /// </summary>
    public static class MenuItemImageTooltipHelper
    {
        private static readonly Dictionary<string, object> _ToolTips = new Dictionary<string, object>();

        public static object GetToolTipFromStyle(string style)
        {
            if (string.IsNullOrEmpty(style))
            {
                return null;
            }
            lock (_ToolTips)
            {
                if (_ToolTips.TryGetValue(style, out var toolTip))
                {
                    return toolTip;
                }
                var resource = Application.Current?.TryFindResource(style);
                toolTip = resource is Style thumbnailStyle ? new ToolTip { Style = thumbnailStyle }
                    : resource is ImageSource thumbnail ? new ToolTip { Content = new Image { Source = thumbnail } }
                    : null;
                _ToolTips[style] = toolTip;
                return toolTip;
            }
        }
    }
}

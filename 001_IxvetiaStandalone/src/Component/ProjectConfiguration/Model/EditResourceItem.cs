/*
 * A Caliburn.Micro screen holding a text and its language, whose change notifications are raised
 * only through UpdateItem.
 */
using Caliburn.Micro;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Model
{
    public class EditResourceItem : Screen
    {
        public string Text { get; set; }
        public string Language { get; set; }

        public EditResourceItem()
        {

        }

        public void UpdateItem()
        {
            NotifyOfPropertyChange(() => Text);
            NotifyOfPropertyChange(() => Language);
        }
    }
}

using System.ComponentModel;

namespace Ixvetia.Shared.Helper
{
    /// <summary>
    /// Base of model elements that tell bindings about changed properties.
    /// </summary>
    public abstract class NotifyPropertyChangedModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.ComponentModel;

namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged by name.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

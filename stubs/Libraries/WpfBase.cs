// Stand-in for the maker's Teltonika.WPF.Base library (not served by any registry): the change-notifying
// base class of the XML models.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Teltonika.WPF.Base;

public abstract class Model : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }
}

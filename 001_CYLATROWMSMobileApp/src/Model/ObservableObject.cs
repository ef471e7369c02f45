using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Base of the bindable models: raises PropertyChanged when Set changes a value.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged; an equal value changes nothing and returns
        /// false.
        /// </summary>
        protected bool Set<T>(ref T field, T value, bool broadcast = false, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}

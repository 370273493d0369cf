// Stand-in for the maker's view-model base (Nova.LCT.GigabitSystem.Common.NotificationObject).
using System.ComponentModel;

namespace Nova.LCT.GigabitSystem.Common
{
    public partial class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

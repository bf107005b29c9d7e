/*
 * Holds a busy flag for a team-of-the-week view and notifies bound UI when it is set, using the
 * PropertyChanged event that the toolkit's ObservableObject attribute generates for this partial
 * class.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Windows.Input;

namespace League_edition.ViewModel
{
    [ObservableObject]
    internal partial class TeamOfWeekViewModel
    {
        private bool _isbusy1;

        public bool _Isbusy1
        {
            get => _isbusy1;
            set
            {
                _isbusy1 = value;
                // Notifies on every assignment, even when the new value equals the old one.
                RaisePropertyChanged("_Isbusy1");
            }
        }

        public ICommand LoadCommand { get; private set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.ComponentModel;

namespace BELVOVEX.ViewModel
{
    /// <summary>
    /// The side menu's header: the current member's photo, name and email, and the app version.
    /// </summary>
    public class vmMainMasterMenu : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Photo { get; private set; }
        public string FullName { get; private set; }
        public string Email { get; private set; }
        public string Version { get; private set; }

        public vmMainMasterMenu()
        {
            ReadUser();
        }

        /// <summary>
        /// Reads App.CurrentUser again and tells the page.
        /// </summary>
        public void RefreshUser()
        {
            ReadUser();
            OnPropertyChanged("Photo");
            OnPropertyChanged("FullName");
            OnPropertyChanged("Email");
            OnPropertyChanged("Version");
        }

        void ReadUser()
        {
            Photo = App.CurrentUser.PHOTO;
            FullName = App.CurrentUser.FIRST_NAME + " " + App.CurrentUser.LAST_NAME;
            Email = App.CurrentUser.EMAIL;
            Version = App.CurrentVersion;
        }

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System.Collections.ObjectModel;

namespace BELVOVEX.Model
{
    /// <summary>
    /// A titled group of the filter panel; Expanded tells whether its entries are shown.
    /// </summary>
    public class FilterGroup
    {
        public FilterGroup(string title, bool expanded)
        {
            Title = title;
            Expanded = expanded;
            categories = new ObservableCollection<FilterData>();
        }

        public string Title { get; set; }
        public bool Expanded { get; set; }
        public ObservableCollection<FilterData> categories { get; set; }
    }
}

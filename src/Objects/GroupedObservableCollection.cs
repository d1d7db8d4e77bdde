using WP7Contrib.Collections;

namespace SOLNEVEL.Objects
{
    /// <summary>
    /// A group of items with the Title that its tile in the jump list shows.
    /// </summary>
    public class GroupedObservableCollection<T> : ObservableCollection<T>
    {
        public string Title { get; set; }
    }
}

using WP7Contrib.Collections;
using SOLNEVEL.Model;

namespace SOLNEVEL.Helpers
{
    /// <summary>
    /// Provides the fixed main menu entries.
    /// </summary>
    public class MenuItemHelper
    {
        /// <summary>
        /// Returns a list of main menu items
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<MenuItem> GetMainMenuItems()
        {
            // Each Title must match a case in the main view model's menu switch, otherwise
            // selecting it does nothing.
            ObservableCollection<MenuItem> menu = new ObservableCollection<MenuItem>()
            {
                new MenuItem() { Title = "group apps", Description = "Applications produced by the group" },
                new MenuItem() { Title = "news", Description = "Current group news" },
                new MenuItem() { Title = "links", Description = "Useful resources for windows phone development"  },
                new MenuItem() { Title = "about", Description = "Information about the group" }
            };

            return menu;
        }
    }
}

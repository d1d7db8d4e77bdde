/*
 * Builds the main menu entries, each pairing a short title with a description for the menu list. A
 * new collection is returned on every call, so callers can change it without affecting others.
 */
using WP7Contrib.Collections;
using SOLNEVEL.Model;

namespace SOLNEVEL.Helpers
{
    public class MenuItemHelper
    {
        public static ObservableCollection<MenuItem> GetMainMenuItems()
        {
            ObservableCollection<MenuItem> _items = new ObservableCollection<MenuItem>();

            _items.Add(new MenuItem { Title = "about", Description = "Find out more about the app" });
            _items.Add(new MenuItem { Title = "group apps", Description = "Check out apps created by the user group" });
            _items.Add(new MenuItem { Title = "links", Description = "Get links to resources and articles" });
            _items.Add(new MenuItem { Title = "news", Description = "Get the latest user group news" });
            
            return _items;
        }
    }
}

/*
 * Holds one menu entry; the main view model chooses a page by its exact Title.
 */
namespace SOLNEVEL.Model
{
    public class MenuItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
}

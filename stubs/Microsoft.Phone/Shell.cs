// Stand-in for the phone's Start screen tiles (Microsoft.Phone.Shell): pinned tiles are kept in
// memory, as the Start screen keeps them, and Create writes one line saying what is pinned.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class StandardTileData
    {
        public Uri BackgroundImage { get; set; }
        public string Title { get; set; }
        public int? Count { get; set; }
        public Uri BackBackgroundImage { get; set; }
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
    }

    public class ShellTile
    {
        private static readonly List<ShellTile> tiles = new List<ShellTile>();

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return tiles; }
        }

        public Uri NavigationUri { get; private set; }

        public static void Create(Uri navigationUri, StandardTileData initialData)
        {
            tiles.Add(new ShellTile { NavigationUri = navigationUri });
            Console.WriteLine("Start tile {0}: {1}, {2}, {3}, {4}", navigationUri, initialData.Title, initialData.BackgroundImage, initialData.BackTitle, initialData.BackContent);
        }
    }
}

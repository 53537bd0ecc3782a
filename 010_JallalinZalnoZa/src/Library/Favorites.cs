/*
 * Builds a tree of favorites from the .ret and .rep files under up to three folders and publishes
 * it as a static root, raising FavoritesChanged after each Load. Load fills a fresh tree from the
 * user's template folder, "My files" and an optional shared Templates folder, then swaps it in.
 * Subfolders with the same name under different roots merge into one node, because loadFromFolder
 * reuses an existing child before creating a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using WelleLia.FileControl;
using System.Linq;

namespace Jallalin.ZalnoZa.Library
{
    class Favorites
    {
        public static event FavoritesChangedHandler FavoritesChanged;

        /// <summary>
        /// Taken only by the FavoriteList getter.
        /// </summary>
        public static object locker = new object();

        private static FavoritesFolder favoriteRoot = new FavoritesFolder("");

        public static FavoritesFolder FavoriteList
        {
            get
            {
                lock (locker)
                {
                    return favoriteRoot;
                }
            }
            private set { favoriteRoot = value; }
        }

        /// <summary>
        /// Recursive. It first adds the qualifying files in path to folder, then walks each
        /// subdirectory. When installed is true, it skips names starting with "ucube" in any letter
        /// case, or with "scube" or "dcube" in that exact case.
        /// </summary>
        private static void loadFromFolder(string path, FavoritesFolder folder, bool installed, List<string> ignoreFoldersName)
        {
            DirectoryInfo dir = new DirectoryInfo(path);

            foreach (FileInfo file in dir.GetFiles())
            {
                if (file.Name.EndsWith(".ret") || file.Name.EndsWith(".rep"))
                {
                    if (installed && (file.Name.ToLower().StartsWith("ucube") || file.Name.StartsWith("scube") || file.Name.StartsWith("dcube")))
                        continue;

                    Favorite fav = new Favorite(file.FullName);
                    // A favorite with a non-null Name is kept when its CubeID is negative or
                    // equals the active cube's Id. Any other favorite, including one with a null
                    // Name, is kept only when the compatibility list contains its CubeID.
                    if (fav.Name != null && (fav.CubeID < 0 || fav.CubeID == UserLicense.Instance.ActiveCube.Id))
                        folder.Favorites.Add(fav);
                    else
                    {
                        if (CubeAccess.GetCubeCompatibility().Contains(fav.CubeID))
                            folder.Favorites.Add(fav);
                    }
                }
            }

            foreach (DirectoryInfo subFolder in dir.GetDirectories())
            {
                if (ignoreFoldersName != null && ignoreFoldersName.Contains(subFolder.Name))
                    continue;

                FavoritesFolder favoriteFolder = null;
                // A linear search by Name, so an existing node is filled further rather than
                // duplicated.
                foreach (FavoritesFolder folder2 in folder.Folders)
                {
                    if (folder2.Name == subFolder.Name)
                    {
                        favoriteFolder = folder2;
                        break;
                    }
                }
                if (favoriteFolder != null)
                    loadFromFolder(subFolder.FullName, favoriteFolder, installed, ignoreFoldersName);
                else
                {
                    // For "[3]Sales 2020" the name becomes "Sales 2020" and sortOrder 3. The name
                    // stops at the first character that is not a letter, digit or space, so
                    // "[3]My-Reports" gives "My". Without a match the full folder name is kept and
                    // sortOrder stays 0.
                    Regex re = new Regex(@"[\[](?<sortOrder>[0-9]*)[\]](?<name>[a-zA-Z0-9 ]*)");
                    Match m = re.Match(subFolder.Name);
                    string name = subFolder.Name;
                    int sortOrder = 0;
                    if (m.Success)
                    {
                        name = m.Groups["name"].Value;
                        sortOrder = int.Parse(m.Groups["sortOrder"].Value);
                    }
                    favoriteFolder = new FavoritesFolder(name);
                    loadFromFolder(subFolder.FullName, favoriteFolder, installed, ignoreFoldersName);
                    // A new node is attached only after its whole subtree has loaded.
                    folder.Folders.Add(favoriteFolder);
                }
            }
        }

        public static void Load()
        {
            try
            {
                // All three sources load into this one root, which replaces favoriteRoot only
                // after every load succeeds. Until then readers still get the previous tree.
                FavoritesFolder temp = new FavoritesFolder("Templates");

                if (!Directory.Exists(Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "Templates"))))
                {
                    // Creating the per-user folder means loading it never fails just because it is
                    // absent.
                    Directory.CreateDirectory(Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "Templates")));
                }
                loadFromFolder(Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "Templates")), temp, false, null);

                if (!Directory.Exists(Path.Combine(FilePath.UserData, "My files")))
                {
                    Directory.CreateDirectory(Path.Combine(FilePath.UserData, "My files"));
                }
                // The ignore names are matched exactly and with the same letter case, and only
                // against direct subfolders at each level of the walk.
                loadFromFolder(Path.Combine(FilePath.UserData, "My files"), temp, false, new List<string> { "My Maps", "My thematic layers" });

                // Unlike the other two, the shared Templates folder is loaded only if it exists
                // and is never created.
                if (Directory.Exists(Path.Combine(FilePath.UserData, "Templates")))
                {
                    loadFromFolder(Path.Combine(FilePath.UserData, "Templates"), temp, false, null);
                }

                favoriteRoot = temp;
            }
            catch
            {
                //Well, the file might have been deleted or whatever, but that really shouldn't be a problem.
            }

            // Raised even when loading failed and the old tree was kept.
            if (FavoritesChanged != null)
                FavoritesChanged();
        }
    }

    /// <summary>
    /// A tree node. Its lists start empty rather than null, so callers can add to them at once.
    /// </summary>
    class FavoritesFolder
    {
        public List<Favorite> Favorites { get; set; }

        public List<FavoritesFolder> Folders { get; set; }

        public string Name { get; set; }

        public FavoritesFolder(string Name)
        {
            this.Name = Name;
            Favorites = new List<Favorite>();
            Folders = new List<FavoritesFolder>();
        }
    }
}

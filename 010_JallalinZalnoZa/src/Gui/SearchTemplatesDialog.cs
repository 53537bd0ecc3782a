/*
 * A dialog that shows the favorites list as a tree of folders and templates, filters the tree as
 * the user types in the quick-find box, and opens the chosen template through FileHandler. The
 * constructor builds the tree once from Favorites.FavoriteList: folders come from the recursive
 * LoadNode, then the top-level favorites. Template nodes carry the Tag "fav_" plus the file path
 * and folder nodes carry no Tag. For that reason the double-click, button and Enter paths all
 * first skip nodes that have children, then strip the prefix and check the file exists. A
 * successful open closes the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.Exceptions;
using Jallalin.ZalnoZa.IO;
using Jallalin.ZalnoZa.Library;
using Jallalin.ZalnoZa.Properties;
using Telerik.WinControls.UI;

namespace Jallalin.ZalnoZa.Gui
{
    public partial class SearchTemplatesDialog : Form
    {
        /// <summary>
        /// This has to match the text the designer puts into tbSearch at start. The focus handlers
        /// and the filter use it to tell the placeholder apart from a real query.
        /// </summary>
        private const string SEARCH_TEMPLATES_TEXT = "Search templates...";
        private ItemIcons icons = ImageLibrary.ItemIcons;
        public SearchTemplatesDialog()
        {
            InitializeComponent();

            // Anchored on all four sides so the tree grows and shrinks with the form between its
            // minimum and maximum size.
            twTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbSearch.GotFocus += tbSearch_GotFocus;
            tbSearch.LostFocus += tbSearch_LostFocus;
            // Only nodes with children switch between the open and closed folder images; templates
            // keep the field icon.
            twTemplates.NodeExpandedChanged += (sender, args) =>
            {
                if (args.Node.Nodes.Any())
                {
                    args.Node.Image = args.Node.Expanded ? icons.FolderOpen : icons.Folder;
                }
            };
            // Folders return early, because their Tag is null and Substring would throw on it.
            twTemplates.NodeMouseDoubleClick += (sender, args) =>
            {
                if (args.Node.Nodes.Any())
                {
                    return;
                }

                string filePath = ((string)args.Node.Tag).Substring(4); //free the "fav_" part of the path
                if (!File.Exists(filePath))
                {
                    MessageBox.Show("File does not exist!");
                    Favorites.Load();
                    return;
                }

                openFile(filePath, false);
            };

            // The event handlers are already attached, so with no list loaded, or a list whose
            // name is empty, the dialog opens with an empty tree.
            if (Favorites.FavoriteList == null || Favorites.FavoriteList.Name == "")
                return;

            // Folders are added before the loose favorites, so they are listed first. Folders with
            // no template anywhere below them come back as null and are skipped.
            foreach (FavoritesFolder folder in Favorites.FavoriteList.Folders)
            {
                RadTreeNode tn = LoadNode(folder);
                if (tn != null)
                {
                    tn.Image = icons.Folder;
                    twTemplates.Nodes.Add(tn);
                }
            }
            // The "fav_" prefix is what the open paths strip off with Substring(4).
            foreach (Favorite fav in Favorites.FavoriteList.Favorites)
            {
                RadTreeNode tn = new RadTreeNode(fav.Name);
                tn.Image = icons.Field;
                tn.Tag = "fav_" + fav.Path;
                twTemplates.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// Applies the same guards as the double-click handler: it needs a selected node, that node
        /// must be a template, and the file must exist.
        /// </summary>
        private void btnApplyTemplate_Click(object sender, EventArgs e)
        {
            if (twTemplates.SelectedNode == null)
            {
                return;
            }

            if (twTemplates.SelectedNode.Nodes.Any())
            {
                return;
            }

            // The tree built here is not rebuilt after Favorites.Load(), so a missing entry stays
            // in view.
            string filePath = ((string)twTemplates.SelectedNode.Tag).Substring(4); //free the "fav_" part of the path
            if (!File.Exists(filePath))
            {
                MessageBox.Show("File does not exist!");
                Favorites.Load();
                return;
            }

            openFile(filePath, false);
        }

        /// <summary>
        /// Putting the placeholder back raises TextChanged. The filter treats the placeholder as
        /// empty, so the whole tree is shown again.
        /// </summary>
        private static void tbSearch_LostFocus(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text.Equals(string.Empty))
            {
                tb.Text = SEARCH_TEMPLATES_TEXT;
            }
        }

        /// <summary>
        /// Clearing the placeholder when the box gets focus lets the user type straight into it.
        /// </summary>
        private static void tbSearch_GotFocus(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text.Equals(SEARCH_TEMPLATES_TEXT))
            {
                tb.Text = string.Empty;
            }
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            // The text is lowercased so that matching ignores case; for example "Inv" matches
            // "Invoice". A null result also counts as no filter.
            string text = (sender as TextBox)?.Text?.ToLower();

            if (string.IsNullOrEmpty(text) || text.Equals(SEARCH_TEMPLATES_TEXT.ToLower()))
            {
                foreach (RadTreeNode main in twTemplates.Nodes)
                {
                    // This makes every node, each top-level one and all below it, visible again.
                    // Expansion is left as the search set it.
                    main.Visible = true;
                    EnableMenuItems(main);
                }
            }
            else
            {
                foreach (RadTreeNode main in twTemplates.Nodes)
                {
                    // A template at the top level is matched by its own name, a folder by what it holds.
                    bool searchFound = main.Nodes.Count != 0 ? SearchMenuChildren(main, text) : main.Text.ToLower().Contains(text);
                    main.Visible = searchFound;
                    main.Expanded = searchFound;
                }
            }
        }

        /// <summary>
        /// Builds one folder's subtree, child folders first and then its templates, and leaves
        /// setting the node's image to the caller. Null is returned for a folder that holds
        /// nothing. It is also returned when every child was dropped, so a folder whose only child
        /// is an empty folder disappears too.
        /// </summary>
        private RadTreeNode LoadNode(Library.FavoritesFolder folder)
        {
            if (!folder.Favorites.Any() && !folder.Folders.Any())
                return null;

            RadTreeNode node = new RadTreeNode(folder.Name);

            foreach (Library.FavoritesFolder child in folder.Folders)
            {
                RadTreeNode tn = LoadNode(child);
                if (tn != null)
                {
                    tn.Image = icons.Folder;
                    node.Nodes.Add(tn);
                }
            }

            foreach (Datastructure.Favorite child in folder.Favorites)
            {
                RadTreeNode tn = new RadTreeNode(child.Name)
                {
                    Image = icons.Field,
                    Tag = "fav_" + child.Path
                };
                node.Nodes.Add(tn);
            }

            if (!node.Nodes.Any())
                return null;

            return node;
        }

        /// <summary>
        /// Sets visibility for every descendant of a folder. A template is shown when its
        /// lowercased name contains the text. A folder is shown and expanded when something below
        /// it matches. For example, if folder A holds "Invoice" and "Letter", the text "inv" shows
        /// Invoice, hides Letter and returns true.
        /// </summary>
        private static bool SearchMenuChildren(RadTreeNode searchable, string text)
        {
            bool atLeastOneItemFound = false;
            foreach (RadTreeNode item in searchable.Nodes)
            {
                item.Visible = item.Nodes.Count != 0 ? SearchMenuChildren(item, text) : item.Text.ToLower().Contains(text);

                if (item.Nodes.Count != 0)
                {
                    bool searchFound = SearchMenuChildren(item, text);
                    item.Visible = searchFound;
                    item.Expanded = searchFound;
                }
                else if (item.Text.ToLower().Contains(text))
                {
                    item.Visible = true;
                }

                // The flag only ever goes from false to true, so one visible child is enough.
                if (item.Visible && !atLeastOneItemFound)
                {
                    atLeastOneItemFound = true;
                }
            }

            return atLeastOneItemFound;
        }

        /// <summary>
        /// Makes every node below the given one visible again, descending only into nodes that have
        /// children.
        /// </summary>
        private static void EnableMenuItems(RadTreeNode main)
        {
            foreach (RadTreeNode item in main.Nodes)
            {
                item.Visible = true;
                if (item.Nodes.Count != 0)
                {
                    EnableMenuItems(item);
                }
            }
        }

        /// <summary>
        /// The dialog closes only after OpenFile returns without throwing, so after a failure it
        /// stays open for another choice. Every caller passes replace as false. Any exception other
        /// than the first two types gets the generic message.
        /// </summary>
        private void openFile(string filePath, bool replace)
        {
            try
            {
                FileHandler.OpenFile(filePath, replace);
                this.Close();
            }
            catch (InvalidFileFormatException Ife)
            {
                MessageBox.Show("Invalid file format: " + Ife.FileName
                        , "Invalid file format"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Warning);
            }
            catch (FileHandlerException e)
            {
                MessageBox.Show(e.Message);
            }
            catch
            {
                MessageBox.Show("Could not recognize this file.");
            }
        }

        /// <summary>
        /// Escape closes the dialog and the key is consumed. For a selected template, Enter opens
        /// it, and the key is then still passed to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // close dialog if escape is typed
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            
            // "enter" is pressed
            if (keyData == Keys.Enter)
            {
                // typed enter when template selected
                if (twTemplates.SelectedNode != null && !twTemplates.SelectedNode.Nodes.Any())
                {
                    string filePath = ((string)twTemplates.SelectedNode.Tag).Substring(4); //free the "fav_" part of the path
                    if (!File.Exists(filePath))
                    {
                        MessageBox.Show("File does not exist!");
                        Favorites.Load();
                        return base.ProcessCmdKey(ref msg, keyData);
                    }

                    openFile(filePath, false);
                }
                    
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        private void ExpandAll()
        {
            foreach (var node in twTemplates.Nodes)
            {
                ExpandAllChildren(node);
            }
        }

        /// <summary>
        /// Templates have nothing to expand, so the recursion stops at them; folders are expanded
        /// from the top down.
        /// </summary>
        private static void ExpandAllChildren(RadTreeNode node)
        {
            if (!node.Nodes.Any())
            {
                return;
            }

            node.Expand();

            foreach (var child in node.Nodes)
            {
                ExpandAllChildren(child);
            }
        }

        private void CollapseAll()
        {
            foreach (var node in twTemplates.Nodes)
            {
                CollapseAllChildren(node);
            }
        }

        /// <summary>
        /// Mirrors ExpandAllChildren: every folder at every depth is collapsed, and templates are
        /// skipped.
        /// </summary>
        private void CollapseAllChildren(RadTreeNode node)
        {
            if (!node.Nodes.Any())
            {
                return;
            }

            node.Collapse();

            foreach (var child in node.Nodes)
            {
                CollapseAllChildren(child);
            }
        }

        private void btnCollapseAll_Click(object sender, EventArgs e)
        {
            CollapseAll();
        }

        /// <summary>
        /// The window icon is set when the form loads, not in the designer.
        /// </summary>
        private void SearchTemplatesDialog_Load(object sender, EventArgs e)
        {
            Icon = Resources.AppIcon;
        }
    }
}

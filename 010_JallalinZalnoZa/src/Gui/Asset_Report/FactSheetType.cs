/*
 * Immutable value describing one kind of fact sheet: the cube number, names, template and file
 * settings, split item and module list. The constructor splits the comma-separated modules string
 * into Modules, and the shorter constructor derives FolderName as name plus "s".
 * SplitItemNamePlural builds a plural label from SplitItemName on each read.
 */
using System;

namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    public struct FactSheetType
    {

        /// <summary>
        /// modules must not be null, since Split is called on it. An empty string gives a Modules
        /// array holding one empty string, and "a,b" gives ["a", "b"], with any spaces kept.
        /// </summary>
        public FactSheetType(int cube, string name, string templateName, uint splitItemId, string splitItemName, string modules, string fileName, string folderName, bool pregenerated, string helpPage, bool multipleItems, string filter)
        {
            this.Cube = cube;
            this.Name = name;
            this.TemplateName = templateName;
            this.SplitItemId = splitItemId;
            this.SplitItemName = splitItemName;
            this.Modules = modules.Split(',');
            this.FileName = fileName;
            this.FolderName = folderName;
            this.Pregenerated = pregenerated;
            this.HelpPage = helpPage;
            this.MultipleItems = multipleItems;
            this.Filter = filter;
        }

        /// <summary>
        /// This passes name + "s" as the folder name, so a name of "Report" gives the folder
        /// "Reports".
        /// </summary>
        public FactSheetType(int cube, string name, string templateName, uint splitItemId, string splitItemName, string modules, string fileName, bool pregenerated, string helpPage, bool MultipleItems, string filter)
            :this(cube, name, templateName, splitItemId, splitItemName, modules, fileName, name + "s", pregenerated, helpPage, MultipleItems, filter)
        { }

        public string SplitItemNamePlural
        {
            get {
                // When the second word is "Name", only the first word is made plural: "Country
                // Name" gives "Countr" + "ies" = "Countries", and Replace turns the value into
                // "Countries Name", changing every occurrence of that first word. Otherwise the
                // whole value is made plural, so "Fund" gives "Funds" and "Company" gives
                // "Companies". A null SplitItemName, as in a default instance, makes this throw.
                if (this.SplitItemName.Split(' ').Length > 1 && this.SplitItemName.Split(' ')[1] == "Name")
                {
                    string itemName = this.SplitItemName.Split(' ')[0];
                    string itemNamePlural;
                    if (itemName.EndsWith("y"))
                    {
                        int cutOffPos = itemName.Length - 1;
                        itemNamePlural = itemName.Substring(0, cutOffPos) + "ies";
                    }
                    else
                    {
                        itemNamePlural = itemName + "s";
                    }
                    return this.SplitItemName.Replace(itemName, itemNamePlural);
                    
                } 
                else
                {
                    if (this.SplitItemName.EndsWith("y"))
                    {
                        int cutOffPos = this.SplitItemName.Length - 1;
                        return this.SplitItemName.Substring(0, cutOffPos) + "ies";
                    }
                    else
                    {
                        return this.SplitItemName + "s";
                    }
                }
                
                
            }
        }
        public int Cube { get; }
        public string Name { get; }
        public string TemplateName { get; }
        public uint SplitItemId { get; }
        public string SplitItemName { get; }
        public string FileName { get; }
        public  string[] Modules { get; }
        public string FolderName { get; }

        public bool Pregenerated { get; }
        public string HelpPage { get; }
        public bool MultipleItems { get; }
        public string Filter { get; }
    }
}

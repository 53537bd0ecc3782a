/*
 * Base holder of a uint id and a string name, both freely settable; PackedField builds on it and
 * leaves Name null when it is constructed from an id alone.
 */
using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Datastructure;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.MeldeRo.Package
{
    class PackedObject
    {
        private uint id;
        public uint Id
        {
            get { return id; }
            set { id = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}

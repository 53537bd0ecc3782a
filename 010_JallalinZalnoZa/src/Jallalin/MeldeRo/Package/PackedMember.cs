/*
 * Stores one member's id and, through the second constructor, its name, both set via base-class
 * properties, plus an integer span that can be set later.
 */
using WelleLia.CubeBrowser.Datastructure;
using System;

namespace Jallalin.MeldeRo.Package{
    class PackedMember : PackedObject
    {
        
        private int span;

        public int Span
        {
          get { return span; }
          set { span = value; }
        }
        

        public PackedMember(uint id)
        {
            this.Id = id;
        }

        public PackedMember(string name, uint id)
        {
            this.Name = name;
            this.Id = id;
        }
        
    }
}

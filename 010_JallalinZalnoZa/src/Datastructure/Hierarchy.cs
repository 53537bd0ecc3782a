/*
 * Groups child fields under one named node. The children live in a separate FieldList with its own
 * lock and events. Member loading is reported as NotLoaded if any split item or nested hierarchy
 * below is not loaded, checked recursively. The display width grows with the name's length.
 */
using System;
using System.Linq;

namespace Jallalin.ZalnoZa.Datastructure
{
    internal class Hierarchy : CubeField
    {
        /// <summary>
        /// Used to store the position in which the user selected to sort the hierarchy
        /// </summary>
        private int sortIndex;

        #region public methods

        public int SortIndex { 
            get => sortIndex; 
            set {
                sortIndex = value;
            }
        }

        /// <summary>
        /// Events raised by this inner list do not reach the FieldList that holds the hierarchy
        /// itself.
        /// </summary>
        public FieldList SubFields {
            get => subFields;
        }

        /// <summary>
        /// Recurses through nested hierarchies and stops at the first NotLoaded, while an empty
        /// hierarchy reports Loaded.
        /// </summary>
        public MemberLoadStatus MemberLoadStatus {
            get {
                foreach (var item in SubFields) {
                    if (item is SplitItem splitItem1 && splitItem1.MemberLoadStatus == MemberLoadStatus.NotLoaded) {
                        return MemberLoadStatus.NotLoaded;
                    }
                    if (item is Hierarchy hierarchy1 && hierarchy1.MemberLoadStatus == MemberLoadStatus.NotLoaded) {
                        return MemberLoadStatus.NotLoaded;
                    }
                }
                return MemberLoadStatus.Loaded;
            }
        }

        #endregion

        FieldList subFields = new FieldList();

    
        #region constructors

        public Hierarchy(String name, UInt32 id)
        {
            Name = name;
            Id = id;
            // The width is 8 per character plus 30, but never below the current width. Example: a
            // 5-character name gives 70, and an empty name gives 30.
            Width = Math.Max(name.Length * 8 + 30, Width);
        }

        #endregion

        internal override CubeField Clone() {
            return null;
        }
    }
}

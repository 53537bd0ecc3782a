using System;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>
    /// A path of member ids (e.g. a series' crossing members) used as a dictionary key: two arrays
    /// are equal when they hold the same ids in the same order. Adding an id gives a new array.
    /// </summary>
    [Serializable]
    public class UintArray : IEquatable<UintArray>
    {
        private readonly uint[] items;

        public UintArray() : this(new uint[0])
        {
        }

        public UintArray(uint[] items)
        {
            this.items = (uint[])items.Clone();
        }

        /// <summary>The ids, in order.</summary>
        public uint[] Array
        {
            get { return items; }
        }

        public static UintArray operator +(UintArray array, uint item)
        {
            var items = new uint[array.items.Length + 1];
            array.items.CopyTo(items, 0);
            items[items.Length - 1] = item;
            return new UintArray(items);
        }

        public bool Equals(UintArray other)
        {
            if (other == null || other.items.Length != items.Length)
            {
                return false;
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != other.items[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UintArray);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (uint item in items)
            {
                hash = hash * 31 + (int)item;
            }
            return hash;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

namespace DalbeRa
{
    /// <summary>
    /// Implements a comparer class to compare two Int32 value.
    /// </summary>
    [Serializable()]
    public class IntComparer : IComparer<int>
    {
        static IntComparer sharedComparer = new IntComparer();

        public static IntComparer DefaultComparer
        {
            get { return sharedComparer; }
        }

        /// <summary>
        /// The sign of x - y gives the order. The comparer is stateless, so the shared instance can
        /// be used anywhere.
        /// </summary>
        int IComparer<int>.Compare(int x, int y)
        {
            return x - y;
        }
    }
}

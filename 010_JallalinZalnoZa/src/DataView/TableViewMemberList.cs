/*
 * Keeps an ordered list of TableViewMember entries and reports changes through the MemberAdded and
 * MemberRemoved events. Add and InsertRange fire MemberAdded once per item after inserting.
 * RemoveRange and Remove fire MemberRemoved once per item. Insert, RemoveAt, Clear and the indexer
 * setter change the list without raising either event. Insert pads with nulls so it accepts an
 * index past the end, and the indexer getter returns null beyond the end.
 */
using System;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.DataView
{
    internal class TableViewMemberList : IList<TableViewMember>
    {
        public event MemberListMemberHandler MemberAdded, MemberRemoved;

        public int Capacity
        {
            get { return theList.Capacity; }
            set { theList.Capacity = value; }
        }

        private List<TableViewMember> theList = new List<TableViewMember>();

        public TableViewMemberList()
        {
        }

        /// <summary>
        /// Returns the shallow copy made by List.GetRange, so changing the returned list leaves
        /// this one unchanged.
        /// </summary>
        public IList<TableViewMember> GetRange(int index, int count)
        {
            return theList.GetRange(index, count);
        }

        public void InsertRange(int index, IList<TableViewMember> range)
        {
            theList.InsertRange(index, range);

            if (MemberAdded != null)
                foreach (var item in range)
                    MemberAdded(this, item);
        }

        public void RemoveRange(int index, int length)
        {
            // The members are captured before RemoveRange so they can still be passed to
            // MemberRemoved after they leave the list.
            var removineChildren = theList.GetRange(index, length);
            theList.RemoveRange(index, length);

            if(MemberRemoved!=null)
                foreach(var item in removineChildren)
                    MemberRemoved(this,item);
        }

        #region IList<TableViewMemeber> Members

        public int IndexOf(TableViewMember item)
        {
            return theList.IndexOf(item);
        }

        public void Insert(int index, TableViewMember item)
        {
            try
            {
                // Fills the gap with nulls until Count reaches index. For example, with Count 2
                // and index 5 it adds three nulls, then the item lands at 5 and Count becomes 6.
                while (theList.Count < index)
                    theList.Add(null);
                theList.Insert(index, item);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoveAt(int index)
        {
            theList.RemoveAt(index);
        }

        public TableViewMember this[int index]
        {
            get
            {
                // Reading past the end gives null instead of throwing, but a negative index still
                // throws from List.
                if (index < theList.Count)
                    return theList[index];
                return null;
            }
            set
            {
                theList[index] = value;
            }

        }

        public void Add(TableViewMember item)
        {
            theList.Add(item);

            if (MemberAdded != null)
                MemberAdded(this, item);
        }

        public void Clear()
        {
            theList.Clear();
        }

        public bool Contains(TableViewMember item)
        {
            return theList.Contains(item);
        }

        public void CopyTo(TableViewMember[] array, int arrayIndex)
        {
            theList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return theList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(TableViewMember item)
        {
            // The event fires before the removal, even when the item is not in the list, and
            // Remove still returns the List result.
            if(MemberRemoved!=null)
                MemberRemoved(this, item);
            return theList.Remove(item);
        }

        public IEnumerator<TableViewMember> GetEnumerator()
        {
            return theList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return theList.GetEnumerator();
        }

        #endregion

        public void Sort()
        {
            // Orders the members by their own Index values, not by their position in the list.
            theList.Sort((x, y) => x.Index.CompareTo(y.Index));
        }
    }
}

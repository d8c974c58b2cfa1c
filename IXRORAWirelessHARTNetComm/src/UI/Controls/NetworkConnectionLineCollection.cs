using System;
using System.Collections.Generic;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Defines network connection line collection
    /// </summary>
    internal class NetworkConnectionLineCollection : IEnumerable<NetworkConnectionLine>
    {
        /// <summary>
        /// Lines are kept in insertion order, and index access follows that order.
        /// </summary>
        IList<NetworkConnectionLine> items = new List<NetworkConnectionLine>();

        #region public properties

        /// <summary>
        /// Gets number of items in the collection
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Gets the item at the specified index
        /// </summary>
        /// <remarks>
        /// If index is out of bounds then exception is thrown
        /// </remarks>
        public NetworkConnectionLine this[int index]
        {
            get
            {
                return items[index];
            }
        }

        /// <summary>
        /// Gets the Connection Line specified by mote id's. 
        /// If the item does not exist then null is returned.
        /// </summary>
        public NetworkConnectionLine this[byte moteAId, byte moteBId]
        {
            get
            {
                foreach (NetworkConnectionLine item in items)
                {
                    if (item.MoteAId == moteAId && item.MoteBId == moteBId)
                        return item;
                }
                return null;
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Adds new item to the collection
        /// </summary>
        public void Add(NetworkConnectionLine item)
        {
            if (item == null)
                throw new ArgumentNullException("item", "Value for item cannot be null.");
            // Contains is a linear scan, so adding n lines costs O(n²) in total.
            if (items.Contains(item))
                throw new ArgumentException("Collection already contains this item.");
            items.Add(item);
        }

        /// <summary>
        /// Creates new NetworkConnectionLine and adds it to the collection
        /// </summary>
        /// <param name="moteAId">Connection Mote A id</param>
        /// <param name="moteBId">Connection Mote B id</param>
        /// <returns>Created connection Line</returns>
        public NetworkConnectionLine Add(byte moteAId, byte moteBId)
        {
            // This throws before anything is added if the two ids are equal.
            NetworkConnectionLine line = new NetworkConnectionLine(moteAId, moteBId);
            Add(line);
            return line;
        }
        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        /// <returns>True - Item is successfully removed. False - 
        /// Item does not exist in the collection or for some other reason it cannot be removed.</returns>
        public bool Remove(NetworkConnectionLine item)
        {
            return items.Remove(item);
        }

        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        /// <returns>True - Item is successfully removed. False - 
        /// Item does not exist in the collection or for some other reason it cannot be removed.</returns>
        public bool Remove(byte moteAId, byte moteBId)
        {
            return items.Remove(this[moteAId, moteBId]);
        }

        #endregion public methods

        #region IEnumerable<NetworkConnectionLine> Members

        public IEnumerator<NetworkConnectionLine> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Retrieves all connection lines that contains connection to the specified mote id.
        /// </summary>
        public List<NetworkConnectionLine> GetConnectionLinesByMoteId(byte moteId)
        {
            // Returns an empty list, never null, when the mote has no lines.
            List<NetworkConnectionLine> retVal = new List<NetworkConnectionLine>();

            foreach (NetworkConnectionLine item in items)
            {
                if (item.HasMote(moteId))
                {
                    retVal.Add(item);
                }
            }
            return retVal;
        }

        #endregion
    }
}

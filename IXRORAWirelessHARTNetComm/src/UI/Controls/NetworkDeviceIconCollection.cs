/*
 * Keeps an ordered list of device icons that can be reached by position or by DeviceId. Add
 * rejects null and any icon already in the list. Two different icons with the same DeviceId are
 * both accepted, however, and lookup by id returns the first of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXRORA.WirelessHARTNetComm;

namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    internal class NetworkDeviceIconCollection : IEnumerable<NetworkDeviceIcon>
    {
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// A byte argument picks the id indexer below. An int, including an int literal such as 1,
        /// picks this positional one, which throws ArgumentOutOfRangeException at Count or beyond.
        /// </summary>
        public NetworkDeviceIcon this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Searches the list in order by DeviceId and returns the first match, or null when none
        /// matches.
        /// </summary>
        public NetworkDeviceIcon this[byte id]
        {
            get
            {
                foreach (NetworkDeviceIcon item in items)
                {
                    if (item.DeviceId == id)
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        private IList<NetworkDeviceIcon> items=new List<NetworkDeviceIcon>();

        public NetworkDeviceIconCollection()
        {
        }

        public void Add(NetworkDeviceIcon item)
        {
            if (item==null)
            {
                throw new ArgumentNullException(
                    "item", "Value for item cannot be null.");
            }
            else if (items.Contains(item))
            {
                throw new ArgumentException(
                    "Collection already contains this item.");
            }

            items.Add(item);
        }

        /// <summary>
        /// Builds the icon through NetworkDeviceIconFactory.Create(byte), so id 0 throws before
        /// anything is added.
        /// </summary>
        public NetworkDeviceIcon Add(byte id)
        {
            NetworkDeviceIcon deviceIcon = NetworkDeviceIconFactory.Create(id);
            Add(deviceIcon);
            return deviceIcon;
        }

        public bool Remove(NetworkDeviceIcon item)
        {
            return items.Remove(item);
        }
        
        /// <summary>
        /// An unknown id yields null from the indexer. Removing null then finds nothing, because
        /// Add never stores null, so the result is false.
        /// </summary>
        public bool Remove(byte id)
        {
            return items.Remove(this[id]);
        }

        #region IEnumerable Members

        public IEnumerator<NetworkDeviceIcon> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator
            System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}

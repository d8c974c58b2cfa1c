using System;
using System.Collections;
using System.Collections.Generic;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Implements a collection of type NetworkDiagnosticsConnectionDataMapper.
	/// </summary>
	public class NetworkDiagnosticsConnectionDataMapperCollection : ICollection
	{
		#region Members
		
		/// <summary>
		/// Member attribute of the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// Holds a collection of NetworkDiagnosticsConnectionDataMapper objects.
		/// </summary>
		private IList<NetworkDiagnosticsConnectionDataMapper> items = new List<NetworkDiagnosticsConnectionDataMapper>();
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// </summary>
		public int Count { get { return items.Count; } }

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// </summary>
		public bool IsSynchronized { get { return false; } }

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// </summary>
		public object SyncRoot { get { return this; } }
		
		/// <summary>
		/// Indexer for the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// </summary>
		/// <param name="index">
		/// Value containing the index number within the collection. Must
		/// be a value greater than zero, but less than the Count property.
		/// </param>
		public NetworkDiagnosticsConnectionDataMapper this[int index] { get { return items[index]; } }
		
		#endregion 

		#region Constructor

		/// <summary>
		/// Constructor for the NetworkDiagnosticsConnectionDataMapperCollection class.
		/// </summary>
		public NetworkDiagnosticsConnectionDataMapperCollection() { }
		
		#endregion

		#region Collection Methods
		
		/// <summary>
		/// Adds a NetworkDiagnosticsConnectionDataMapper object to the
		/// NetworkDiagnosticsConnectionDataMapperCollection collection.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkDiagnosticsConnectionDataMapper object to
		/// add to the collection.
		/// </param>
		public void Add(NetworkDiagnosticsConnectionDataMapper item) 
		{
			// Null items are refused, so consumers that enumerate the collection can read members
			// without a null check.
			if (item == null) throw new ArgumentNullException("item");
			items.Add(item);
		}
		
		/// <summary>
		/// Removes a NetworkDiagnosticsConnectionDataMapper object from the
		/// NetworkDiagnosticsConnectionDataMapperCollection collection.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkDiagnosticsConnectionDataMapper object to
		/// remove from the collection.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the item was removed from
		/// the collection or not.
		/// </returns>
		public bool Remove(NetworkDiagnosticsConnectionDataMapper item)
		{
			// Contains and Remove both compare by reference, because the mapper type does not
			// override Equals. Only the first occurrence is removed.
			if (items.Contains(item))
			{
				items.Remove(item);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkDiagnosticsConnectionDataMapperCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		public IEnumerator<NetworkDiagnosticsConnectionDataMapper> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkDiagnosticsConnectionDataMapperCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator() 
		{
			// The non-generic enumerator hands off to the typed one, so both see the same list.
			return GetEnumerator();
		}

		/// <summary>
		/// Copies the NetworkDiagnosticsConnectionDataMapperCollection collection to an
		/// Array object.
		/// </summary>
		/// <param name="array">
		/// Value containing the destination array to copy the items to.
		/// </param>
		/// <param name="index">
		/// Value containing the index to start copying to.
		/// </param>
		public void CopyTo(Array array, int index) 
		{
			// No bounds or type checks are done here, so an array that is too short or of the
			// wrong element type throws from SetValue partway through the copy.
			foreach (NetworkDiagnosticsConnectionDataMapper item in items) 
			{
				array.SetValue(item,index);
				index++;
			}	
		}
		
		/// <summary>
		/// Returns a list of mote ids included in the collection.
		/// </summary>
		/// <returns>
		/// Returns a List of byte values.
		/// </returns>
		public List<byte> GetMoteIds()
		{
			// Ids are listed in the order they are first seen, with A before B in each entry, and
			// duplicates are dropped. For example, the pairs (2,5) and (5,9) give [2,5,9]. The
			// Contains lookup makes this quadratic in the number of ids.
			List<byte> moteIds = new List<byte>();

			foreach (NetworkDiagnosticsConnectionDataMapper item in items)
			{
				if (!moteIds.Contains(item.MoteA))
					moteIds.Add(item.MoteA);

				if (!moteIds.Contains(item.MoteB))
					moteIds.Add(item.MoteB);
			}
			return moteIds;
        }
        #endregion
	}
}

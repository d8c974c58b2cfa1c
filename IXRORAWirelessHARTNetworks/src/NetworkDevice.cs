using System;
using System.Collections;
using System.Collections.Generic;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Abstract class that represents the base class for all network device classes.
	/// </summary>
	public abstract class NetworkDevice 
	{
		#region Members

		/// <summary>
		/// Data member of the NetworkDevice class.
		/// </summary>
		private byte id;
		
		/// <summary>
		/// Data member of the NetworkDevice class.
		/// </summary>
		private bool isConnected;
		
		#endregion

		#region Properties

		/// <summary>
		/// Property of the NetworkDevice class.
		/// </summary>
		public byte Id { get { return id; } }

		/// <summary>
		/// Property of the NetworkDevice class.
		/// </summary>
		public bool IsConnected
		{
			get { return this.isConnected; }
			set { this.isConnected = value; }
		}
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Constructor for the NetworkDevice class.
		/// </summary>
		/// <param name="id">
		/// Value containing the id of a device.
		/// </param>
		public NetworkDevice(byte id) 
		{
			// The id is the only identity of a device. Equality and the hash code both depend on
			// it alone, so the device's concrete type is ignored.
			this.id = id;
		}
		
		#endregion

		#region Non-Member Methods
		/// <summary>
		/// Determines if a NetworkDevice class is equal to another
		/// NetworkDevice class.
		/// </summary>
		/// <param name="obj">
		/// Value containing the NetworkDevice to compare.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the NetworkDevice is
		/// equal the this instance.
		/// </returns>
		public override bool Equals(Object obj)
		{
			NetworkDevice item = obj as NetworkDevice;
			// A non-NetworkDevice or null argument becomes null through the "as" cast, so the
			// typed overload returns false.
			return Equals(item);
		}

		/// <summary>
		/// Determines if a NetworkDevice class is equal to another
		/// NetworkDevice class.
		/// </summary>
		/// <param name="device">
		/// Value containing the NetworkDevice to compare.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the NetworkDevice is
		/// equal the this instance.
		/// </returns>
		public bool Equals(NetworkDevice device)
		{
			// This line compares against null with the overloaded ==, which returns early on a
			// null argument, so there is no recursion.
			if (device == null)
				return false;

			// Devices of different subclasses with the same id are equal, so a gateway with id 3
			// equals an adapter with id 3.
			return (device.Id == this.id);
		}

		/// <summary>
		/// Evaluates whether two NetworkDevice instances are equal.
		/// </summary>
		/// <param name="deviceA">
		/// Value containing the first NetworkDevice instance.
		/// </param>
		/// <param name="deviceB">
		/// Value containing the second NetworkDevice instance.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether both NetworkDevice instances
		/// are equal.
		/// </returns>
		public static bool operator == (NetworkDevice deviceA, NetworkDevice deviceB)
		{
			// The reference check comes first so that two nulls compare as equal. The casts to
			// object below keep the null checks from calling this operator again.
			if (Object.ReferenceEquals(deviceA, deviceB))
				return true;

			if (((object)deviceA == null) || ((object)deviceB == null))
				return false;
		 
		    return (deviceA.Id == deviceB.Id);
		}

		/// <summary>
		/// Evaluates whether two NetworkDevice instances are not equal.
		/// </summary>
		/// <param name="deviceA">
		/// Value containing the first NetworkDevice instance.
		/// </param>
		/// <param name="deviceB">
		/// Value containing the second NetworkDevice instance.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether both NetworkDevice instances
		/// are not equal.
		/// </returns>
		public static bool operator != (NetworkDevice deviceA, NetworkDevice deviceB)
		{
			return !(deviceA == deviceB);
		}

		/// <summary>
		/// Gets a hash key value for the current NetworkDevice instance.
		/// </summary>
		/// <returns>
		/// Returns an integer value containing a hash key for the current 
		/// NetworkDevice instance.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash uses only the id, which matches Equals.
			return this.id.GetHashCode();
		}

		/// <summary>
		/// Returns a string representation of the NetworkDevice class.
		/// </summary>
		/// <returns>
		/// Returns a string value containing a string representation
		/// of this instance.
		/// </returns>
		public override string ToString() 
		{
			return String.Format("{{Id={0}}}", this.id.ToString());
		}
		
		#endregion
	}

	/// <summary>
	/// Implements a class for the network gateway, deriving from the base
	/// NetworkDevice class.
	/// </summary>
	public class NetworkGateway : NetworkDevice
	{
		#region Constructor

		/// <summary>
		/// Constructor for the NetworkGateway class.
		/// </summary>
		/// <param name="id">
		/// Value containing the id for the network gateway.
		/// </param>
		public NetworkGateway(byte id) : base(id) { }
		
		#endregion
	}

	/// <summary>
	/// Implements a class for a network adapter, deriving from the base
	/// NetworkDevice class.
	/// </summary>
	public class NetworkAdapter : NetworkDevice
	{
		#region Constructor
		
		/// <summary>
		/// Constructor for the NetworkAdapter class.
		/// </summary>
		/// <param name="id">
		/// Value containing the id for the network adapter.
		/// </param>
		public NetworkAdapter(byte id) : base(id) { }
		
		#endregion
	}

	/// <summary>
	/// Implements a class for a sub-device that is contained within
	/// a device, specified by NetworkAdapter.
	/// </summary>
	public class NetworkSubDevice : NetworkDevice
	{
		#region Constructor

		/// <summary>
		/// Constructor for the NetworkSubDevice class.
		/// </summary>
		/// <param name="id">
		/// Value containing the id for the sub-device.
		/// </param>
		public NetworkSubDevice(byte id) : base(id) { }
		
		#endregion
	}

	/// <summary>
	/// Implements a factory method for returning instances of any
	/// derived NetworkDevice class based on the value of the ID parameter.
	/// </summary>
	public sealed class NetworkDeviceFactory
	{
		#region Constructor

		/// <summary>
		/// Constructor for the NetworkDeviceFactory class.
		/// </summary>
		private NetworkDeviceFactory() { }
		#endregion

		#region Network Device Members
		
		/// <summary>
		/// Creates an instance of a derived NetworkDevice class based on the value
		/// of the ID parameter.
		/// </summary>
		/// <param name="id">
		/// Value containing the id of the device.
		/// </param>
		/// <returns>
		/// Returns a NetworkDevice derived class based on the value of the id
		/// parameter.
		/// </returns>
		public static NetworkDevice Create(byte id) 
		{
			// Id 1 always maps to the gateway, and any id from 2 to 255 maps to an adapter. Id 0
			// falls through to the exception. This overload never creates a sub-device.
			if (id == 1) 
			{
				return new NetworkGateway(id);
			}
			else if (id > 1) // The value of the parameter is not 1, meaning that it is on the network... 
			{
				return new NetworkAdapter(id);
			}
			throw new ArgumentException("Value for device id must be greater than zero.");
		}

		/// <summary>
		/// Creates an instance of a derived NetworkDevice class based on the value
		/// of the id parameter.
		/// </summary>
		/// <param name="deviceType">
		/// Value contaning the name of the device class, or device type to create.
		/// </param>
		/// <param name="id">
		/// Value containing the id of the device.
		/// </param>
		/// <returns>
		/// Returns a NetworkDevice derived class based on the value of the id
		/// parameter.
		/// </returns>
		public static NetworkDevice Create(string deviceType, byte id)
		{
			// The comparison ignores case through ToLower under the current culture. A null
			// deviceType throws NullReferenceException rather than the ArgumentException below.
			if (deviceType.ToLower() == "gateway")
				return new NetworkGateway(id);

			if (deviceType.ToLower() == "adapter")
				return new NetworkAdapter(id);

			if (deviceType.ToLower() == "subdevice")
				return new NetworkSubDevice(id);

			throw new ArgumentException("Value for device type is missing or invalid.");
		}

		#endregion
	}
	
	/// <summary>
	/// Implements a collection of type NetworkDevice.
	/// </summary>
	public class NetworkDeviceCollection : IEnumerable<NetworkDevice>
	{
		#region Private Members

		/// <summary>
		/// Member attribute of the NetworkDeviceCollection class.
		/// Holds a collection of NetworkDevice objects.
		/// </summary>
		private IList<NetworkDevice> items = new List<NetworkDevice>();
		#endregion

		#region Public Properties

		/// <summary>
		/// Property of the NetworkDeviceCollection class.
		/// </summary>
		public int Count { get { return items.Count; } }

		/// <summary>
		/// Property of the NetworkDeviceCollection class.
		/// </summary>
		public NetworkDevice this[int index] { get { return items[index]; } }
		
		/// <summary>
		/// Property of the NetworkDeviceCollection class.
		/// </summary>
		public NetworkDevice this[byte id] 
		{
			get 
			{
				// This is a linear search that returns the first match, or null if the id is
				// absent.
				foreach (NetworkDevice item in items) 
				{
					if (item.Id == id)
						return item;
				}	
				return null;
			}
		}

		#endregion
		
		#region Constructor
		/// <summary>
		/// Constructor for the NetworkDeviceCollection class.
		/// </summary>
		public NetworkDeviceCollection() { }
		#endregion

		#region NetworkDeviceCollection Methods
		
		/// <summary>
		/// Adds a NetworkDevice object to the NetworkDeviceCollection collection.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkDevice object to add to the collection.
		/// </param>
		public void Add(NetworkDevice item) 
		{
			if (item == null) 
				throw new ArgumentNullException("item", "Value for item cannot be null.");

			// Duplicates are found by id through List.Contains, which uses the overridden Equals.
			// A second device with an existing id is rejected even if its type differs.
			if (items.Contains(item)) 
				throw new ArgumentException("Collection already contains this item.");

			items.Add(item);
		}
		
		/// <summary>
		/// Adds a NetworkDevice object to the NetworkDeviceCollection collection.
		/// </summary>
		/// <param name="id">
		/// Value containing the id of the device to add.
		/// </param>
		/// <returns>
		/// Returns the NetworkDevice object the the id parameter corresponds
		/// to in the collection.
		/// </returns>
		public NetworkDevice Add(byte id) 
		{
			// The factory throws for id 0, and Add throws if the id is already present. In either
			// case nothing is added.
			NetworkDevice item = NetworkDeviceFactory.Create(id);
			Add(item);
			return item;
		}

		public bool Remove(NetworkDevice item) 
		{
			return items.Remove(item);
		}
		
		public bool Remove(byte id)
		{
			// If the id is absent, the indexer returns null and Remove returns false.
			return items.Remove(this[id]);
		}


		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkDeviceCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		public IEnumerator<NetworkDevice> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkDeviceCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		System.Collections.IEnumerator IEnumerable.GetEnumerator() 
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Determines if this collection contains a given NetworkDevice instance.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkDevice instance to check for membership.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the NetworkDevice is a
		/// member of this collection.
		/// </returns>
		public bool Contains(NetworkDevice item)
		{
			foreach (NetworkDevice device in items)
			{
				// This uses the overloaded ==, so membership is decided by id and not by
				// reference.
				if (item == device)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Determines if this collection contains a given NetworkDevice instance.
		/// </summary>
		/// <param name="id">
		/// Value containing the id of the device to check for membership.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the NetworkDevice is a
		/// member of this collection.
		/// </returns>
		public bool Contains(byte id)
		{
			foreach (NetworkDevice device in items)
			{
				if (id == device.Id)
					return true;
			}

			return false;
		}
		#endregion
	}
}

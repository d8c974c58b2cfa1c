using System;
using System.Collections.Generic;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Defines a network device connection.
	/// </summary>
	public class NetworkConnection 
	{
		#region Members
		/// <summary>
		/// Data member of the NetworkConnection class.
		/// </summary>
		private byte moteAId;
		
		/// <summary>
		/// Data member of the NetworkConnection class.
		/// </summary>
		private byte moteBId;
		
		/// <summary>
		/// Data member of the NetworkConnection class.
		/// </summary>
		private string abPower;
		
		/// <summary>
		/// Data member of the NetworkConnection class.
		/// </summary>
		private string baPower;
		
		/// <summary>
		/// Data member of the NetworkConnection class.
		/// </summary>
		private string stability;
		
		/// <summary>
		/// Member attribute of the NetworkConnection class.
		/// Implementation of the PowerChanged event.
		/// </summary>
		private NetworkConnectionPowerChangedEventHandler PowerChangedEvent;
		
		/// <summary>
		/// Member attribute of the NetworkConnection class.
		/// Implementation of the StabilityChanged event.
		/// </summary>
		private NetworkConnectionStabilityChangedEventHandler StabilityChangedEvent;
		#endregion
			
		#region Events
		/// <summary>
		/// Property of the NetworkConnection class.
		/// Implementation of the PowerChanged event.
		/// </summary>
		public event NetworkConnectionPowerChangedEventHandler PowerChanged
		{
			add { PowerChangedEvent += value; }
			remove { PowerChangedEvent -= value; }
		}

		/// <summary>
		/// Property of the NetworkConnection class.
		/// Implementation of the StabilityChanged event.
		/// </summary>
		public event NetworkConnectionStabilityChangedEventHandler StabilityChanged
		{
			add { StabilityChangedEvent += value; }
			remove { StabilityChangedEvent -= value; }
		}
		#endregion

		#region Properties
		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public string Id
        {
            get 
            {
                // The result is formatted as "A:B", for example "3:7". Because direction matters,
                // 7:3 is a different id.
                return String.Concat(moteAId, ":", moteBId);
            }
        }

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public byte MoteAId { get { return this.moteAId; } }

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public byte MoteBId { get { return this.moteBId; } }

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public string ABPower
		{
			get { return this.abPower; }
			set 
			{ 
				// Strings are compared by value, so setting the same text does not raise the
				// event. Changing null to a value, or a value to null, does raise it.
				if (value != this.abPower) 
				{
					this.abPower = value;
					// Both power setters raise the same PowerChanged event, and handlers are not
					// told which direction changed.
					OnPowerChanged();
				}
			}
		}

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public string BAPower
		{
			get { return this.baPower; }
			set 
			{ 
				if (value != this.baPower) 
				{
					this.baPower = value;
					OnPowerChanged();
				}
			}
		}

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public int? AveragePower
		{
			get
			{
				if (ABPower != null && BAPower != null)
				{
					int abPower = 0;
					int baPower = 0;

					// The average is taken only when both powers parse as integers, otherwise the
					// result is null. Integer division truncates toward zero, so 3 and -4 give 0,
					// and -5 and -6 give -5. The sum of two very large values can overflow.
					if (int.TryParse(ABPower, out abPower) && int.TryParse(BAPower, out baPower))
						return (abPower + baPower) / 2;
				}

				return null;
			}
		}

		/// <summary>
		/// Property of the NetworkConnection class.
		/// </summary>
		public string Stability
		{
			get { return this.stability; }
			set 
			{ 
				if (value != this.stability) 
				{
					this.stability = value;
					OnStabilityChanged();
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for the NetworkConnection class.
		/// </summary>
		/// <param name="moteAId">
		/// Value containing the first endpoint for this connection.
		/// </param>
		/// <param name="moteBId">
		/// Value containing the second endpoint for this connection.
		/// </param>
		public NetworkConnection(byte moteAId, byte moteBId) : this(moteAId, moteBId, null, null, null) { }

		/// <summary>
		/// Constructor for the NetworkConnection class.
		/// </summary>
		/// <param name="moteAId">
		/// Value containing the first endpoint for this connection.
		/// </param>
		/// <param name="moteBId">
		/// Value containing the second endpoint for this connection.
		/// </param>
		/// <param name="abPower">
		/// Value containing the power level between endpoint A and B in 
		/// a direction from A to B.
		/// </param>
		/// <param name="baPower">
		/// Value containing the power level between endpoint A and B in 
		/// a direction from B to A.
		/// </param>
		/// <param name="stability">
		/// Value containing the connection stability for this connection.
		/// </param>
		public NetworkConnection(byte moteAId, byte moteBId, string abPower, string baPower, string stability) 
		{
            // A connection must join two different motes, so equal ids throw ArgumentException.
            if (moteAId == moteBId)
                throw new ArgumentException("Values for connection mote A id and mote B id can be equal.");

			this.moteAId = moteAId;
			this.moteBId = moteBId;
			this.abPower = abPower;
			this.baPower = baPower;
			this.stability = stability;
		}
		#endregion
			
		#region Event Methods
		
		/// <summary>
		/// Executes the PowerChanged event handler.
		/// </summary>
		private void OnPowerChanged()
		{
			// The handler is read and invoked without a local copy, so a handler removed by
			// another thread between the check and the call can cause a NullReferenceException.
			if (PowerChangedEvent != null)
				PowerChangedEvent(this);
		}

		/// <summary>
		/// Executes the StabilityChanged event handler.
		/// </summary>
		private void OnStabilityChanged()
		{
			if (StabilityChangedEvent != null)
				StabilityChangedEvent(this);
		}
		#endregion
			
		#region Non-Member Methods
		/// <summary>
		/// Determines if a NetworkConnection class is equal to another
		/// NetworkConnection class.
		/// </summary>
		/// <param name="obj">
		/// Value containing the Network connection to compare with.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the connection is
		/// equal the this instance.
		/// </returns>
		public override bool Equals(Object obj)
		{
			NetworkConnection item = obj as NetworkConnection;
			return Equals(item);
		}

		/// <summary>
		/// Determines if a NetworkConnection class is equal to another
		/// NetworkConnection class.
		/// </summary>
		/// <param name="connection">
		/// Value containing the Network connection to compare with.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the connection is
		/// equal the this instance.
		/// </returns>
		public bool Equals(NetworkConnection connection)
		{
			if (connection == null)
				return false;

			// Equality is directional, so the pair (3,7) does not equal (7,3). Power and stability
			// take no part in it.
			return (connection.MoteAId == this.MoteAId) && (connection.MoteBId == this.MoteBId);
		}

		/// <summary>
		/// Evaluates whether two NetworkConnection instances are equal.
		/// </summary>
		/// <param name="connectionA">
		/// Value containing the first NetworkConnection instance.
		/// </param>
		/// <param name="connectionB">
		/// Value containing the second NetworkConnection instance.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether both NetworkConnection instances
		/// are equal.
		/// </returns>
		public static bool operator == (NetworkConnection connectionA, NetworkConnection connectionB)
		{
			// A reference check first, then casts to object, so the null tests do not call this
			// operator again.
			if (Object.ReferenceEquals(connectionA, connectionB))
				return true;

			if (((object)connectionA == null) || ((object)connectionB == null))
				return false;
		 
            return (connectionA.MoteAId == connectionB.MoteAId) && (connectionA.MoteBId == connectionB.MoteBId);
		}

		/// <summary>
		/// Evaluates whether two NetworkConnection instances are not equal.
		/// </summary>
		/// <param name="connectionA">
		/// Value containing the first NetworkConnection instance.
		/// </param>
		/// <param name="connectionB">
		/// Value containing the second NetworkConnection instance.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether both NetworkConnection instances
		/// are not equal.
		/// </returns>
		public static bool operator != (NetworkConnection connectionA, NetworkConnection connectionB)
		{
			return !(connectionA == connectionB);
		}

		/// <summary>
		/// Returns a hash value for the current NetworkConnection instance.
		/// </summary>
		/// <returns>
		/// Returns an integer containing the hash key for the current instance.
		/// </returns>
		public override int GetHashCode()
		{
			// Mote A fills bits 8 to 15 and mote B fills bits 0 to 7. Because both are bytes,
			// every ordered pair gets a distinct hash, for example (3,7) gives 0x0307, which is
			// 775.
			return (this.moteAId << 8) | this.moteBId;
		}
		#endregion
			
		#region Other Methods

		/// <summary>
		/// Returns a string representation of the NetworkConnection class.
		/// </summary>
		/// <returns>
		/// Returns a string value containing a string representation
		/// of this instance.
		/// </returns>
		public override string ToString() 
		{
			return String.Format("{{MoteA={0}, MoteB={1}}}", moteAId.ToString(), moteBId.ToString());
		}

		/// <summary>
		/// Determines whether a mote is included as an endpoint for this connection.
		/// </summary>
		/// <param name="moteId">
		/// Value containing the mote id to check.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the mote is an endpoint for
		/// this connection.
		/// </returns>
		public bool HasMote(byte moteId)
		{
			return (moteAId == moteId) || (moteBId == moteId);
		}
		#endregion
	}

	/// <summary>
	/// Implements a collection of type NetworkConnection.
	/// </summary>
	public class NetworkConnectionCollection : IEnumerable<NetworkConnection>
	{
		#region Members
		/// <summary>
		/// Member attribute of the NetworkConnectionCollection class.
		/// Holds a collection of NetworkConnection objects.
		/// </summary>
		private IList<NetworkConnection> items = new List<NetworkConnection>();
		#endregion

		#region Properties
		/// <summary>
		/// Property of the NetworkConnectionCollection class.
		/// </summary>
		public int Count { get { return items.Count; } }

		/// <summary>
		/// Indexer for the NetworkConnectionCollection class.
		/// </summary>
		/// <param name="index">
		/// Value containing the index number within the 
		/// NetworkConnectionCollection list. Must be a value greater
		/// than zero, but less than the Count property.
		/// </param>
		public NetworkConnection this[int index] { get { return items[index]; } }

		/// <summary>
		/// Indexer for the NetworkConnectionCollection class.
		/// </summary>
		/// <param name="moteAId">
		/// Value containing the first endpoint identifier for the 
		/// NetworkConnection to retrieve.
		/// </param>
		/// <param name="moteBId">
		/// Value containing the second endpoint identifier for the 
		/// NetworkConnection to retrieve.
		/// </param>
		/// <returns>
		/// Returns a NetworkConnection instance matching the parameters contained
		/// in the local collection.
		/// </returns>
		public NetworkConnection this[byte moteAId, byte moteBId] 
		{
			get 
			{
				foreach (NetworkConnection item in items) 
				{
					// The lookup is directional, so asking for (7,3) does not find a connection
					// stored as (3,7).
					if (item.MoteAId == moteAId && item.MoteBId == moteBId) 
						return item;
				}	
				return null;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for the NetworkConnectionCollection class.
		/// </summary>
		public NetworkConnectionCollection() { }
		#endregion

		#region Collection Methods
		/// <summary>
		/// Adds a NetworkConnection object to the NetworkconnectionCollection collection.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkConnection object to add to the collection.
		/// </param>
		public void Add(NetworkConnection item) 
		{
			if (item == null) 
				throw new ArgumentNullException("item", "Value for item cannot be null.");

			// A duplicate is any connection with the same ordered pair, found through the
			// overridden Equals. A reversed pair is treated as a different connection.
			if (items.Contains(item)) 
				throw new ArgumentException("Collection already contains this item.");

			items.Add(item);
		}

		/// <summary>
		/// Adds a NetworkConnection object to the NetworkconnectionCollection collection.
		/// </summary>
		/// <param name="moteAId">
		/// Value containing the device id of the first mote connection.
		/// </param>
		/// <param name="moteBId">
		/// Value containing the device id of the second mote connection.
		/// </param>
		/// <param name="abPower">
		/// Value containing the power from endpoint A to endpoint B.
		/// </param>
		/// <param name="baPower">
		/// Value containing the power from endpoint B to endpoint A.
		/// </param>
		/// <param name="stability">
		/// Value containing the stability of the connection.
		/// </param>
		/// <returns>
		/// Returns a NetworkConnection object.
		/// </returns>
		public NetworkConnection Add(byte moteAId, byte moteBId, string abPower, string baPower, string stability) 
		{
			NetworkConnection item = new NetworkConnection(moteAId, moteBId, abPower, baPower, stability);
			Add(item);
			return item;
		}
		
		public bool Remove(NetworkConnection item) 
		{
			return items.Remove(item);
		}

		public bool Remove(byte moteAId, byte moteBId)
		{
			// If the pair is absent, the indexer returns null and Remove returns false.
			return items.Remove(this[moteAId, moteBId]);
		}

		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkConnectionCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		public IEnumerator<NetworkConnection> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator object to loop through the members of the 
		/// NetworkConnectionCollection collection.
		/// </summary>
		/// <returns>
		/// Returns an IEnumerator to loop through the collection.
		/// </returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Determines if the NetworkConnectionCollection contains a given
		/// NetworkConnection instance.
		/// </summary>
		/// <param name="item">
		/// Value containing the NetworkConnection instance to check.
		/// </param>
		/// <returns>
		/// Returns a boolean value indicating whether the NetworkConnection
		/// instance exists in the collection.
		/// </returns>
		public bool Contains(NetworkConnection item)
		{
			foreach (NetworkConnection connection in items)
			{
				if (item == connection)
					return true;
			}

			return false;
		}

		public List<NetworkConnection> GetConnectionsByMoteId(byte moteId)
		{
			List<NetworkConnection> connections = new List<NetworkConnection>();

			foreach (NetworkConnection connection in items)
			{
				// Matches either endpoint, so the list holds connections in both directions in
				// collection order.
				if (connection.HasMote(moteId))
					connections.Add(connection);
			}

			return connections;
		}
		#endregion
	}
}

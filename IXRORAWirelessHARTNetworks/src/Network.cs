using System;
using System.Net;
using System.Collections.Generic;

namespace IXRORA.WirelessHART.Networks
{
    /// <summary>
    /// Keeps devices and connections in step with the diagnostics read from the gateway address;
    /// each Refresh raises one added, updated or removed event per change, framed by Refreshing and
    /// Refreshed.
    /// </summary>
    public class Network
	{
		// <summary>
		// Occurs before the Network becomes being refreshed.
		// </summary>
		public event NetworkRefreshingEventHandler Refreshing;

		// <summary>
		// Occurs after the Network is refreshed.
		// </summary>
		public event NetworkRefreshedEventHandler Refreshed;

		// <summary>
		// Occurs when error occurs.
		// </summary>
		public event NetworkCommunicationExceptionEventHandler RefreshError;
		
		// <summary>
		// Occurs when a device added to the Network.
		// </summary>
		public event NetworkDeviceAddedEventHandler DeviceAdded;
				
		// <summary>
		// Occurs when a device removed from the Network.
		// </summary>
		public event NetworkDeviceRemovedEventHandler DeviceRemoved;
		
		// <summary>
		// Occurs when a device updated.
		// </summary>
		public event NetworkDeviceUpdatedEventHandler DeviceUpdated;
		
		// <summary>
		// Occurs when a connection added to the Network.
		// </summary>
		public event NetworkConnectionAddedEventHandler ConnectionAdded;
		
		// <summary>
		// Occurs when a connection updated.
		// </summary>
		public event NetworkConnectionUpdatedEventHandler ConnectionUpdated;
		
		// <summary>
		// Occurs when a connection removed from the Network.
		// </summary>
		public event NetworkConnectionRemovedEventHandler ConnectionRemoved;
        
        private string ipAddress;

		// <summary>
		// Gets or sets the IPAddress of the Network.
		// </summary>
		public string IPAddress 
		{
			get
			{
				return ipAddress;
			}
			set
			{
				ipAddress = value;
			}
		}
				
		// <summary>
		// Initializes a new instance of the Network class.
		// </summary>
		public Network()
			:this(null)
		{}
		
		// <summary>
		// Container for all devices in this Network.
		// </summary>
		private NetworkDeviceCollection devices = new NetworkDeviceCollection();
		
		// <summary>
		// Container for all connections in this Network.
		// </summary>
		private NetworkConnectionCollection connections = new NetworkConnectionCollection();
		
		/// <summary>
		/// A null address is accepted here and passed on unchanged to the diagnostics load on each
		/// Refresh.
		/// </summary>
		public Network(string ipAddress)
		{
			this.ipAddress = ipAddress;
		}
		
		// <summary>
		// Refreshes this Network. An exception raises RefreshError, then Refreshed, and still
		// reaches the caller.
		// </summary>
		public void Refresh()
		{
			try
			{
				this.RefreshDevicesAndConnections();
			}
			catch (Exception exception)
			{
				this.OnRefreshError(exception);
				this.OnRefreshed();
				throw;
			}
		}

		// <summary>
		// Reads the links from the gateway and adds, updates and removes devices and connections
		// to match them, between Refreshing and Refreshed.
		// </summary>
		private void RefreshDevicesAndConnections()
		{
			// Refreshing is raised before any network read, so handlers run even if the load then
			// throws.
			this.OnRefreshing();
			
			NetworkDiagnostics diagnostics = new NetworkDiagnostics();
            // Each entry describes one link between two motes, with power in both directions and a
            // stability value.
            NetworkDiagnosticsConnectionDataMapperCollection connInfo = diagnostics.LoadMoteInfo(this.ipAddress);
			
			// Ids seen in this pass; anything held but not listed here is treated as lost once the
			// loop ends.
			List<string> appliedConnectionIds = new List<string>();
			List<byte> appliedDeviceIds = new List<byte>();
			
			foreach (NetworkDiagnosticsConnectionDataMapper m in connInfo)
			{
				NetworkConnection c = new NetworkConnection(m.MoteA, m.MoteB, m.ABPower, m.BAPower, m.Stability);
				// A connection already held raises only an updated event; the new object built
				// from this entry is not stored.
				if (!this.connections.Contains(c))
				{
					// Both end devices must exist before the connection is added, so DeviceAdded
					// always comes before the ConnectionAdded that uses it.
					if (!this.devices.Contains(m.MoteA))
					{
						NetworkDevice d = NetworkDeviceFactory.Create(m.MoteA);
						d.IsConnected = true;
						this.devices.Add(d);
						this.OnDeviceAdded(d);
					}
					if (!this.devices.Contains(m.MoteB))
					{
						NetworkDevice d = NetworkDeviceFactory.Create(m.MoteB);
						d.IsConnected = true;
						this.devices.Add(d);
						this.OnDeviceAdded(d);
					}
					
					this.connections.Add(c);
					this.OnConnectionAdded(c);
				}
				else
				{
					this.OnConnectionUpdated(c);
				}
				
				// The same link or mote can appear in several entries, so ids are recorded only
				// once.
				if (!appliedConnectionIds.Contains(c.Id))
				{
					appliedConnectionIds.Add(c.Id);
				}
				if(!appliedDeviceIds.Contains(m.MoteA))
				{
					appliedDeviceIds.Add(m.MoteA);
				}
				if(!appliedDeviceIds.Contains(m.MoteB))
				{
					appliedDeviceIds.Add(m.MoteB);
				}
			}
			
			// The gateway (id 0) is always kept in the Network.
			if (this.devices.Count == 0)
			{
				// With no links reported the collection is empty, and the gateway is created so
				// the model never ends up without it.
				NetworkDevice gateway = NetworkDeviceFactory.Create("Gateway", 0);
				gateway.IsConnected = true;
				this.devices.Add(gateway);
				appliedDeviceIds.Add(0);
				this.OnDeviceAdded(gateway);
			}
			else
			{
				// Id 0 is marked as seen on both paths so the removal pass below never drops the
				// gateway.
				appliedDeviceIds.Add(0);
				// This assumes the entry at index 0 is the gateway; the collection indexer is also
				// used with a device id further down.
				this.OnDeviceUpdated(this.devices[0]);
			}
			
				// Removal runs only after every entry is applied, so a device is dropped only when
				// no link in this pass names it.
				List<byte> removedDeviceIds = new List<byte>();
				
				foreach (NetworkDevice dev in this.devices)
				{
					if(!appliedDeviceIds.Contains(dev.Id))
					{
						removedDeviceIds.Add(dev.Id);
					}
				}
				
				List<NetworkConnection> removedConnections = new List<NetworkConnection>();
			
				foreach(byte id in removedDeviceIds)
				{
					// Links of a lost device go first, so no link is left pointing at a device
					// that is gone.
					foreach(NetworkConnection conn in this.connections.GetConnectionsByMoteId(id))
					{
						if(!removedConnections.Contains(conn))
						{
							removedConnections.Add(conn);
						}
					}
				}
				
				// Links no longer reported are dropped too, even when both of their ends are still
				// present.
				foreach(NetworkConnection conn in this.connections)
				{
					if(!appliedConnectionIds.Contains(conn.Id) && !removedConnections.Contains(conn))
					{
						removedConnections.Add(conn);
					}
				}

				// Removals are gathered into lists first because changing a collection while
				// enumerating it throws.
				foreach(NetworkConnection removedConn in removedConnections)
				{
					this.connections.Remove(removedConn);
					this.OnConnectionRemoved(removedConn);
				}
				
				// Devices are removed after their connections, so ConnectionRemoved always comes
				// before the DeviceRemoved for an end.
				foreach(byte id in removedDeviceIds)
				{
					// Looks the device up by id through the collection indexer.
					NetworkDevice removedDev = this.devices[id];
					
					this.devices.Remove(removedDev);
					this.OnDeviceRemoved(removedDev);
				}
				
			// Refreshed is raised here when the whole pass finishes; after an exception Refresh
			// raises it.
			this.OnRefreshed();
		}
		
		// <summary>
		// Raises the refreshing event.
		// </summary>
		private void OnRefreshing()
		{
			if(this.Refreshing != null)
			{
				this.Refreshing(this);
			}
		}
		
		// <summary>
		// Raises the refreshed event.
		// </summary>
		private void OnRefreshed()
		{
			if(this.Refreshed != null)
			{
				this.Refreshed(this);
			}
		}

		// <summary>
		// Raises the refresh error event.
		// </summary>
		private void OnRefreshError(Exception exception)
		{
			if(this.RefreshError != null)
			{
				this.RefreshError(this, new NetworkCommunicationExceptionEventArgs(exception));
			}
		}
		
		// <summary>
		// Raises the device added event.
		// </summary>
		private void OnDeviceAdded(NetworkDevice device)
		{
			if(this.DeviceAdded != null)
			{
				this.DeviceAdded(this, new NetworkDeviceEventArgs(device));
			}
		}
		
		// <summary>
		// Raises the device removed event.
		// </summary>
		private void OnDeviceRemoved(NetworkDevice device)
		{
			if(this.DeviceRemoved != null)
			{
				this.DeviceRemoved(this, new NetworkDeviceEventArgs(device));
			}
		}
		
		// <summary>
		// Raises the device updated event.
		// </summary>
		private void OnDeviceUpdated(NetworkDevice device)
		{
			if(this.DeviceUpdated != null)
			{
				this.DeviceUpdated(this, new NetworkDeviceEventArgs(device));
			}
		}
		
		// <summary>
		// Raises the connection added event.
		// </summary>
		private void OnConnectionAdded(NetworkConnection connection)
		{
			if(this.ConnectionAdded != null)
			{
				this.ConnectionAdded(this, new NetworkConnectionEventArgs(connection));
			}
		}
		
		// <summary>
		// Raises the connection updated event.
		// </summary>
		private void OnConnectionUpdated(NetworkConnection connection)
		{
			if(this.ConnectionUpdated != null)
			{
				this.ConnectionUpdated(this, new NetworkConnectionEventArgs(connection));
			}
		}
		
		// <summary>
		// Raises the connection removed event.
		// </summary>
		private void OnConnectionRemoved(NetworkConnection connection)
		{
			if(this.ConnectionRemoved != null)
			{
				this.ConnectionRemoved(this, new NetworkConnectionEventArgs(connection));
			}
		}
	}
}

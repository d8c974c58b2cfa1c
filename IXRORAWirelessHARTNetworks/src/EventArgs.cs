/*
 * Wraps the device, connection or exception that the network's add, update, remove and refresh
 * error events hand to their handlers. Each constructor throws ArgumentNullException on null, and
 * the wrapped value has only a getter, so handlers always receive a non-null payload.
 */
using System;

namespace IXRORA.WirelessHART.Networks
{
	public class NetworkDeviceEventArgs: EventArgs
	{
		private NetworkDevice device;
		
		public NetworkDevice Device
		{
			get
			{
				return this.device;
			}
		}
		
		public NetworkDeviceEventArgs(NetworkDevice device)
		{
			if(device == null)
			{
				throw new ArgumentNullException("Value for device cannot be null.");
			}
			
			this.device = device;
		}
	}
	
	public class NetworkConnectionEventArgs: EventArgs
	{
		private NetworkConnection connection;
		
		public NetworkConnection Connection
		{
			get
			{
				return this.connection;
			}
		}
		
		public NetworkConnectionEventArgs(NetworkConnection connection)
		{
			if(connection == null)
			{
			    throw new ArgumentNullException("Value for connection cannot be null.");
			}
			
			this.connection = connection;
		}
	}
	
	public class NetworkCommunicationExceptionEventArgs: EventArgs
	{
		/// <summary>
		/// Holds the exception that Refresh caught, which Refresh still rethrows to its caller
		/// after raising the event.
		/// </summary>
		private Exception exception;
		
		public Exception Exception
		{
			get
			{
				return this.exception;
			}
		}
		
		public NetworkCommunicationExceptionEventArgs(Exception exception)
		{
			if(exception == null)
			{
				throw new ArgumentNullException("Value for exception cannot be null.");
			}
			
			this.exception = exception;
		}
	}
}

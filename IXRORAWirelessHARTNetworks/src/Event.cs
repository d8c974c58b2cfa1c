namespace IXRORA.WirelessHART.Networks
{
	/// <summary>
	/// Represents the method that will handle the refreshing event of an Network instance.
	/// </summary>
	public delegate void NetworkRefreshingEventHandler(object sender);
	
	/// <summary>
	/// Represents the method that will handle the refreshed event of an Network instance.
	/// </summary>
	public delegate void NetworkRefreshedEventHandler(object sender);
	
	/// <summary>
	/// Represents the method that will handle the refresh error event of an Network instance.
	/// </summary>
	public delegate void NetworkCommunicationExceptionEventHandler(object sender, NetworkCommunicationExceptionEventArgs e);

	/// <summary>
	/// Represents the method that will handle the device added event of an Network instance.
	/// </summary>
	public delegate void NetworkDeviceAddedEventHandler(object sender, NetworkDeviceEventArgs e);
	
	/// <summary>
	/// Represents the method that will handle the device removed event of an Network instance.
	/// </summary>
	public delegate void NetworkDeviceRemovedEventHandler(object sender, NetworkDeviceEventArgs e);
	
	/// <summary>
	/// Represents the method that will handle the device updated event of an Network instance.
	/// </summary>
	public delegate void NetworkDeviceUpdatedEventHandler(object sender, NetworkDeviceEventArgs e);
	
	/// <summary>
	/// Represents the method that will handle the connection added event of an Network instance.
	/// </summary>
	public delegate void NetworkConnectionAddedEventHandler(object sender, NetworkConnectionEventArgs e);
	
	/// <summary>
	/// Represents the method that will handle the connection updated event of an Network instance.
	/// </summary>
	public delegate void NetworkConnectionUpdatedEventHandler(object sender, NetworkConnectionEventArgs e);
	
	/// <summary>
	/// Takes only the sender, so a handler must read the new power from the sender itself.
	/// </summary>
	public delegate void NetworkConnectionPowerChangedEventHandler(object sender);
	
	/// <summary>
	/// Takes only the sender, so a handler must read the new stability from the sender itself.
	/// </summary>
	public delegate void NetworkConnectionStabilityChangedEventHandler(object sender);
	
	/// <summary>
	/// Represents the method that will handle the connection removed event of an Network instance.
	/// </summary>
	public delegate void NetworkConnectionRemovedEventHandler(object sender, NetworkConnectionEventArgs e);
}

namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Defines GatewayPollingStoppedEventHandler delegate. This delegate is raised,
    /// when GatewayDevicePolling process stopped
    /// </summary>
    internal delegate void GatewayPollingStoppedEventHandler();
}

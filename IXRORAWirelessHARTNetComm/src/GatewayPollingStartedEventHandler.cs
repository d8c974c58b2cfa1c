namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Defines GatewayPollingStartedEventHandler delegate. This delegate is raised,
    /// when GatewayDevicePolling process completed first connect
    /// </summary>
    internal delegate void GatewayPollingStartedEventHandler();
}

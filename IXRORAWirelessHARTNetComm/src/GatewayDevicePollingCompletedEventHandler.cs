namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Defines GatewayDevicePollingCompletedEventHandler delegate. This delegate is raised,
    /// when complete GatewayDevice polling process is competed
    /// </summary>
    internal delegate void GatewayDevicePollingCompletedEventHandler();
}

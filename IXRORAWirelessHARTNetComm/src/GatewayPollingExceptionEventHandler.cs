namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Defines GatewayPollingExceptionEventHandler delegate. This delegate is raised,
    /// when gateway polling process occurs an exception
    /// </summary>
    internal delegate void GatewayPollingExceptionEventHandler(string errorText);
}

using System;
using FieldTalk;

namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Represents a gateway that has devices (slaves).
    /// </summary>
    internal class Gateway
    {
        #region Events

        /// <summary>
        /// Occurs when gateway polling has been initiated.
        /// </summary>
        public event GatewayPollingStartedEventHandler PollingStarted;

        /// <summary>
        /// Occurs when gateway polling has stopped.
        /// </summary>
        public event GatewayPollingStoppedEventHandler PollingStopped;

        /// <summary>
        /// Occurs when gateway exception has been thrown while polling devices for value updates.
        /// </summary>
        public event GatewayPollingExceptionEventHandler PollingException;

        #endregion

        #region Fields

        private string ipAddress;
        private short portNo;
        /// <summary>
        /// Fixed capacity of 250 slots; a null slot is free. AddDevice fills the first free slot
        /// and does nothing once all 250 are taken.
        /// </summary>
        private FieldDevice[] devices = new FieldDevice[250];
        private bool isPolling;
        private System.Threading.Timer pollingTimer;
        private System.Threading.TimerCallback pollingTimerDelegate;
        private MbusTcpMasterProtocol master = new MbusTcpMasterProtocol();

        /// <summary>
        /// One slot per read done for a device in pollDevices, reused for each device in turn, so
        /// results never outlive one device's pass.
        /// </summary>
        private GatewayCommandResult[] commandResults = new GatewayCommandResult[6];

        private EventLog eventLog;

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets or sets the IP address of the gateway on the network.
        /// </summary>
        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// Gets or sets the port number for network IO operations.
        /// </summary>
        public short PortNo
        {
            get { return portNo; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("PortNo", "Value must be greater than or equal to 0.");

                portNo = value;
            }
        }

        /// <summary>
        /// Gets an array of devices that exist under this gateway.
        /// </summary>
        public FieldDevice[] Devices
        {
            get { return devices; }
        }

        /// <summary>
        /// Determines whether or not the gateway can begin polling the registered devices.
        /// </summary>
        public bool CanPoll
        {
            // Polling needs an address and at least one registered device; the port is not checked
            // here because zero is allowed.
            get { return !String.IsNullOrEmpty(ipAddress) && HasDevices; }
        }

        /// <summary>
        /// Gets the indicator for whether or not the gateway is currently polling (monitoring) the registered devices.
        /// </summary>
        public bool IsPolling
        {
            get { return isPolling; }
        }

        /// <summary>
        /// Determines whether or not the gateway has registered devices.
        /// </summary>
        public bool HasDevices
        {
            get
            {
                // Scans every slot because devices can sit anywhere in the array, not only at the
                // front.
                for (int i = 0; i < devices.Length; i++)
                {
                    if (devices[i] != null)
                        return true;
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the Gateway class with default properties.
        /// </summary>
        public Gateway()
            : this(null, 0)
        {

        }

        /// <summary>
        /// Initializes a new instance of the Gateway class with the specified properties.
        /// </summary>
        /// <param name="ipAddress">The IP address of the gateway on the network.</param>
        /// <param name="portNo">The port number for network IO operations.</param>
        public Gateway(string ipAddress, short portNo)
        {
            this.ipAddress = ipAddress;
            this.portNo = portNo;

            // instantiate delegate for polling mechanism
            this.pollingTimerDelegate = new System.Threading.TimerCallback(pollDevices);
        }

        /// <summary>
        /// Removes all devices registered with this gateway.
        /// </summary>
        public void Clear()
        {
            // Slots are nulled rather than the array replaced, so callers holding the array from
            // Devices see the cleared state.
            for (int i = 0; i < devices.Length; i++)
                devices[i] = null;
        }

        /// <summary>
        /// Adds the specified device to the register.
        /// </summary>
        /// <param name="device">The slave device (FieldDevice) to add to the register.</param>
        public void AddDevice(FieldDevice device)
        {
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i] == null)
                {
                    devices[i] = device;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets an array of slave IDs, which contains 0 where there are no registered devices.
        /// </summary>
        public int[] GetDeviceIds()
        {
            // The result always has 250 entries, keeping each index aligned with its slot in
            // Devices.
            int[] deviceIds = new int[devices.Length];

            for (int i = 0; i < devices.Length; i++)
                deviceIds[i] = (devices[i] != null) ? devices[i].Id : 0;

            return deviceIds;
        }

        /// <summary>
        /// Polls registered devices in the set interval to retrieve new Modbus values.
        /// </summary>
        public void StartPolling(int period)
        {
            // The period is in milliseconds, from 2,000 to 60,000 (2 s to 1 min).
            if (period < 2000 || period > 60000)
                throw new ArgumentOutOfRangeException("period", "Value must be between 2,000 and 60,000 milli seconds.");

            // The flag is set and subscribers told before the timer exists, because a due time of
            // 0 makes the first poll start at once on a thread pool thread.
            this.isPolling = true;
            OnPollingStarted();

            // initialize timer to poll registered devices over the specified period of time
            this.pollingTimer = new System.Threading.Timer(pollingTimerDelegate, null, 0, period);
        }

        /// <summary>
        /// Gets values from registered devices.
        /// </summary>
        private void pollDevices(object state)
        {
            // A tick that comes while the last one is still reading is skipped, so two ticks never
            // share the master connection and commandResults.
            if (!System.Threading.Monitor.TryEnter(master))
                return;

            // This runs on the timer's thread, where an exception would end the process; it stops
            // polling and is reported through PollingException instead.
            try
            {
                readDevices();
            }
            catch (Exception ex)
            {
                // The connection this tick opened is closed before polling stops.
                if (master.isOpen())
                    master.closeProtocol();

                OnPollingException(ex.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(master);
            }
        }

        private void readDevices()
        {
            // update port number from configuration
            master.port = portNo;
            master.setTimeout(Properties.Settings.Default.GatewayTimeout);
            master.setRetryCnt(2);

            // The connection is opened and closed on every tick, so each poll reads the current
            // port and timeout settings.
            int returnCode = master.openProtocol(ipAddress);

            // return if we have no ability to connect
            if (returnCode != 0)
            {
                // A connection failure is only written to the event log; no device is told and
                // polling carries on at the next tick.
                string exceptionText = String.Format(
                    "Unable to connect to gateway: {0}. [exception code {1}]",
                    BusProtocolErrors.getBusProtocolErrorText(returnCode),
                    returnCode.ToString());

                if (eventLog != null)
                    eventLog.Write(exceptionText);

                // Closes the protocol only if it reports open, so a failed open is not left half
                // open before returning.
                if (master.isOpen())
                    master.closeProtocol();
                
                return;
            }

            // The tick reads a copy of the slots, so a Clear on another thread cannot empty a slot
            // between its null check and its use.
            FieldDevice[] devices = (FieldDevice[])this.devices.Clone();

            // Devices are read one after another over the single connection; a slow device delays
            // the ones after it within the same tick.
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i] != null)
                {
                    // remove current values from registered device
                    devices[i].ClearVariables();

                    // Each call reads regCount registers from startReg; for example (17, 3) asks
                    // for three registers starting at 17, which executeReadCommand sends as 18.
                    commandResults[0] = executeReadCommand(devices[i].Id, 17, 3);
                    commandResults[1] = executeReadCommand(devices[i].Id, 24, 9);
                    commandResults[2] = executeReadCommand(devices[i].Id, 38, 4);
                    commandResults[3] = executeReadCommand(devices[i].Id, 156, 1);
                    commandResults[4] = executeReadCommand(devices[i].Id, 201, 16);
                    commandResults[5] = executeReadCommand(devices[i].Id, 217, 12);

                    // exception code 171 = device not found
                    // exception code 166 = data stored in cache is stale
                    if (commandResults[0].ReturnCode != 171 && commandResults[0].ReturnCode != 166 && commandResults[0].ReturnCode != 68)
                    {
                        // dissolve results into values

                        // long tag (cache)
                        devices[i].LongTag = commandResults[4].ConvertToString(0, 16);

                        // primary process variable
                        devices[i].PrimaryVariable.UnitCode = commandResults[0].ConvertToByte(0);
                        // The unit takes the low byte of register 0 and the float spans registers
                        // 1 and 2, so indexes given to the Convert methods are register offsets,
                        // not byte offsets.
                        devices[i].PrimaryVariable.Value = commandResults[0].ConvertToFloat(1);
                        devices[i].PrimaryVariable.ClassificationCode = commandResults[2].ConvertToByte(0);

                        // secondary process variable
                        devices[i].SecondaryVariable.UnitCode = commandResults[1].ConvertToByte(0);
                        // The nine registers of this read hold three groups of three: unit in
                        // register 0, 3 or 6 and the float in the two registers after it.
                        devices[i].SecondaryVariable.Value = commandResults[1].ConvertToFloat(1);
                        devices[i].SecondaryVariable.ClassificationCode = commandResults[2].ConvertToByte(1);

                        // tertiary process variable
                        devices[i].TertiaryVariable.UnitCode = commandResults[1].ConvertToByte(3);
                        devices[i].TertiaryVariable.Value = commandResults[1].ConvertToFloat(4);
                        devices[i].TertiaryVariable.ClassificationCode = commandResults[2].ConvertToByte(2);                      

                        // quaternary process variable
                        devices[i].QuaternaryVariable.UnitCode = commandResults[1].ConvertToByte(6);
                        devices[i].QuaternaryVariable.Value = commandResults[1].ConvertToFloat(7);
                        devices[i].QuaternaryVariable.ClassificationCode = commandResults[2].ConvertToByte(3);

                        // battery life
                        devices[i].BatteryLife = commandResults[3].ConvertToUInt16(0);

                        // process message
                        devices[i].Message = commandResults[5].ConvertToString(0, 12);

                        // inform subscribers that device polling has completed
                        devices[i].OnPollingCompleted();
                    }
                    else
                    {
                        // format error text depending on whether failed because of cache or no device detected
                        String exceptionText;

                        // These branches report fixed codes 6 and 11 in the text instead of the
                        // raw 166 and 171 returned.
                        if(commandResults[0].ReturnCode == 166)
                            exceptionText = String.Format(
                                "Unable to poll Slave ID {0}: {1} [exception code {2}]",
                                devices[i].Id.ToString(),
                                "Data stored in cache is stale. The device should update momentarily.",
                                "6");
                        else if(commandResults[0].ReturnCode == 171)
                            exceptionText = String.Format(
                                "Unable to poll Slave ID {0}: {1} [exception code {2}]",
                                devices[i].Id.ToString(),
                                "The targeted device is not present. Check connections and slave id.",
                                "11");
                        else
                            exceptionText = String.Format(
                                "Unable to poll Slave ID {0}: {1}. [exception code {2}]",
                                devices[i].Id.ToString(),
                                BusProtocolErrors.getBusProtocolErrorText(commandResults[0].ReturnCode),
                                commandResults[0].ReturnCode.ToString());

                        // alert current device that we failed to poll values for it
                        devices[i].OnPollingException(exceptionText);
                    }
                }
            }

            master.closeProtocol();
        }

        /// <summary>
        /// Stops monitoring (polling) registered devices for new Modbus values.
        /// </summary>
        public void StopPolling()
        {
            // Disposing the timer stops further ticks; a tick already running still finishes and
            // may raise device events after IsPolling is false.
            if (pollingTimer != null)
            {
                pollingTimer.Dispose();
                pollingTimer = null;
            }

            this.isPolling = false;
            OnPollingStopped();
        }

        public void SetEventLog(EventLog eventLog)
        {
            this.eventLog = eventLog;
        }

        private void OnPollingStarted()
        {
            if (PollingStarted != null)
                PollingStarted();
        }

        private void OnPollingStopped()
        {
            if (PollingStopped != null)
                PollingStopped();
        }

        public void OnPollingException(string errorText)
        {
            // Any error passed in stops polling before subscribers hear about it, so handlers see
            // IsPolling as false.
            StopPolling();

            if (PollingException != null)
                PollingException(errorText);
        }

        private GatewayCommandResult executeReadCommand(int deviceId, int startReg, int regCount)
        {
            short[] regData = new short[regCount];
            // The register number is shifted by one, so callers give a zero-based register and the
            // library receives it one-based.
            int returnCode = master.readMultipleRegisters(deviceId, startReg + 1, regData);

            return new GatewayCommandResult(returnCode, regData);
        }
    }
}

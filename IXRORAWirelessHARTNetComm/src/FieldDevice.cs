/*
 * Holds the latest polled readings for one device, identified by Id: four process variables, a
 * long tag, a battery life and a message. It also carries two events, completion and failure of a
 * poll, which outside code raises through OnPollingCompleted and OnPollingException. A view such
 * as FieldDeviceViewPanel subscribes to them and reads the properties when they fire.
 * ClearVariables drops the readings but keeps the Id.
 */
using IXRORA.HART;

namespace IXRORA.WirelessHARTNetComm
{
    class FieldDevice
    {
        private int id;
        /// <summary>
        /// The variables start as empty instances rather than null, so readers can dereference them
        /// before the first poll.
        /// </summary>
        private ProcessVariable primaryVariable = new ProcessVariable();
        private ProcessVariable secondaryVariable = new ProcessVariable();
        private ProcessVariable tertiaryVariable = new ProcessVariable();
        private ProcessVariable quaternaryVariable = new ProcessVariable();
        /// <summary>
        /// Null means no battery life has been read; the view also shows UInt16.MaxValue as
        /// missing.
        /// </summary>
        private uint? batteryLife = null;
        private string longTag;
        private string message;

        /// <summary>
        /// Private backing delegates for the public events below, so only this class can invoke
        /// them; outside code raises them through the On methods.
        /// </summary>
        private event GatewayDevicePollingCompletedEventHandler pollingCompleted;
        private event GatewayPollingExceptionEventHandler pollingException;

        public FieldDevice()
        {
        }

        public FieldDevice(int id)
        {
            this.id = id;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string LongTag
        {
            get { return longTag; }
            set { longTag = value; }
        }

        public ProcessVariable PrimaryVariable
        {
            get { return primaryVariable; }
            set { primaryVariable = value; }
        }

        public ProcessVariable SecondaryVariable
        {
            get { return secondaryVariable; }
            set { secondaryVariable = value; }
        }

        public ProcessVariable TertiaryVariable
        {
            get { return tertiaryVariable; }
            set { tertiaryVariable = value; }
        }

        public ProcessVariable QuaternaryVariable
        {
            get { return quaternaryVariable; }
            set { quaternaryVariable = value; }
        }

        public uint? BatteryLife
        {
            get { return batteryLife; }
            set { batteryLife = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public event GatewayDevicePollingCompletedEventHandler PollingCompleted
        {
            add { pollingCompleted += value; }
            remove { pollingCompleted -= value; }
        }

        public event GatewayPollingExceptionEventHandler PollingException
        {
            add { pollingException += value; }
            remove { pollingException -= value; }
        }

        /// <summary>
        /// Runs every handler synchronously on the caller's thread; with no handler attached it
        /// does nothing.
        /// </summary>
        public void OnPollingCompleted()
        {
            if (pollingCompleted != null)
            {
                pollingCompleted();
            }
        }

        /// <summary>
        /// The error text goes unchanged to every handler; with none attached the call is a no-op.
        /// </summary>
        public void OnPollingException(string errorText)
        {
            if (pollingException != null)
            {
                pollingException(errorText);
            }
        }

        /// <summary>
        /// New ProcessVariable instances are assigned rather than the old ones being emptied, so
        /// any reference taken earlier from a getter keeps its old values.
        /// </summary>
        public void ClearVariables()
        {
            longTag = null;
            primaryVariable = new ProcessVariable();
            secondaryVariable = new ProcessVariable();
            tertiaryVariable = new ProcessVariable();
            quaternaryVariable = new ProcessVariable();
            batteryLife = null;
            message = null;
        }
    }
}

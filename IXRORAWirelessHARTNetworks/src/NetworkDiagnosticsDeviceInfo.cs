using System;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Holds the integer values parsed from one DEVICEn element. It cannot be changed after it is
	/// built.
	/// </summary>
	public class NetworkDiagnosticsDeviceInfo 
	{
		#region Members
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
        private int slaveId;
		#endregion

		#region Properties
		
		/// <summary>
		/// Property of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
		public int SlaveId
		{
			get { return this.slaveId; }
		}

		/// <summary>
		/// Data member of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
        private int status;

		/// <summary>
		/// Property of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
		public int Status
		{
			get { return this.status; }
		}

		/// <summary>
		/// Data member of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
		private int deviceFlag;
		
		/// <summary>
		/// Property of the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
		public int DeviceFlag
		{
			get { return this.deviceFlag; }
		}
		
		#endregion

		#region Constructor
		
		/// <summary>
		/// Constructor for the NetworkDiagnosticsDeviceInfo class.
		/// </summary>
		/// <param name="slaveId">
		/// Value containing the Slave Id of the device.
		/// </param>
		/// <param name="status">
		/// Value containing the value of the Status register of the device.
		/// </param>
		/// <param name="deviceFlag">
		/// Value containing the Device Flag of the device.
		/// </param>
        public NetworkDiagnosticsDeviceInfo(string slaveId, string status, string deviceFlag) 
		{
            // Each value must parse as an Int32 under the current culture. Null, empty or hex text
            // throws FormatException.
            if (!int.TryParse(slaveId, out this.slaveId))
                throw new FormatException(String.Format("Value for slaveId ({0}) could not be parsed into an integer data type.", slaveId));

            if (!int.TryParse(status, out this.status))
                throw new FormatException(String.Format("Value for status ({0}) could not be parsed into an integer data type.", status));

            if (!int.TryParse(deviceFlag, out this.deviceFlag))
                throw new FormatException(String.Format("Value for deviceFlag ({0}) could not be parsed into an integer data type.", deviceFlag));
		}
		
		#endregion
			
		#region Non-Member Methods
		
		public override string ToString() 
		{
			return String.Format("{{SlaveId={0}, Status={1}, DeviceFlag={2}}}", slaveId.ToString(), status.ToString(), deviceFlag.ToString());
		}
		
		#endregion
	}
}

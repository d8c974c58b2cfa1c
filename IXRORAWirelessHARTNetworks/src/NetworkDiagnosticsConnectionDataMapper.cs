using System;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Defines a network device connection data mapping that maps
	/// the available connection data for two device endpoints that
	/// are part of a network diagnostics device info data request.
	/// </summary>
	public class NetworkDiagnosticsConnectionDataMapper 
	{
		#region Members
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		private byte moteA;
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		private byte moteB;
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		private string abPower;
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		private string baPower;
		
		/// <summary>
		/// Data member of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		private string stability;
		
		#endregion

		#region Properties
		
		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		public byte MoteA
		{
			get { return this.moteA; }
		}

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		public byte MoteB
		{
			get { return this.moteB; }
		}

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		public string ABPower
		{
			get { return this.abPower; }
		}

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		public string BAPower
		{
			get { return this.baPower; }
		}

		/// <summary>
		/// Property of the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		public string Stability
		{
			get { return this.stability; }
		}
		
		#endregion

		#region Constructor
		
		/// <summary>
		/// Constructor for the NetworkDiagnosticsConnectionDataMapper class.
		/// </summary>
		/// <param name="moteA">
		/// Value containing the mote id of the first endpoint that was
		/// included with the node request.
		/// </param>
		/// <param name="moteB">
		/// Value containing the mote id of the second endpoint that was
		/// included with the node request.
		/// </param>
		/// <param name="abPower">
		/// Value containing the power at endpoint A that was sent from
		/// endpoint B.
		/// </param>
		/// <param name="baPower">
		/// Value containing the power at endpoint B that was sent from
		/// endpoint A.
		/// </param>
		/// <param name="stability">
		/// Value containing a measure for the stability between the two
		/// endpoints.
		/// </param>
		public NetworkDiagnosticsConnectionDataMapper(string moteA, string moteB, string abPower, string baPower, string stability) 
		{
            // Mote ids must parse as a byte, 0 through 255, under the current culture. A value
            // such as "256", "-1" or a null string throws FormatException.
            if (!byte.TryParse(moteA, out this.moteA))
                throw new FormatException(String.Format("Value for moteAId ({0}) could not be parsed into a byte data type.", moteA));

            if (!byte.TryParse(moteB, out this.moteB))
                throw new FormatException(String.Format("Value for moteBId ({0}) could not be parsed into a byte data type.", moteB));

            // The power and stability strings are stored as given and are never parsed, so they
            // may be empty.
            this.abPower = abPower;
            this.baPower = baPower;
            this.stability = stability;
		}
		
		#endregion
			
		#region Non-Member Methods
		
		public override string ToString() 
		{
			// The doubled braces print literal braces, so the output looks like "{MoteA=3,
			// MoteB=7, ...}".
			return String.Format("{{MoteA={0}, MoteB={1}, ABPower={2}, BAPower={3}, Stability={4}}}", moteA.ToString(), moteB.ToString(), abPower, baPower, stability);
		}
		
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text.RegularExpressions;
using System.Xml;

namespace IXRORA.WirelessHART.Networks 
{
	/// <summary>
	/// Implements diagnostics for device networks, specifically the ability to parse
	/// data files that detail volatile diagnostics for a device such as available
	/// network connecitons.
	/// </summary>
	public sealed class NetworkDiagnostics
	{
        private static RemoteCertificateValidationCallback _msOldServerCertificateValidationCallback;

        private static RemoteCertificateValidationCallback _msOldRequestServerCertificateValidationCallback;

		#region Constructor

		/// <summary>
		/// Constructor for the NetworkDiagnostics class.
		/// </summary>
        public NetworkDiagnostics()
        {
        }

		#endregion

		#region Network Diagnostics Members
		
		/// <summary>
		/// Loads mote diagostics information from a device, including available
		/// network connections. The mote information is returned in a collection.
		/// </summary>
		/// <param name="ipAddress">
		/// IP Address of the device to load mote information from.
		/// </param>
		/// <returns>
		/// Returns a NetworkDiagnosticsConnectionDataMapperCollection containing
		/// data that maps mote diagnostics connection data.
		/// </returns>
		public NetworkDiagnosticsConnectionDataMapperCollection LoadMoteInfo(string ipAddress)
		{
            if (String.IsNullOrEmpty(ipAddress))
                throw new ArgumentException("Value for ipAddress cannot be null or empty string.");

            string request = String.Format("https://{0}/XML/MoteInfo.xml", ipAddress);

			// XmlResolver is cleared before any load so that DTDs and external entities named in
			// the gateway response are never fetched.
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;

			HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(request);
			using (HttpWebResponse webResponse = GetResponse(webRequest))
			{
				// Any status other than OK leaves the document empty, and the parser below then
				// throws for the missing root node instead of returning an empty collection.
				if (webResponse.StatusCode == HttpStatusCode.OK)
				{
					using (Stream stream = webResponse.GetResponseStream())
					{
						document.Load(stream);
					}
				}
			}

			// Parsing happens after the response is disposed, because the document already holds
			// the whole tree in memory.
			return ParseMoteInfoXmlDocument(document);
		}

		/// <summary>
		/// Loads mote diagostics information from a standard XML data file, including available
		/// network connections. The mote information is returned in a collection.
		/// </summary>
		/// <param name="filename">
		/// File name, with fully qualified path, or the mote information file.
		/// </param>
		/// <returns>
		/// Returns a NetworkDiagnosticsConnectionDataMapperCollection containing
		/// data that maps mote diagnostics connection data.
		/// </returns>
		public NetworkDiagnosticsConnectionDataMapperCollection LoadMoteInfoFromFile(string filename)
		{
			if (String.IsNullOrEmpty(filename))
				throw new ArgumentException("Value for filename cannot be null or empty string.");

			XmlDocument document = new XmlDocument();
			// Cleared here too, so a file cannot pull in external entities while it is loaded.
			document.XmlResolver = null;
			document.Load(filename);

			return ParseMoteInfoXmlDocument(document);
		}

		/// <summary>
		/// Parses a MoteInfo.xml file from a network device, containing available
		/// network connections.
		/// </summary>
		/// <param name="document">
		/// Value containing the XML document contain mote information.
		/// </param>
		/// <returns>
		/// Returns a NetworkDiagnosticsConnectionDataMapperCollection containing
		/// data that maps mote diagnostics connection data.
		/// </returns>
		private NetworkDiagnosticsConnectionDataMapperCollection ParseMoteInfoXmlDocument(XmlDocument document)
		{
			NetworkDiagnosticsConnectionDataMapperCollection items = new NetworkDiagnosticsConnectionDataMapperCollection();
			XmlNode parent;
			string nodeName;
			XmlNode node;

			// Only direct children of the root element are searched, because TryGetNode uses a
			// relative XPath name.
			parent = document.DocumentElement;
			if (parent == null)
				throw new InvalidOperationException("Root node does not exist in XML document.");

			// STATCOUNT drives the loop, so STAT0 through STAT(n-1) must all exist. For example, a
			// count of 3 needs STAT0, STAT1 and STAT2, and any extra STATn nodes are ignored. A
			// count of zero or below yields an empty collection.
			int i = 0;
			int statCount = 0;
			nodeName = "STATCOUNT";
			if (!TryGetNode(nodeName, parent, out node))
				throw new XmlException(String.Format("Node '{0}' could not be found in XML document.", nodeName));
			if (!int.TryParse(node.InnerText, out statCount))
				throw new FormatException(String.Format("Node '{0}' could not be parsed into an integer data type.", nodeName));
			for (i = 0; i < statCount; i++)
			{
				nodeName = "STAT" + i.ToString();
				if (!TryGetNode(nodeName, parent, out node))
					throw new XmlException(String.Format("Node '{0}' could not be found in XML document.", nodeName));

				// A missing child throws XmlException, and a mote value that is not a byte throws
				// FormatException from the mapper, so one bad entry fails the whole load.
				string moteA = GetNodeInnerText("MOTEA", node);
				string moteB = GetNodeInnerText("MOTEB", node);
				string abPower = GetNodeInnerText("ABPOWER", node);
				string baPower = GetNodeInnerText("BAPOWER", node);
				string stability = GetNodeInnerText("STABILITY", node);

				items.Add(new NetworkDiagnosticsConnectionDataMapper(moteA, moteB, abPower, baPower, stability));
			}

			return items;
		}

		/// <summary>
		/// Loads device diagostics information from a device in XML format requested from the device
		/// using the HTTPS protocol. 
		/// A list of all available device info, including available
		/// FF devices connected to the Gateway.
		/// </summary>
		/// <param name="ipAddress">
		/// IP Address of the device to load FF device information from.
		/// </param>
		/// <returns>
		/// Returns a  List<NetworkDiagnosticsDeviceInfo> containing
		/// data that lists the FF devices connected to the Gateway.
		/// </returns>
		public List<NetworkDiagnosticsDeviceInfo> LoadDeviceInfo(string ipAddress)
		{
			if (String.IsNullOrEmpty(ipAddress))
				throw new ArgumentException("Value for ipAddress cannot be null or empty string.");

            string request = String.Format("https://{0}/XML/DeviceInfo.xml", ipAddress);

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;

			HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(request);
			using (HttpWebResponse webResponse = GetResponse(webRequest))
			{
				if (webResponse.StatusCode == HttpStatusCode.OK)
				{
					using (Stream stream = webResponse.GetResponseStream())
					{
						document.Load(stream);
					}
				}
			}

			return ParseDeviceInfoXmlDocument(document);
		}

		/// <summary>
		/// Loads mote diagostics information from a standard XML data file
		/// with information about FF devices connected to the Gateway.
		/// A list of available FF devices will be returned in a List.
		/// </summary>
		/// <param name="filename">
		/// File name, with fully qualified path, or the mote information file.
		/// </param>
		/// <returns>
		/// Returns a  List<NetworkDiagnosticsDeviceInfo> containing
		/// data that lists the FF devices connected to the Gateway.
		/// </returns>
		public List<NetworkDiagnosticsDeviceInfo> LoadDeviceInfoFromFile(string filename)
		{
			if (String.IsNullOrEmpty(filename))
				throw new ArgumentException("Value for filename cannot be null or empty string.");

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(filename);

			return ParseDeviceInfoXmlDocument(document);
		}

		/// <summary>
		/// Parses a DeviceInfo.xml file from a network device, containing available
		/// FF devices connected to the Gateway in a list.
		/// </summary>
		/// <param name="document">
		/// Value containing the XML document contain device information.
		/// </param>
		/// <returns>
		/// Returns a  List<NetworkDiagnosticsDeviceInfo> containing
		/// data that lists the FF devices connected to the Gateway.
		/// </returns>
		private List<NetworkDiagnosticsDeviceInfo> ParseDeviceInfoXmlDocument(XmlDocument document)
		{
			List<NetworkDiagnosticsDeviceInfo> items = new List<NetworkDiagnosticsDeviceInfo>();
			
			XmlNode parent = document.DocumentElement;
			if (parent == null)
				throw new InvalidOperationException("Root node does not exist in XML document.");

			// DEVICECOUNT must be present and numeric, but its value is never used. The devices
			// are found by their element names instead.
			int deviceCount = 0;
			string nodeName = "DEVICECOUNT";
			XmlNode node;
			if (!TryGetNode(nodeName, parent, out node))
				throw new XmlException(String.Format("Node '{0}' could not be found in XML document.", nodeName));
			if (!int.TryParse(node.InnerText, out deviceCount))
				throw new FormatException(String.Format("Node '{0}' could not be parsed into an integer data type.", nodeName));

			// Regex for node with "DEVICE" followed by an integer
			Regex validNameRegex = new Regex(@"^DEVICE\d{1,}$");
            // Only the names DEVICE followed by one or more digits match, such as DEVICE0 or
            // DEVICE12. Other children, DEVICECOUNT included, are skipped, and the results follow
            // document order.
            string slaveID, status, deviceFlag;
			// Loop through all child "DEVICE" nodes
			foreach (XmlNode childNode in parent.ChildNodes)
			{
				nodeName = childNode.Name;
				if (validNameRegex.IsMatch(nodeName))
				{
					slaveID = GetNodeInnerText("SLAVEID", childNode);
                    status = GetNodeInnerText("STATUS", childNode);
                    deviceFlag = GetNodeInnerText("DEVICEFLAG", childNode);

					// Each child must hold an integer in SLAVEID, STATUS and DEVICEFLAG, or the
					// constructor throws FormatException.
					items.Add(new NetworkDiagnosticsDeviceInfo(slaveID, status, deviceFlag));
				}
			}

			return items;
		}

		/// <summary>
		/// Sends a request to the gateway. The gateway answers with a self-signed certificate, so
		/// it is accepted for this request; the validation callbacks in place before are kept in
		/// the _msOld fields and put back afterwards.
		/// </summary>
		/// <param name="webRequest">
		/// The request to send to the gateway.
		/// </param>
		/// <returns>
		/// Returns the gateway's response to the request.
		/// </returns>
		private static HttpWebResponse GetResponse(HttpWebRequest webRequest)
		{
			_msOldServerCertificateValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
			_msOldRequestServerCertificateValidationCallback = webRequest.ServerCertificateValidationCallback;
			RemoteCertificateValidationCallback acceptGatewayCertificate = delegate { return true; };
			ServicePointManager.ServerCertificateValidationCallback = acceptGatewayCertificate;
			webRequest.ServerCertificateValidationCallback = acceptGatewayCertificate;
			try
			{
				return (HttpWebResponse)webRequest.GetResponse();
			}
			finally
			{
				webRequest.ServerCertificateValidationCallback = _msOldRequestServerCertificateValidationCallback;
				ServicePointManager.ServerCertificateValidationCallback = _msOldServerCertificateValidationCallback;
			}
		}

		/// <summary>
		/// Gets an XML child node with a given name from an XML parent node.
		/// </summary>
		/// <param name="name">
		/// Value containing the name of the XML child node.
		/// </param>
		/// <param name="parent">
		/// Value containing the parent node to check for a child node.
		/// </param>
		/// <param name="node">
		/// Value containing the child node that was requested.
		/// </param>
		/// <returns>
		/// Returns a bool value indicating whether an XML node was found or not.
		/// </returns>
		private bool TryGetNode(string name, XmlNode parent, out XmlNode node)
		{
			// The name is treated as an XPath expression relative to the parent, so it must be a
			// plain element name. If several children share the name, only the first is returned.
			node = parent.SelectSingleNode(name);
			return (node != null);
		}

		/// <summary>
		/// Gets the InnerText value from an XML child node with a given name from an XML parent node.
		/// </summary>
		/// <param name="name">
		/// Value containing the name of the XML child node.
		/// </param>
		/// <param name="parent">
		/// Value containing the parent node to check for a child node.
		/// </param>
		/// <returns>
		/// Returns the InnerText value of the child node requested.
		/// </returns>
		private string GetNodeInnerText(string name, XmlNode parent)
		{
			XmlNode node;
			if (!TryGetNode(name, parent, out node))
				throw new XmlException(String.Format("Node '{0}' could not be found in XML document.", name));
			// InnerText joins the text of all descendants, and an empty element yields an empty
			// string rather than null.
			return node.InnerText;
		}

		#endregion
	}
}

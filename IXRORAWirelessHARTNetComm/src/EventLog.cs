/*
 * Appends timestamped, tab-separated lines to a text file whose path is given to the constructor
 * or through LogFilePath.
 */
using System;
using System.IO;

namespace IXRORA.WirelessHARTNetComm
{
    class EventLog
    {
        private string logFilePath;

        public EventLog()
            : this(null)
        {
        }

        public EventLog(string logFilePath)
        {
            this.logFilePath = logFilePath;
        }

        public string LogFilePath
        {
            get { return logFilePath; }
            set { logFilePath = value; }
        }

        public void Write(string message)
        {
            // The file is opened in append mode and closed again on every call, so each Write adds
            // exactly one line, using the local time's default string form.
            using (TextWriter writer = new StreamWriter(logFilePath, true))
            {
                writer.WriteLine(string.Format("{0}\t{1}", DateTime.Now.ToString(), message));
            }
        }
    }
}

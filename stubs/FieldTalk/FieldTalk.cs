// Stand-in for the FieldTalk Modbus master library, which no package registry serves. It is our own
// small Modbus TCP master, written from what Gateway.cs calls and nothing more: open a TCP
// connection, read holding registers (function 3), close. Return codes: 0 on success, 160 plus the
// code of a Modbus exception response, and the stand-in's own codes below for the rest. No member
// throws for a network failure.
using System;
using System.IO;
using System.Net.Sockets;

namespace FieldTalk
{
    /// <summary>
    /// The Modbus master functions, over the TCP connection that a protocol class opens.
    /// </summary>
    public class MbusMasterFunctions
    {
        internal const int IllegalArgument = 64;
        internal const int OpenFailed = 65;
        internal const int ConnectionLost = 68;
        internal const int ReplyTimeout = 70;
        internal const int InvalidReply = 71;
        internal const int ModbusException = 160;

        protected TcpClient connection;
        protected int timeout = 1000;
        private int retryCnt;
        private ushort transactionId;

        public void setTimeout(int ms)
        {
            timeout = ms;
        }

        public void setRetryCnt(int count)
        {
            retryCnt = count;
        }

        public bool isOpen()
        {
            return connection != null;
        }

        public void closeProtocol()
        {
            if (connection != null)
                connection.Close();
            connection = null;
        }

        /// <summary>
        /// Reads regArr.Length holding registers of a slave, starting at the one-based register
        /// startRef (the address on the wire is startRef - 1). A timed-out read is tried again
        /// retryCnt times.
        /// </summary>
        public int readMultipleRegisters(int slaveAddr, int startRef, short[] regArr)
        {
            if (regArr == null || regArr.Length < 1 || regArr.Length > 125 || startRef < 1 || startRef > 0x10000
                || slaveAddr < 0 || slaveAddr > 255)
                return IllegalArgument;
            if (!isOpen())
                return ConnectionLost;

            int address = startRef - 1;
            byte[] request = { 3, (byte)(address >> 8), (byte)address, 0, (byte)regArr.Length };
            byte[] reply = null;
            int result = ReplyTimeout;
            for (int attempt = 0; result == ReplyTimeout && attempt <= retryCnt; attempt++)
                result = transact((byte)slaveAddr, request, out reply);
            if (result != 0)
                return result;

            if (reply[0] == (3 | 0x80) && reply.Length == 2)
                return ModbusException + reply[1];
            if (reply[0] != 3 || reply.Length != 2 + 2 * regArr.Length || reply[1] != 2 * regArr.Length)
                return InvalidReply;
            for (int i = 0; i < regArr.Length; i++)
                regArr[i] = (short)((reply[2 + 2 * i] << 8) | reply[3 + 2 * i]);
            return 0;
        }

        /// <summary>
        /// Sends one request and reads its reply, skipping late replies to earlier requests.
        /// </summary>
        private int transact(byte slaveAddr, byte[] pdu, out byte[] reply)
        {
            reply = null;
            ushort id = ++transactionId;
            byte[] frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(id >> 8);
            frame[1] = (byte)id;
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = slaveAddr;
            pdu.CopyTo(frame, 7);

            try
            {
                NetworkStream stream = connection.GetStream();
                stream.ReadTimeout = timeout;
                stream.WriteTimeout = timeout;
                stream.Write(frame, 0, frame.Length);
                while (true)
                {
                    byte[] header = readExactly(stream, 7);
                    int length = (header[4] << 8) | header[5];
                    if (header[2] != 0 || header[3] != 0 || length < 2 || length > 254)
                        return InvalidReply;
                    reply = readExactly(stream, length - 1);
                    if (((header[0] << 8) | header[1]) == id)
                        return header[6] == slaveAddr ? 0 : InvalidReply;
                }
            }
            catch (IOException e)
            {
                SocketException socketException = e.InnerException as SocketException;
                // Mono reports a read time-out as WouldBlock.
                if (socketException != null && (socketException.SocketErrorCode == SocketError.TimedOut
                    || socketException.SocketErrorCode == SocketError.WouldBlock))
                    return ReplyTimeout;
                closeProtocol();
                return ConnectionLost;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                closeProtocol();
                return ConnectionLost;
            }
        }

        private static byte[] readExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new IOException("The connection was closed.");
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>
    /// Modbus over TCP: the connection to a slave or gateway at hostName:port.
    /// </summary>
    public class MbusTcpMasterProtocol : MbusMasterFunctions
    {
        public int port = 502;

        public int openProtocol(string hostName)
        {
            closeProtocol();
            TcpClient client = new TcpClient();
            try
            {
                if (client.ConnectAsync(hostName, port).Wait(timeout))
                {
                    connection = client;
                    return 0;
                }
            }
            catch (Exception e) when (e is AggregateException || e is SocketException || e is ArgumentException)
            {
            }
            client.Close();
            return OpenFailed;
        }
    }

    public static class BusProtocolErrors
    {
        public static string getBusProtocolErrorText(int errCode)
        {
            switch (errCode)
            {
                case 0: return "No error";
                case MbusMasterFunctions.IllegalArgument: return "Illegal argument";
                case MbusMasterFunctions.OpenFailed: return "Could not connect to the Modbus TCP server";
                case MbusMasterFunctions.ConnectionLost: return "Connection not open or lost";
                case MbusMasterFunctions.ReplyTimeout: return "Reply time-out";
                case MbusMasterFunctions.InvalidReply: return "Invalid reply frame";
                case MbusMasterFunctions.ModbusException + 1: return "Modbus exception: illegal function";
                case MbusMasterFunctions.ModbusException + 2: return "Modbus exception: illegal data address";
                case MbusMasterFunctions.ModbusException + 3: return "Modbus exception: illegal data value";
                case MbusMasterFunctions.ModbusException + 4: return "Modbus exception: slave device failure";
                case MbusMasterFunctions.ModbusException + 6: return "Modbus exception: slave device busy";
                case MbusMasterFunctions.ModbusException + 10: return "Modbus exception: gateway path unavailable";
                case MbusMasterFunctions.ModbusException + 11: return "Modbus exception: gateway target device failed to respond";
            }
            if (errCode > MbusMasterFunctions.ModbusException && errCode <= MbusMasterFunctions.ModbusException + 255)
                return "Modbus exception " + (errCode - MbusMasterFunctions.ModbusException);
            return "Unknown error " + errCode;
        }
    }
}

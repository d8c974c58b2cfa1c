using System;
using System.Text;
using System.Text.RegularExpressions;

namespace IXRORA.WirelessHARTNetComm
{
    /// <summary>
    /// Represents the results of a command sent over the network to a gateway that has been registered locally.
    /// </summary>
    internal class GatewayCommandResult
    {
        private int returnCode;
        /// <summary>
        /// Always has the length asked for in the read, even on failure, so Convert methods do not
        /// go out of range on a failed read.
        /// </summary>
        private short[] regData;

        /// <summary>
        /// Gets the return code of the read command. A return code of 0 indicates success.
        /// </summary>
        public int ReturnCode
        {
            get { return returnCode; }
        }

        /// <summary>
        /// Gets the value of the register.
        /// </summary>
        public short[] RegData
        {
            get { return regData; }
        }

        /// <summary>
        /// Determines if the read command was successful or not by whether or not the return code is 0.
        /// </summary>
        private bool wasReadSuccessful
        {
            get { return returnCode == 0; }
        }

        /// <summary>
        /// Initializes a new instance of the GatewayCommandResult class with the specified properties.
        /// </summary>
        /// <param name="returnCode">The return code of the command (0 = success).</param>
        /// <param name="regData">The value that was read from the register.</param>        
        public GatewayCommandResult(int returnCode, short[] regData)
        {
            this.returnCode = returnCode;
            this.regData = regData;            
        }        

        /// <summary>
        /// Converts the raw integer array into the requested byte array, optionally swapping the bytes of each register.
        /// </summary>
        private byte[] getBytes(int startIndex, int regCount, bool toggleBytes)
        {
            byte[] bytes = new byte[2];
            byte[] byteBuffer = new byte[2 * regCount];

            // convert passed in integers into arrays of 2 bytes
            for (int i = 0; i < regCount; i++)
            {
                // BitConverter follows machine byte order; on little-endian hardware bytes[0] is
                // the low byte of the register.
                bytes = BitConverter.GetBytes(regData[i + startIndex]);

                if (toggleBytes)
                {
                    // Swapping puts the high byte first, matching character order inside a
                    // register when text is packed two characters per register.
                    byteBuffer[i * 2] = bytes[1];
                    byteBuffer[i * 2 + 1] = bytes[0];
                }
                else
                {
                    byteBuffer[i * 2] = bytes[0];
                    byteBuffer[i * 2 + 1] = bytes[1];
                }
            }

            return byteBuffer;
        }

        /// <summary>
        /// Converts the result to a byte value.
        /// </summary>
        public byte? ConvertToByte(int startIndex)
        {
            if (wasReadSuccessful)
            {
                byte[] b = getBytes(startIndex, 1, false);
                // Returns the low byte of the register on little-endian hardware, because no swap
                // is done.
                return b[0];
            }
            else
                return null;
        }

        public uint? ConvertToUInt16(int startIndex)
        {
            if (wasReadSuccessful)
            {
                byte[] b = getBytes(startIndex, 1, false);
                return BitConverter.ToUInt16(b, 0);
            }
            else
                return null;
        }

        /// <summary>
        /// Converts the result to a floating point value.
        /// </summary>
        public float? ConvertToFloat(int startIndex)
        {
            if (wasReadSuccessful)
            {
                byte[] b = getBytes(startIndex, 2, false);
                // The second register's bytes come first, so the float's low word is taken from
                // the register after the high word.
                byte[] b2 = new byte[] { b[2], b[3], b[0], b[1] };
                return BitConverter.ToSingle(b2, 0);
            }
            else
                return null;
        }

        /// <summary>
        /// Converts the result to an ASCII string; stripping out non-standard characters.
        /// </summary>
        public string ConvertToString(int startIndex, int length)
        {
            if (wasReadSuccessful)
            {
                byte[] b = getBytes(startIndex, length, true);
                // Each register gives two characters; for example length 16 gives a 32-character
                // string before trimming and filtering.
                string s = Encoding.ASCII.GetString(b).Trim();

                // get rid of non-standard characters
                Regex r = new Regex("(?:[^a-z0-9 -_])", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                // The hyphen between space and underscore makes a range, so every character from
                // space through underscore is kept and lowercase letters pass by IgnoreCase.
                return r.Replace(s, string.Empty);
            }
            else
                return default(string);
        }
    }
}

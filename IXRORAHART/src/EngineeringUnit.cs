/*
 * Holds one engineering unit as a byte code paired with a free-text description, both set by the
 * constructor and still writable afterwards; the collection classes look units up by this Code.
 */
namespace IXRORA.HART
{
    /// <summary>
    /// 工程單位
    /// </summary>
    /// <remarks>
    /// 說明變數所使用的單位。
    /// </remarks>
    public class EngineeringUnit
    {
        private byte code;
        private string description;

        /// <summary>
        /// 代碼，允許的值：0~255
        /// </summary>
        public byte Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        /// <summary>
        /// 說明
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public EngineeringUnit(byte code, string description)
        {
            this.code = code;
            this.description = description;
        }
    }
}

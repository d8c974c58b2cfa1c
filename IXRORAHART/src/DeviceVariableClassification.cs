/*
 * Groups engineering units under one classification code and description. The units live in a
 * private collection that the AddEngineeringUnit overloads fill and that GetEngineeringUnit
 * searches by unit code.
 */
namespace IXRORA.HART
{
    /// <summary>
    /// 裝置變數分類
    /// </summary>
    public class DeviceVariableClassification
    {
        /// <summary>
        /// Created with the object and never replaced, so the list starts empty and only grows, and
        /// repeated unit codes are not rejected.
        /// </summary>
        private EngineeringUnitCollection items = new EngineeringUnitCollection();
        private byte code;
        private string description;

        /// <summary>
        /// 代碼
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

        public DeviceVariableClassification(byte code, string description)
        {
            this.code = code;
            this.description = description;
        }

        /// <summary>
        /// 新增一項工程單位
        /// </summary>
        public void AddEngineeringUnit(EngineeringUnit item)
        {
            this.items.Add(item);
        }

        /// <summary>
        /// 新增一項工程單位
        /// </summary>
        public void AddEngineeringUnit(byte code, string description)
        {
            this.AddEngineeringUnit(new EngineeringUnit(code, description));
        }

        /// <summary>
        /// 取得一項工程單位
        /// </summary>
        public EngineeringUnit GetEngineeringUnit(byte code)
        {
            // The byte argument selects the collection's code indexer rather than the positional
            // one, so this scans in insertion order and returns the first unit whose Code matches,
            // or null when none does.
            return this.items[code];
        }
    }
}

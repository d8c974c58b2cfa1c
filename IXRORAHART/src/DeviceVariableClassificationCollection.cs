/*
 * Keeps classifications in insertion order and reads them in two ways: by position through the int
 * indexer, or by classification code through a linear search in the byte indexer. Items enter only
 * through Add, which refuses null, and enumeration walks the underlying list directly.
 */
namespace IXRORA.HART
{
    public class DeviceVariableClassificationCollection : System.Collections.Generic.IEnumerable<DeviceVariableClassification>
    {
        private System.Collections.Generic.IList<DeviceVariableClassification> items = new System.Collections.Generic.List<DeviceVariableClassification>();

        /// <summary>
        /// 集合的項目數。
        /// </summary>
        /// <remarks>
        /// 有效值：0 ~ 2147483647。
        /// </remarks>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// 索引器
        /// </summary>
        public DeviceVariableClassification this[int index]
        {
            // An index outside 0 to Count-1 makes the underlying list throw
            // ArgumentOutOfRangeException.
            get { return this.items[index]; }
        }

        /// <summary>
        /// 索引器
        /// </summary>
        public DeviceVariableClassification this[byte code]
        {
            // Both indexers take integral types, so a byte argument picks this one while an int
            // picks the positional one; for example, this[3] with an int literal returns the
            // fourth item, not code 3.
            get
            {
                foreach (var x in this.items)
                {
                    if (x.Code == code)
                        return x;
                }
                // Reached when no item has the code, including on an empty collection; with
                // repeated codes only the first added is ever returned.
                return null;
            }
        }

        /// <summary>
        /// 加入一個項目
        /// </summary>
        public void Add(DeviceVariableClassification item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }

            this.items.Add(item);
        }

        /// <summary>
        /// 新增一項裝置變數分類
        /// </summary>
        public void Add(byte code, string description)
        {
            this.Add(new DeviceVariableClassification(code, description));
        }

        public System.Collections.Generic.IEnumerator<DeviceVariableClassification> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

/*
 * Stores engineering units in insertion order, refusing null in Add but accepting repeated codes.
 * Reads go either by position through the int indexer or by unit code through the byte indexer,
 * which scans the list on every call, so its cost grows with Count.
 */
namespace IXRORA.HART
{
    public class EngineeringUnitCollection : System.Collections.Generic.IEnumerable<EngineeringUnit>
    {
        private System.Collections.Generic.IList<EngineeringUnit> items = new System.Collections.Generic.List<EngineeringUnit>();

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
        public EngineeringUnit this[int index]
        {
            get { return this.items[index]; }
        }

        /// <summary>
        /// 索引器
        /// </summary>
        public EngineeringUnit this[byte code]
        {
            // A byte argument chooses this overload and an int chooses the positional one, so code
            // lookups must pass a byte value.
            get
            {
                foreach (var x in this.items)
                {
                    if (x.Code == code)
                        return x;
                }
                // Null means no match, including on an empty collection; when codes repeat, the
                // earliest added unit wins.
                return null;
            }
        }

        /// <summary>
        /// 加入一個項目
        /// </summary>
        public void Add(EngineeringUnit item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException("item");
            }

            this.items.Add(item);
        }

        /// <summary>
        /// 新增一項工程單位
        /// </summary>
        public void Add(byte code, string description)
        {
            this.Add(new EngineeringUnit(code, description));
        }

        public System.Collections.Generic.IEnumerator<EngineeringUnit> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}

/*
 * Holds a process reading as three optional parts (a value, a unit code and a classification code)
 * and turns them into display text. GetFormmatedValue renders the value and appends the text from
 * GetEngineeringUnit, which asks EngineeringUnitManager for a description. The overload that takes
 * a default returns that default when no value is set.
 */
namespace IXRORA.HART
{
    /// <summary>
    /// 過程變數
    /// </summary>
    public class ProcessVariable
    {
        private byte? unitCode = null;
        private float? value = null;
        private byte? classificationCode = null;

        public byte? UnitCode
        {
            get { return this.unitCode; }
            set { this.unitCode = value; }
        }

        public float? Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// 類別代碼
        /// </summary>
        /// <remarks>
        /// 指定「工程單位」的類別。
        /// 相同的類別代碼不可以有相同的工程單位代碼。
        /// </remarks>
        public byte? ClassificationCode
        {
            get { return this.classificationCode; }
            set { this.classificationCode = value; }
        }

        /// <summary>
        /// 取得格式化的數值，如 0 (mm)
        /// </summary>
        public string GetFormmatedValue()
        {
            if (this.value.HasValue)
            {
                // The format "0.##" keeps at most two decimals, drops trailing zeros and uses the
                // current culture, so 2.5 gives "2.5" and 3 gives "3"; with no unit code the
                // result reads "3 (?)".
                return string.Format("{0} ({1})", this.value.Value.ToString("0.##"), this.GetEngineeringUnit());
            }
            else
                return null;
        }

        /// <summary>
        /// 取得格式化的數值，如 0 (mm)
        /// </summary>
        /// <param name="defaultReturnValue">沒有數據時所返回的默認值</param>
        public string GetFormmatedValue(string defaultReturnValue)
        {
            return this.GetFormmatedValue() ?? defaultReturnValue;
        }

        /// <summary>
        /// 取得工程單位
        /// </summary>
        public string GetEngineeringUnit()
        {
            if (this.unitCode.HasValue && this.classificationCode.HasValue)
            {
                return HART.EngineeringUnitManager.GetEngineeringUnitDescription(this.unitCode.Value, this.classificationCode.Value);
            }
            else if (this.unitCode.HasValue)
            {
                return HART.EngineeringUnitManager.GetEngineeringUnitDescription(this.unitCode.Value);
            }
            // Reached whenever the unit code is missing, even if a classification code is set.
            return "?";
        }
    }
}

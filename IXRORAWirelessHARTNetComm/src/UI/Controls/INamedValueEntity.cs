namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    /// <summary>
    /// Defines an entity that has name and a value
    /// </summary>
    internal interface INamedValueEntity
    {
        /// <summary>
        /// Gets or sets the name of the object
        /// </summary>
        string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the value of the object
        /// </summary>
        string Value
        {
            get;
            set;
        }
    }
}

/*
 * A mutable pair of a name string and a value string. FieldDeviceViewPanel fills its binding list
 * with these, and its grid columns read Name and Value by property name.
 */
namespace IXRORA.WirelessHARTNetComm.UI.Controls
{
    class NamedValueEntity : INamedValueEntity
    {
        private string name;
        private string value;

        public NamedValueEntity()
        {
        }

        public NamedValueEntity(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}

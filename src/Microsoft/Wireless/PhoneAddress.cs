/*
 * Pairs a phone address string with the AddressType that classifies it.
 */
namespace Microsoft.Wireless
{
    public struct PhoneAddress
    {
        public AddressType AddressType;
        public string Address;
    }
}

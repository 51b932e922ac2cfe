/*
 * Lists seven kinds of phone address, with Unknown as the zero default.
 */
namespace Microsoft.Wireless
{
    public enum AddressType
    {
        Unknown = 0,
        International = 1,
        National = 2,
        NetworkSpecific = 3,
        Subscriber = 4,
        Alphanumeric = 5,
        Abbreviated = 6
    }
}

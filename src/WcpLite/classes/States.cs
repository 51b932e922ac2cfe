/*
 * Two states: Normal as the zero default, and Pushed.
 */
namespace WcpLite.classes
{
    public enum States
    {
        Normal=0,
        Pushed = 1

    }
}

/*
 * Holds an id, name and rate; ToString returns Name so lists display it.
 */
namespace WcpLite.beans
{
    class MetaBean
    {
        public int Id;
        public string Name;
        public double Rate;
        public override string ToString()
        {
            return Name;
        }
    }
}

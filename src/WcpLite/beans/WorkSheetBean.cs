using System;
using System.Xml;

namespace WcpLite.beans
{
    /// <summary>
    /// Holds a worksheet's file name, display name and loaded XML document. ToString returns the
    /// display name.
    /// </summary>
    public class WorkSheetBean
    {
        public String FileName;
        public String Name;
        public XmlDocument XmlDoc;

        public WorkSheetBean(String fileName, XmlDocument xmldoc, String name)
        {
            this.FileName = fileName;
            this.Name = name;
            this.XmlDoc = xmldoc;
        }

        public override String ToString()
        {
            return this.Name;
        }
    }
}

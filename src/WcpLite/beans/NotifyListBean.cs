/*
 * Wraps one details string behind a read-write Details property.
 */
using System;

namespace WcpLite.beans
{
    class NotifyListBean
    {
        private String details;
        public String Details
        {
            get { return details; }
            set { details = value; }
        }
    }
}

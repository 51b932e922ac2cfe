/*
 * Callback through which a worker passes a TcpMessage reason and text to listeners.
 */
using System;


namespace WcpLite
{
    interface Observer
    {
        void update(TcpMessage reason, String msg);
    }
}

using System;

namespace WcpLite
{
    /// <summary>
    /// Struct fields are laid out in declared order by default, so do not reorder these.
    /// </summary>
    struct PhoneMakeCallInfo
    {
        public IntPtr cbSize; // size of the PMCI structure
        public IntPtr dwFlags; // flags
        public IntPtr pszDestAddress; // destination address
        public IntPtr pszAppName; // application name
        public IntPtr pszCalledParty; // called party name
        public IntPtr pszComment; // call comment to appear in call
    }
}

/*
 * COM interface derived from IUnknown with a fixed GUID; a host uses it to query and set
 * per-interface safety options, and CallNotify implements it.
 */
using System.Runtime.InteropServices;

namespace cn.norvenex.callnotify
{
    [GuidAttribute("CB5BDC81-93C1-11CF-8F20-00805F2CD064"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        void GetInterfacceSafyOptions(int riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
        void SetInterfaceSafetyOptions(int riid, int dwOptionsSetMask, int dwEnabledOptions);
    }
}

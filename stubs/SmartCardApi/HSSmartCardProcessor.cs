// Stand-in for the outside smart-card API's plug-in flags (HSSmartCardProcessor).
using System;

namespace HSSmartCardProcessor
{
    [Flags]
    public enum SCardProcessorPluginFlags
    {
        None = 0,
        SCARD_PROCESSOR_PLUGIN_M_OF_N_THREAD_SAFE_INSTANCES = 1
    }
}

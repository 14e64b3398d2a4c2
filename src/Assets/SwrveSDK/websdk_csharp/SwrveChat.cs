using System.Collections.Generic;

using System.Collections;
#if NETFX_CORE
#endif

namespace Swrve {
    public enum Stack {
	    US,
            EU
    }
}

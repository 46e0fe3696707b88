using System.Collections.Generic;

namespace Dorrorel
{
    public static class GlobalState
    {
        /// <summary>
        /// Original of each picture in the message being written, by its image id.
        /// </summary>
        public static Dictionary<int, string> ImagePaths = new Dictionary<int, string>();

        public static bool IsContentBeingAdded;
    }
}

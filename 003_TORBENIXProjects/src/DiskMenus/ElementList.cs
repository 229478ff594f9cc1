using System;
using System.Collections.Generic;

namespace TORBENIX.Projects.DiskMenus
{
    /// <summary>
    /// venmember definition
    /// </summary>
    public class ElementList : List<Element>, ICloneable
    {
        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public object Clone()
        {
            // Returns null rather than a copy of the elements.
            return null;
        }

        #endregion
    }
}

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
            ElementList copy = new ElementList();
            foreach (Element element in this)
                copy.Add((Element)element.Clone());
            return copy;
        }

        #endregion
    }
}

/*
 * A list of menu elements whose Clone copies every element, so the copy shares none of them.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects.DiskMenus
{
    public class ElementList : List<Element>, ICloneable
    {
        #region ICloneable Members

        public object Clone()
        {
            ElementList copy = new ElementList();
            // DiskMenu.Clone relinks these copies to the new menu afterwards with LinkAllElements.
            foreach (Element element in this)
                copy.Add((Element)element.Clone());
            return copy;
        }

        #endregion
    }
}

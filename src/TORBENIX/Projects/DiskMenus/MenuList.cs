/*
 * A list of disc menus that adds lookups by menu name, a lookup by instance and a deep copy. Name
 * lookups use the string == operator, so they are ordinal and case-sensitive, and when names
 * repeat they always act on the first matching menu.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects.DiskMenus
{
    [global::System.Serializable()]
    public class MenuList : List<DiskMenu>, ICloneable
    {
        public bool Contains(string name)
        {
            foreach (DiskMenu menu in this)
                if (menu.Name == name)
                    return true;

            return false;
        }

        public int IndexByName(string name)
        {
            for (int n = 0; n < Count; n++)
                if (this[n].Name == name)
                    return n;

            return -1;
        }

        /// <summary>
        /// Scans with the == operator on DiskMenu instead of the list's default equality comparer,
        /// and returns -1 when the menu is absent.
        /// </summary>
        public int IndexOf(DiskMenu menu)
        {
            for (int n = 0; n < Count; n++)
                if (this[n] == menu)
                    return n;

            return -1;
        }

        public DiskMenu this[string name]
        {
            get
            {
                foreach (DiskMenu menu in this)
                    if (menu.Name == name)
                        return menu;

                return null;
            }
            // Replaces only the first menu with that name; when no menu matches it throws
            // MemberAccessException instead of adding the value.
            set
            {
                for (int n = 0; n < Count; n++)
                    if (this[n].Name == name)
                    {
                        this[n] = value;
                        return;
                    }

                throw new MemberAccessException();
            }
        }

        #region ICloneable Member

        /// <summary>
        /// Each menu is copied through its own Clone, so the new list shares no menu objects with
        /// this one.
        /// </summary>
        public object Clone()
        {
            MenuList r = new MenuList();

            foreach (DiskMenu menu in this)
                r.Add(menu.Clone());

            return r;
        }

        #endregion
    }
}

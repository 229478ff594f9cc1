/*
 * A list of chapters that reports changes through its ItemsChanged event. Add and Insert pass the
 * affected chapter in the event arguments, while Clear, RemoveAt and Remove pass null, so handlers
 * must allow a null item. These methods hide the List methods rather than override them, so calls
 * made through a List<Chapter> reference, or through the indexer, AddRange or Sort, change the
 * list without raising the event.
 */
using System;
using System.Collections.Generic;
using DVR.Basics;

namespace TORBENIX.Projects
{
    [global::System.Serializable()]
    public class ChapterList : List<Chapter>, ICloneable
    {
        /// <summary>
        /// Backing delegate for the custom ItemsChanged accessors; it is null while no handler is
        /// attached, and the Raise methods test for that before invoking.
        /// </summary>
        private EventHandler<GenericEventArgs<Chapter>> m_ItemsChanged;

        #region Basic List Functions

        public new void Add(Chapter item)
        {
            base.Add(item);
            this.RaiseItemsChanged(item);
        }

        public new void Insert(int index, Chapter item)
        {
            base.Insert(index, item);
            this.RaiseItemsChanged(item);
        }

        public new void Clear()
        {
            base.Clear();
            this.RaiseItemsChanged();
        }

        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
            this.RaiseItemsChanged();
        }

        public new void Remove(Chapter item)
        {
            base.Remove(item);
            this.RaiseItemsChanged();
        }

        #endregion

        #region Event Management

        public void RaiseItemsChanged()
        {
            this.Renumber();
            if (this.m_ItemsChanged != null)
                this.m_ItemsChanged(this, new GenericEventArgs<Chapter>(null));
        }

        public void RaiseItemsChanged(Chapter item)
        {
            this.Renumber();
            if (this.m_ItemsChanged != null)
                this.m_ItemsChanged(this, new GenericEventArgs<Chapter>(item));
        }

        /// <summary>
        /// Gives each chapter its number in the list, from 1.
        /// </summary>
        private void Renumber()
        {
            for (int n = 0; n < Count; n++)
                this[n].Index = n + 1;
        }

        public event EventHandler<GenericEventArgs<Chapter>> ItemsChanged
        {
            add { this.m_ItemsChanged = (EventHandler<GenericEventArgs<Chapter>>)Delegate.Combine(this.m_ItemsChanged, value); }
            remove { this.m_ItemsChanged = (EventHandler<GenericEventArgs<Chapter>>)Delegate.Remove(this.m_ItemsChanged, value); }
        }

        #endregion

        #region ICloneable Member

        /// <summary>
        /// The copy is filled with Add, which raises ItemsChanged on the new list, but that list
        /// has no handlers yet; subscribers of this list are not carried over.
        /// </summary>
        public object Clone()
        {
            ChapterList cloned = new ChapterList();

            foreach (Chapter item in this)
                cloned.Add((Chapter)item.Clone());

            return cloned;
        }

        #endregion

        #region Object Converters

        public List<object> GetObjectList()
        {
            List<object> temp = new List<object>();

            foreach (Chapter chapter in this)
                temp.Add(chapter);

            return temp;
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Turns each neutral area into a chapter at the area's Position, with its Offset as the
        /// chapter time, in the order of the source list.
        /// </summary>
        public static ChapterList GetChapterList(NeutralAreaList list)
        {
            ChapterList newList = new ChapterList();

            foreach (NeutralArea area in list)
                newList.Add(new Chapter(area.Start, area.StartTime));

            return newList;
        }

        #endregion
    }
}

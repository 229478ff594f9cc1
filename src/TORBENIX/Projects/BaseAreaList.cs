/*
 * Generic list of time areas. T is the area type, and L is the concrete list class itself, so code
 * here can create that derived type with new L(). Add, Insert, Clear, RemoveAt and Remove hide
 * List<T>'s methods, which are not virtual. Because of that they run only when the call goes
 * through a BaseAreaList-typed reference; calls through List<T> or IList<T> reach the base
 * versions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	/// <summary>
	/// The new() constraints allow default construction of both an area and a list inside generic
	/// code.
	/// </summary>
	public class BaseAreaList<T, L> : List<T>, ICloneable
		where T : BaseArea, new()
		where L : BaseAreaList<T, L>, new()
	{
		private EventHandler<GenericEventArgs<T>> itemsChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(T item) {
			base.Add(item);
			RaiseItemsChanged(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Insert(int index, T item) {
			base.Insert(index, item);
			RaiseItemsChanged(item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear() {
			base.Clear();
			RaiseItemsChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveAt(int index) {
			base.RemoveAt(index);
			RaiseItemsChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Remove(T item) {
			base.Remove(item);
			RaiseItemsChanged();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseItemsChanged() {
			RaiseItemsChanged(null);
		}

		/// <summary>
		/// Raise ItemChanged event with given item
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseItemsChanged(T item) {
			if (itemsChanged != null)
				itemsChanged(this, new GenericEventArgs<T>(item));
		}

		/// <summary>
		/// Raised whenever items are added / removed to / from the collection
		/// </summary>
		public event EventHandler<GenericEventArgs<T>> ItemsChanged {
			// Custom accessors that work on the private itemsChanged field instead of a
			// generated one.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add {
				itemsChanged = (EventHandler<GenericEventArgs<T>>)Delegate.Combine(itemsChanged, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove {
				itemsChanged = (EventHandler<GenericEventArgs<T>>)Delegate.Remove(itemsChanged, value);
			}
		}

		#region ICloneable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone() {
			// Declared as object to satisfy ICloneable, so callers cast the result back to the
			// list type.
			L list = new L();
			foreach (T item in this)
				list.Add((T)item.Clone());
			return list;
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveEmptyAreas() {
			if (RemoveAll(area => area.Length == 0 && (area.Duration == null || area.Duration.Ticks == 0)) > 0)
				RaiseItemsChanged();
		}

		/// <summary>
		/// Returns BaseAreaList as ObjectList
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<object> GetObjectList() {
			// Copies the items into a List<object>, for callers that need an untyped list.
			return ConvertAll(item => (object)item);
		}

		/// <summary>
		/// The area whose StartTime &lt;= timestamp &lt; EndTime, or null.
		/// </summary>
		protected T FindArea(Timestamp timestamp) {
			return Find(area => area.StartTime <= timestamp && timestamp < area.EndTime);
		}

		/// <summary>
		/// The area that starts last, or null when the list is empty.
		/// </summary>
		internal T LastArea() {
			List<T> sorted = new List<T>(this);
			sorted.Sort();
			return sorted.Count == 0 ? null : sorted[sorted.Count - 1];
		}
	}
}

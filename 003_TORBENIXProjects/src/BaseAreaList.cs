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
		private EventHandler<GenericEventArgs<T>> OnItemsChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(T item) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Insert(int index, T item) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clear() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveAt(int index) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Remove(T item) {
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseItemsChanged() {
		}

		/// <summary>
		/// Raise ItemChanged event with given item
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseItemsChanged(T item) {
		}

		/// <summary>
		/// Raised whenever items are added / removed to / from the collection
		/// </summary>
		public event EventHandler<GenericEventArgs<T>> ItemsChanged {
			// Custom accessors that work on the private OnItemsChanged field instead of a
			// generated one.
			[MethodImpl(MethodImplOptions.NoInlining)]
			add {
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove {
			}
		}

		#region ICloneable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone() {
			// Declared as object to satisfy ICloneable, so callers cast the result back to the
			// list type.
			return null;
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveEmptyAreas() {
		}

		/// <summary>
		/// Returns BaseAreaList as ObjectList
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<object> GetObjectList() {
			// Copies the items into a List<object>, for callers that need an untyped list.
			return null;
		}
	}
}

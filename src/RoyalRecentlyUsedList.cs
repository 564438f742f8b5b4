using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	/// <summary>
	/// A most-recently-used list: the newest item first, at most Capacity items, no duplicates.
	/// Every change raises CollectionModified.
	/// </summary>
	public class RoyalRecentlyUsedList<T> : IEnumerable<T>
	{
		private readonly List<T> _items = new List<T>();
		private int _capacity;

		public event EventHandler CollectionModified;

		public RoyalRecentlyUsedList(int capacity, IEnumerable<T> items)
		{
			_capacity = Math.Max(0, capacity);
			if (items != null)
			{
				_items.AddRange(items.Distinct().Take(_capacity));
			}
		}

		public int Capacity
		{
			get { return _capacity; }
			set
			{
				_capacity = Math.Max(0, value);
				if (_items.Count > _capacity)
				{
					_items.RemoveRange(_capacity, _items.Count - _capacity);
				}
				CollectionModified?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Puts the item first; an item already in the list moves to the front, and the oldest
		/// item falls off when the list is full.
		/// </summary>
		public void Add(T item)
		{
			_items.Remove(item);
			_items.Insert(0, item);
			if (_items.Count > _capacity)
			{
				_items.RemoveRange(_capacity, _items.Count - _capacity);
			}
			CollectionModified?.Invoke(this, EventArgs.Empty);
		}

		public T[] ToArray()
		{
			return _items.ToArray();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

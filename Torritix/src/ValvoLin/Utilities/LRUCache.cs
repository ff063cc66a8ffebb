using System;
using System.Collections.Generic;

namespace ValvoLin.Utilities
{
	/// <summary>
	/// Keeps the most recently used values, up to a count and optionally up to a total size given
	/// by a sizing function. Reading a missing key gives the default value (null for classes).
	/// </summary>
	public class LRUCache<TKey, TValue>
	{
		private readonly int maxCount;
		private readonly int maxSize;
		private readonly Func<TValue, int> sizing;
		private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
		private readonly LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();
		private readonly object locker = new object();
		private int size;

		public LRUCache(int size) : this(size, -1, null)
		{
		}

		public LRUCache(int maxCount, int maxSize, Func<TValue, int> sizing)
		{
			this.maxCount = maxCount;
			this.maxSize = maxSize;
			this.sizing = sizing;
		}

		public TValue this[TKey key]
		{
			get
			{
				lock (locker)
				{
					LinkedListNode<KeyValuePair<TKey, TValue>> node;
					if (!map.TryGetValue(key, out node))
						return default(TValue);
					order.Remove(node);
					order.AddFirst(node);
					return node.Value.Value;
				}
			}
			set
			{
				lock (locker)
				{
					LinkedListNode<KeyValuePair<TKey, TValue>> node;
					if (map.TryGetValue(key, out node))
					{
						Drop(node);
					}
					if (value == null)
						return;
					node = order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
					map[key] = node;
					size += SizeOf(value);
					while (order.Count > 1 && (order.Count > maxCount || (maxSize >= 0 && size > maxSize)))
					{
						Drop(order.Last);
					}
				}
			}
		}

		/// <summary>
		/// Empties the cache.
		/// </summary>
		public void Purge()
		{
			lock (locker)
			{
				map.Clear();
				order.Clear();
				size = 0;
			}
		}

		private void Drop(LinkedListNode<KeyValuePair<TKey, TValue>> node)
		{
			order.Remove(node);
			map.Remove(node.Value.Key);
			size -= SizeOf(node.Value.Value);
		}

		private int SizeOf(TValue value)
		{
			return sizing == null ? 1 : sizing(value);
		}
	}
}

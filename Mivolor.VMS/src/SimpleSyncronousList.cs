using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Array-backed set of references. Writers lock; readers take the array reference without
    /// locking and skip null slots.
    /// </summary>
    public class SimpleSyncronousList<T> where T: class
    {
        #region Private members and constructor

        private const Int32 INITIAL_SIZE = 128;
        /// <summary>
        /// The array grows by 32 slots whenever it is full.
        /// </summary>
        private const Int32 GROW_SIZE    = INITIAL_SIZE / 4;

        private object _syncRoot;
        private T[]    _items;

        public SimpleSyncronousList()
        {
            _syncRoot = new object();
            _items    = new T[INITIAL_SIZE];
        }

        #endregion

        public Boolean Add(T item, Boolean forceUnique = false)
        {
            if (item == null)
                throw new ArgumentNullException();

            lock (_syncRoot)
            {
                // Uniqueness is by reference and needs a full scan, so each unique add is O(n).
                if (forceUnique)
                {
                    for (int i = 0; i < _items.Length; i++)
                    {
                        T t = _items[i];

                        if (Object.ReferenceEquals(t, item))
                            return false;
                    }
                }

                // Reuses the first free slot, so the order of items is not the order they were
                // added.
                for (int i = 0; i < _items.Length; i++)
                {
                    T t = _items[i];

                    if (t == null)
                    {
                        _items[i] = item;
                        return true;
                    }
                }

                // Builds the new array and then swaps the reference, so readers see either the old
                // array or the full new one.
                T[] items = new T[_items.Length + GROW_SIZE];
                Array.Copy(_items, items, _items.Length);

                items[_items.Length] = item;
                _items = items;

                return true;
            }
        }

        /// <summary>
        /// Clears every slot holding this reference, in case a non-unique Add stored it more than
        /// once.
        /// </summary>
        public Boolean Remove(T item)
        {
            if (item == null)
                throw new ArgumentNullException();

            Boolean found = false;

            lock (_syncRoot)
            {
                for (int i = 0; i < _items.Length; i++)
                {
                    if (Object.ReferenceEquals(_items[i], item))
                    {
                        _items[i] = null;
                        found     = true;
                    }
                }
            }

            return found;
        }

        public List<T> GetList()
        {
            // A local copy of the reference keeps the loop on one array even if Add swaps it
            // meanwhile.
            T[] items = _items;
            List<T> result = new List<T>();

            for (int i = 0; i < items.Length; i++)
            {
                T item = items[i];

                if (item != null)
                    result.Add(item);
            }

            return result;
        }

        public T Find(Func<T, Boolean> predicate)
        {
            T[] items = _items;

            for (int i = 0; i < items.Length; i++)
            {
                T item = items[i];

                if (item != null)
                {
                    if (predicate(item))
                        return item;
                }
            }

            return null;
        }

        public List<T> FindAll(Func<T, Boolean> predicate)
        {
            T[] items = _items;
            List<T> result = new List<T>();

            for (int i = 0; i < items.Length; i++)
            {
                T item = items[i];

                if (item != null)
                {
                    if (predicate(item))
                        result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the grown capacity; only the slots are cleared.
        /// </summary>
        public void Clear()
        {
            lock (_syncRoot)
            {
                for (int i = 0; i < _items.Length; i++)
                {
                    _items[i] = null;
                }
            }
        }
    }
}

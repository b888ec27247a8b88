/*
 * Small helpers over lists, arrays, dictionaries and sequences: removing and reading by position,
 * looking objects up by id or by name and host, and deduplicating identifiers. They also sort
 * named objects and view profiles, clone and copy, filter by type, intersect, compare, pick the
 * minimum or maximum by key and append with a size limit. The methods are independent of each
 * other, except that the id and name lookups delegate to BaseObject.Search and NamedObject.Search
 * and the name sort to Kernel.CompareObjectsByName. Null handling differs per method: many throw
 * ArgumentNullException, while others return false or a default, or do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    //*********************************************************************
    /// <summary>
    /// Методы-расширения для типов-последовательностей - IList`1, IEnumerable. В том числе методы,
    /// реализующие некоторые меты Linq.
    /// </summary>
    public static class CollectionExtensions
    {
        //*********************************************************************
        /// <summary>
        /// Удаляет последний элемент из коллекции.
        /// </summary>
        public static bool RemoveLast<T>(this IList<T> list)
        {
            // A null or empty list gives false instead of throwing, so the result tells the caller
            // whether an element was actually removed.
            if (list == null || list.Count == 0)
                return false;

            list.RemoveAt(list.Count - 1);
            return true;
        }

        //*********************************************************************
        /// <summary>
        /// Возвращает значение с заданным индексом, если таковой присутствует в коллекции, иначе defaultValue.
        /// </summary>
        public static T ElementAtOrDefault<T>(this IList<T> list, int index, T defaultValue)
        {
            // A null list, a negative index or an index at or past Count all give the caller's
            // defaultValue. For example, with three items index 3 returns defaultValue and index 2
            // returns the last item.
            if (list == null || index < 0 || index >= list.Count)
                return defaultValue;

            return list[index];
        }

        //*********************************************************************
        /// <summary>
        /// Присутствует ли в списке объект с идентификатором
        /// </summary>
        /// <remarks>
        /// Есть перегрузки метода extension-метода Search, так что сократить вызов return BaseObject.Search(list, id) as T;
        /// невозможно
        /// </remarks>
        public static T Search<T>(this List<T> list, Guid id)
            where T : class, IObject
        {
            // The as cast turns the lookup result back into T. A result that is not a T comes back
            // as null, the same as not found.
            return BaseObject.Search(list, id) as T;
        }

        //*********************************************************************
        /// <summary>
        /// Получить список уникальных и непустых идентификаторов.
        /// </summary>
        public static List<Guid> GetUniqueNotEmpty(this List<Guid> identifiers)
        {
            // A null list throws; an empty list returns an empty result.
            if (identifiers == null)
                throw new ArgumentNullException();

            // Order of first appearance is kept, for example [A, Empty, B, A] gives [A, B]. The
            // Contains check scans the output built so far, so each later duplicate is dropped
            // where it appears.
            List<Guid> outIdentifiers = new List<Guid>();
            foreach (Guid identifier in identifiers)
            {
                if (identifier == Guid.Empty)
                    continue;
            
                // Если встречаем такой же, пропускаем    
                if (outIdentifiers.Contains(identifier))
                    continue;

                outIdentifiers.Add(identifier);
            }

            return outIdentifiers;
        }

        //*********************************************************************
        /// <summary>
        /// Присутствует ли в списке объект с указанным именем. Если в списке два объекта с одинаковыми именами, вернет
        /// первый встреченный объект с этим именем.
        /// </summary>
        /// <remarks>
        /// В том числе для классов, унаследованных от NamedObject (Camera)
        /// </remarks>
        public static T Search<T>(this List<T> list, string name) 
            where T : class, INamed
        {
            // Преобразуем тип, т.к. была вызвана перегрузка этого extension-метода
            return NamedObject.Search(list, name) as T;
        }

        //*********************************************************************
        /// <summary>
        /// Присутствует ли в списке указанный на сервере объект с указанным именем.
        /// </summary>
        public static T Search<T>(this List<T> list, string name, Guid hostId) 
            where T : class, INamed, IHosted
        {
            if (list == null || name == null)
                throw new ArgumentNullException();

            // The name is compared in lower case and with surrounding whitespace removed on both
            // sides, while the host must match exactly. For example, " Cam1 " matches an object
            // named "cam1" on the same host. The first match wins, and null means none was found.
            name = name.ToLower().Trim();

            foreach (T namedObject in list)
            {
                if (namedObject.Name.ToLower().Trim() == name && namedObject.HostID == hostId)
                    return namedObject;
            }
            return null;
        }

        //*********************************************************************
        /// <summary>
        /// Присутствует ли в списке камер указанная на указанном основном сервере камера с указанным именем
        /// </summary>
        public static Camera Search(this List<Camera> cameras, string name, Guid mainHostId)
        {
            // For a List<Camera> with a name and a Guid, C# picks this non-generic overload over
            // the generic one above, so the Guid is compared with MainHostID, not HostID. Name
            // matching uses the same trimmed, lower-cased comparison.
            if (cameras == null || name == null)
                throw new ArgumentNullException();

            name = name.ToLower().Trim();

            foreach (Camera camera in cameras)
            {
                if (camera.Name.ToLower().Trim() == name && camera.MainHostID == mainHostId)
                    return camera;
            }
            return null;
        }

        //*********************************************************************
        /// <summary>
        /// Сортирует объекты с именами в порядке возрастания имен.
        /// </summary>
        public static void SortByName<T>(this List<T> list)
            where T : class, INamed
        {
            // List.Sort is not stable, so objects the comparer treats as equal may come out in any
            // order. A null list throws here, unlike the view profile sorts below.
            list.Sort(Kernel.CompareObjectsByName);
        }

        //*********************************************************************
        /// <summary>
        /// Сортирует объекты с индексом по возрастанию индексов, 
        /// если индексы равны, по возрастанию имени.
        /// </summary>
        public static void SortByIndexAndName(this List<ViewProfile> viewProfiles)
        {
            if (viewProfiles == null)
                return;
                
            // Orders by Index, then by Name using culture-aware string.CompareTo. For example,
            // (2,b), (1,z), (2,a) becomes (1,z), (2,a), (2,b).
            viewProfiles.Sort(
                (x, y) =>
                {
                    return x.Index != y.Index ? 
                        x.Index.CompareTo(y.Index) : 
                        x.Name.CompareTo(y.Name);
                });
        }

        //*********************************************************************
        /// <summary>
        /// Сортирует объекты по: сначала shared, по возрастанию имен, 
        /// потом не shared по возрастанию индексов, если индексы равны, по возрастанию имен.
        /// </summary>
        public static void SortByIsSharedAndIndexAndName(this List<ViewProfile> viewProfiles)
        {
            if (viewProfiles == null)
                return;

            viewProfiles.Sort(
                (x, y) =>
                {
                    // Two shared profiles are ordered only by name; their Index is not used.
                    if (x.IsShared && y.IsShared)
                    {
                        return x.Name.CompareTo(y.Name);
                    }
                    if (x.IsShared != y.IsShared)
                    {
                        // Since false is less than true, comparing y with x puts shared profiles
                        // before non-shared ones, as the summary above says.
                        return y.IsShared.CompareTo(x.IsShared);
                    }
                    // Only pairs where both profiles are non-shared reach here. For example,
                    // shared S with non-shared (1,x) and (0,y) ends up as S, (0,y), (1,x).
                    return 
                        x.Index != y.Index ? 
                            x.Index.CompareTo(y.Index) : 
                            x.Name.CompareTo(y.Name);
                });
        }

        //*********************************************************************
        /// <summary>
        /// Конкатенирует значения через запятую посредством вызова метода/делегата
        /// </summary>
        /// <param name="list">коллекция объектов</param>
        /// <param name="func">вызываемый метод/делегат</param>
        public static string ConcatenateValues<T>(this List<T> list, OneArgFunc<T, string> func)
            where T : class
        {
            // A null func throws, but a null list counts as empty and yields an empty string. For
            // example, items mapped to "a", "b", "c" give "a, b, c".
            if (func == null) throw new ArgumentNullException();

            List<T> innerList = list;
            if (list == null)
                innerList = new List<T>();

            string s = string.Empty;
            foreach (T item in innerList)
            {
                string s1 = func(item);
                s = s == string.Empty ? 
                    s1 : 
                    s + ", " + s1;
            }
            return s;
        }
        
        //*********************************************************************
        /// <summary>
        /// Конкатенирует имена для полного пути
        /// </summary>
        /// <param name="list">для каждого элемента списка строится полный путь из одноименных классу элементов,
        /// текущая реализация использует только список ParentLinkedObject</param>
        public static List<GroupedObject> GetFullnameDescriptions<T>(this List<T> list)
            where T : GroupedObject
        {
            // Each output object is new and carries only the ID and the full name that
            // GroupedObject.BuildFullName builds from the whole input list. The input items are
            // left unchanged.
            List<GroupedObject> resultList = new List<GroupedObject>();
            
            foreach (T item in list)
            {
                GroupedObject groupedObject = item as GroupedObject;
                resultList.Add(
                    new GroupedObject
                    {
                        ID = groupedObject.ID,
                        Name = GroupedObject.BuildFullName(list, groupedObject.ID),
                    });
            }
            return resultList;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static List<T> CloneAllItems<T>(this List<T> list)
            where T: class, ICloneable
        {
            if (list == null)
                throw new ArgumentNullException();

            List<T> result = new List<T>();
            foreach (T item in list)
            {
                // How deep each copy goes is up to the item's Clone, and the cast requires Clone
                // to return a T.
                result.Add((T)item.Clone());
            }
            return result;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static T[] CloneAllItems<T>(this T[] array)
            where T: class, ICloneable
        {
            if (array == null)
                throw new ArgumentNullException();
            
            // Same as the list version, but keeps each clone at its original position in a new
            // array of equal length.
            T[] outArray = new T[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                outArray[i] = (T)array[i].Clone();
            }
            
            return outArray;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static List<T> CreateItemsCopy<T>(this List<T> list)
            where T: struct
        {
            if (list == null)
                throw new ArgumentNullException();

            // Because T is a struct, the new list holds copies of the values, so assigning an
            // element in one list does not change the other.
            return new List<T>(list);
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static T[] CreateItemsCopy<T>(this T[] array)
            where T: struct
        {
            if (array == null)
                throw new ArgumentNullException();

            T[] outArray = new T[array.Length];
            Array.Copy(array, outArray, array.Length);

            return outArray;
        }

        public static T[] CreateItemsCopy<T>(this T[] array, int sourceIndex, int sourceLength)
            where T: struct
        {
            if (array == null)
                throw new ArgumentNullException();

            // Copies sourceLength elements starting at sourceIndex. For example, [1,2,3,4,5] with
            // 1 and 3 gives [2,3,4]. A range past the end of the array makes Array.Copy throw.
            T[] outArray = new T[sourceLength];
            Array.Copy(array, sourceIndex, outArray, 0, sourceLength);
    
            return outArray;
        }
        
        //*********************************************************************
        public static List<T> Convert<T>(this IList list) 
            where T: class
        {
            if (list == null)
                throw new ArgumentNullException();

            var outList = new List<T>();
            foreach (object item in list)
            {
                // Items that are null or not a T are skipped silently, so the result can be
                // shorter than the input.
                T resultItem = item as T;
                if (resultItem != null)
                    outList.Add(resultItem);
            }
            return outList;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static List<T> And<T>(this List<T> thisList, List<T> list)
        {
            // Keeps the items of thisList that are found in list, in thisList order and with its
            // duplicates. For example, [1,2,2,3] and [2,3] give [2,2,3]. Membership is tested with
            // default equality through IndexOf.
            List<T> resultList = new List<T>();
            foreach (T item in thisList)
            {
                if (list.IndexOf(item) != -1)
                    resultList.Add(item);
            }
            return resultList;
        }

        //*********************************************************************
        public static bool AreItemsEqual<T>(this IList<T> thisList, IList<T> list)
        {
            if (thisList == null || list == null)
                throw new ArgumentNullException();

            // The same reference is equal at once. Otherwise the lengths and then each position
            // are compared, so equal items in a different order count as unequal.
            if (thisList == list) 
                return true;
            
            if (thisList.Count != list.Count) 
                return false;

            for (int i = 0; i < thisList.Count; i++)
            {
                if (!thisList[i].Equals(list[i])) 
                    return false;
            }

            return true;
        }

        //*********************************************************************
        public static bool AreItemsEqual<TKey, TValue>(this IDictionary<TKey, TValue> thisDict, IDictionary<TKey, TValue> dict)
        {
            // Unlike the list version, nulls do not throw: two nulls are equal through the
            // reference check, and one null is unequal. Keys are looked up with dict's own
            // comparer, and values are compared with the default comparer for TValue.
            if (thisDict == dict) 
                return true;
             
            if (thisDict == null || dict == null || thisDict.Count != dict.Count) 
                return false;

            var valueComparer = EqualityComparer<TValue>.Default;

            foreach (var keyValue in thisDict)
            {
                TValue value;
                if (!dict.TryGetValue(keyValue.Key, out value))
                    return false;

                if (!valueComparer.Equals(keyValue.Value, value))
                    return false;
            }

            return true;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static int IndexOf<T>(this T[] array, T value)
        {
            if (array == null)
                throw new ArgumentNullException();

            // A linear scan with Equals returns the first matching position, or -1 if none
            // matches.
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Equals(value))
                    return i;
            }
            return -1;
        }


        //*********************************************************************
        /// <summary>
        /// Возвращает элемент, минимально удовлетворяющий заданному условию.
        /// </summary>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MinBy(selector, Comparer<TKey>.Default);
        }

        //*********************************************************************
        /// <summary>
        /// Возвращает элемент, минимально удовлетворяющий заданному условию.
        /// </summary>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null || selector == null || comparer == null)
                throw new ArgumentNullException();

            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                // An empty sequence returns default(TSource) rather than throwing, so a null or
                // zero result can also mean empty input.
                if (!enumerator.MoveNext())
                    return default(TSource);
                
                TSource min = enumerator.Current;
                TKey minKey = selector(min);

                while (enumerator.MoveNext())
                {
                    TSource current = enumerator.Current;
                    TKey currentKey = selector(current);
                    
                    // Strict less-than keeps the earliest of equal keys. For example, keys 3, 1, 1
                    // return the element with the first 1.
                    if (comparer.Compare(currentKey, minKey) < 0)
                    {
                        min = current;
                        minKey = currentKey;
                    }
                }
                return min;
            }
        }

        //*********************************************************************
        /// <summary>
        /// Возвращает элемент, максимально удовлетворящий заданному условию.
        /// </summary>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MaxBy(selector, Comparer<TKey>.Default);
        }

        //*********************************************************************
        /// <summary>
        /// Возвращает элемент, максимально удовлетворящий заданному условию.
        /// </summary>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null || selector == null || comparer == null)
                throw new ArgumentNullException();

            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                // Empty input gives default(TSource), as in MinBy.
                if (!enumerator.MoveNext())
                    return default(TSource);
                
                TSource min = enumerator.Current;
                TKey minKey = selector(min);

                while (enumerator.MoveNext())
                {
                    TSource current = enumerator.Current;
                    TKey currentKey = selector(current);
                    
                    // Strict greater-than keeps the earliest of equal maxima. For example, keys 2,
                    // 5, 5 return the first element keyed 5.
                    if (comparer.Compare(currentKey, minKey) > 0)
                    {
                        min = current;
                        minKey = currentKey;
                    }
                }
                return min;
            }
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        /// <returns>false - если элемент не найден</returns>
        public static bool Replace<T>(this List<T> list, T oldValue, T newValue)
        {
            if (list == null)
                throw new ArgumentNullException();

            // Only the first occurrence is replaced.
            int index = list.IndexOf(oldValue);
            if (index != -1)
            {
                list[index] = newValue;
                return true;
            }

            return false;
        }

        /// <remarks>Генерик-метод!</remarks>
        /// <returns>false - если value оказался пустым</returns>
        public static bool AddIfNotNull<T>(this List<T> list, T value)
            where T : class
        {
            // A null value or a null list returns false without adding anything.
            if (value != null && list != null)
            {
                list.Add(value);
                return true;
            }
            return false;   
        }

        /// <returns>false - если value оказался пустым</returns>
        public static bool AddIfNotEmpty(this List<Guid> list, Guid value)
        {
            // Guid.Empty or a null list returns false without adding anything.
            if (value != Guid.Empty && list != null)
            {
                list.Add(value);
                return true;
            }

            return false;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        /// <returns>false - если список не задан</returns>
        public static bool AddWithCountControl<T>(this List<T> list, T value, int maxCount)
            where T : class
        {
            if (list != null)
            {
                // The value is added first, then at most one item is removed from the front. With
                // maxCount 3, [a, b, c] plus d becomes [b, c, d]; a list already over the limit
                // does not shrink.
                list.Add(value);
                if (list.Count > maxCount)
                {
                    list.RemoveAt(0);
                }
                return true;
            }

            return false;
        }

        //*********************************************************************
        /// <remarks>Генерик-метод!</remarks>
        public static void ForEach<T>(this IList list, Action<T> action)
            where T : class
        {
            // A null list or action does nothing, and items that are null or not a T are skipped.
            if (list == null || action == null)
                return;

            foreach (object o in list)
            {
                T item = o as T;
                if (item != null)
                    action(item);
            }
        }
        
        //*********************************************************************
        /// <summary>
        /// Calculates the zero-based IndexOf the first element that matches the criteria
        /// </summary>
        /// <typeparam name="T">a type that implements IEnumerable</typeparam>
        /// <param name="items">the items</param>
        /// <param name="predicate">the predicate which has to be fulfilled</param>
        public static int FindIndex<T>(this IEnumerable<T> items, Func<T,bool> predicate)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            if (predicate == null)
                throw new ArgumentNullException("predicate");

            // Positions are counted in enumeration order. For example, predicate x > 2 over 1, 3,
            // 5 returns 1; -1 means no match.
            int retVal = 0;
            foreach (var item in items)
            {
                if (predicate(item)) 
                    return retVal;
                
                retVal++;
            }
            
            return -1;
        }

        //*********************************************************************
        /// <summary>
        /// Проверяет содержится ли заданное значение в коллекции, используя сравнение без учета регистра
        /// </summary>
        public static bool ContainsOrdinalIgnoreCase(this IEnumerable<string> strArray, string value)
        {
            // A null collection gives false. Each element is compared ordinally, ignoring case.
            if (strArray != null)
            {
                foreach (var str in strArray)
                {
                    if (str.Equals(value, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }

            return false;
        }    
    }
}

/*
 * Generic helpers for List, IEnumerable and Dictionary: picking the element with the lowest or
 * highest score, tolerant reads and writes by index or key, counting and summing through
 * delegates, and copies that clone each element implementing ICloneable while sharing the rest.
 * None of the helpers keep state; each one works only on the container and delegates it is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class ContainerExtention {
    /// <summary>
    /// Scoring callback for the two SelectOne methods; eval is called once per element per
    /// selection.
    /// </summary>
    public interface IEval<T> {
        float eval(T t);
    }
    /// <summary>
    /// Linear scan keeping the first element with the strictly lowest score, so ties go to the
    /// earliest: with scores 3, 1, 1 the element at index 1 wins. An empty list returns default(T),
    /// as does a list where no score falls below Single.MaxValue.
    /// </summary>
    public static T SelectOneOrderBy<T>(List<T> list, IEval<T> eval) {
        float valueMin = Single.MaxValue;
        T selMin = default(T);
        for (int i = 0, iCount = list.Count; i < iCount; ++i) {
            float val = eval.eval(list[i]);
            if (val < valueMin) {
                valueMin = val;
                selMin = list[i];
            }
        }
        return selMin;
    }
    /// <summary>
    /// Mirror of SelectOneOrderBy: keeps the first element with the strictly highest score, and
    /// returns default(T) for an empty list.
    /// </summary>
    public static T SelectOneOrderByDesc<T>(List<T> list, IEval<T> eval) {
        float valueMax = Single.MinValue;
        T selMax = default(T);
        for (int i = 0, iCount = list.Count; i < iCount; ++i) {
            float val = eval.eval(list[i]);
            if (val > valueMax) {
                valueMax = val;
                selMax = list[i];
            }
        }
        return selMax;
    }
    /// <summary>
    /// Returns false instead of throwing when the list is already empty.
    /// </summary>
    public static bool RemoveLast<T>(this List<T> list) {
        if (list.Count == 0)
            return false;
        list.RemoveAt(list.Count - 1);
        return true;
    }

    /// <summary>
    /// Only idx &gt;= Count falls back to default(T); a negative idx still reaches the list
    /// indexer.
    /// </summary>
    public static T Get<T>(this List<T> list, int idx) {
        return idx >= list.Count ? default(T) : list[idx];
    }

    public static T Get<T>(this List<T> list, int idx, T defVal) {
        return idx >= list.Count ? defVal : list[idx];
    }

    /// <summary>
    /// Grows the list with default(T) until idx exists, then writes it: with Count 2 and idx 5 the
    /// loop adds four entries (indices 2 to 5), giving Count 6, and index 5 is then overwritten
    /// with val.
    /// </summary>
    public static void Set<T>(this List<T> list, int idx, T val) {
        for (int i = list.Count; i <= idx; ++i) {
            list.Add(default(T));
        }
        list[idx] = val;
    }

    /// <summary>
    /// Replaces the first element that passes test, or appends val when none does.
    /// </summary>
    public static void Set<T>(this List<T> list, T val, Func<T, bool> test) {
        int idx = list.FindIndex((e) => { return test(e); });
        if (idx >= 0)
            list[idx] = val;
        else
            list.Add(val);
    }

    public static T Last<T>(this List<T> list) {
        if (list.Count == 0)
            throw new Exception("List is empty");
        return list[list.Count - 1];
    }

    /// <summary>
    /// Each element of the untyped sequence is cast to T by the foreach, so an element of another
    /// type throws InvalidCastException.
    /// </summary>
    public static int Count<T>(this IEnumerable arr, Predicate<T> predicate) {
        int cnt = 0;
        foreach (T _e in arr) {
            if (predicate(_e))
                ++cnt;
        }
        return cnt;
    }

    public static int Count<T>(this IEnumerable<T> arr, Predicate<T> predicate) {
        int cnt = 0;
        foreach (T _e in arr) {
            if (predicate(_e))
                ++cnt;
        }
        return cnt;
    }

    /// <summary>
    /// Copy in the same order: elements implementing ICloneable are replaced by their Clone result,
    /// others are added as they are, so non-cloneable objects end up shared with the source list.
    /// Null in gives null out.
    /// </summary>
    public static List<T> Clone<T>(this List<T> list) {
        if (list == null)
            return null;
        List<T> lstReturn = new List<T>(list.Count);
        foreach (var _e in list) {
            var ic = _e as ICloneable;
            if (ic != null)
                lstReturn.Add((T)ic.Clone());
            else
                lstReturn.Add(_e);
        }
        return lstReturn;
    }

    /// <summary>
    /// Returns the first element with the strictly highest key, so ties go to the earliest; an
    /// empty list gives default(T). The long and float overloads below use the same scan.
    /// </summary>
    public static T Max<T>(this List<T> list, Func<T, int> func) {
        int v = Int32.MinValue;
        T ret = default(T);
        foreach (var _e in list) {
            int t = func(_e);
            if (t > v) {
                v = t;
                ret = _e;
            }
        }
        return ret;
    }

    public static T Max<T>(this List<T> list, Func<T, long> func) {
        long v = long.MinValue;
        T ret = default(T);
        foreach (var _e in list) {
            long t = func(_e);
            if (t > v) {
                v = t;
                ret = _e;
            }
        }
        return ret;
    }

    public static T Max<T>(this List<T> list, Func<T, float> func) {
        float v = Int32.MinValue;
        T ret = default(T);
        foreach (var _e in list) {
            float t = func(_e);
            if (t > v) {
                v = t;
                ret = _e;
            }
        }
        return ret;
    }

    /// <summary>
    /// Adds every key in list order; an empty list sums to 0.
    /// </summary>
    public static int Sum<T>(this List<T> list, Func<T, int> func) {
        int sum = 0;
        foreach (var _e in list) {
            sum += func(_e);
        }
        return sum;
    }

    public static float Sum<T>(this List<T> list, Func<T, float> func) {
        float sum = 0.0f;
        foreach (var _e in list) {
            sum += func(_e);
        }
        return sum;
    }

    /// <summary>
    /// Insert-or-overwrite, so unlike Add a duplicate key does not throw.
    /// </summary>
    public static void Set<K, T>(this Dictionary<K, T> dic, K key, T value) {
        if (dic.ContainsKey(key))
            dic[key] = value;
        else {
            dic.Add(key, value);
        }
    }

    public static T Get<K, T>(this Dictionary<K, T> dic, K key, T def = default(T)) {
        if (dic.ContainsKey(key))
            return dic[key];
        else
            return def;
    }

    /// <summary>
    /// getDef runs only on a miss, and its result is stored before being returned, so later calls
    /// for the same key get that same value back.
    /// </summary>
    public static T TryGetAndAdd<K, T>(this Dictionary<K, T> dic, K key, System.Func<T> getDef) {
        if (dic.ContainsKey(key))
            return dic[key];
        else {
            T rt = getDef();
            dic.Add(key, rt);
            return rt;
        }
    }

    /// <summary>
    /// Same element rule as the list Clone: ICloneable values are cloned, other values and every
    /// key are copied as they are. The new dictionary uses the default key comparer.
    /// </summary>
    public static Dictionary<K, T> Clone<K, T>(this Dictionary<K, T> dic) {
        Dictionary<K, T> res = new Dictionary<K, T>(dic.Count);
        foreach (var pr in dic) {
            K key = pr.Key;
            T val = pr.Value;

            ICloneable icloneable = val as ICloneable;
            if (icloneable != null) {
                res.Add(key, (T)icloneable.Clone());
            }
            else {
                res.Add(key, val);
            }
        }

        return res;
    }
}

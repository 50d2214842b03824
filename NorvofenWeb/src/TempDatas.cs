/*
 * Holds keyed values in a dictionary and keeps each key in CollectionBase's list too. Count,
 * enumeration, Clear and RemoveAt therefore work on the list, and their hooks keep the dictionary
 * in step.
 */
using System;
using System.Collections.Generic;

namespace Norvofen.Web
{
    /// <summary>
    /// 临时数据集合
    /// </summary>
    /// <remarks>
    /// 请求结束自动清除!
    /// </remarks>
    public class TempDatas<TKey, TValue>:System.Collections.CollectionBase
    {
        private Dictionary<TKey, TValue> dataDictionary;
        
        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws instead of returning a default value.
                if (dataDictionary != null && dataDictionary.ContainsKey(key))
                    return dataDictionary[key];
                else
                    throw new ArgumentException("未添加此数据项进入该集合!", "TKey");
            }
            set {
                dataDictionary = dataDictionary ?? new Dictionary<TKey, TValue>();
                // Setting a key that already exists replaces its value, while a new key goes
                // through Add so the list gets it too.
                if (dataDictionary.ContainsKey(key))
                    dataDictionary[key] = value;
                else
                    Add(key, value);
            }
        }
        public  void Add(TKey key, TValue value) 
        {
            dataDictionary = dataDictionary ?? new Dictionary<TKey, TValue>(); 
            // The dictionary throws on a duplicate key before the list is changed, so both stores
            // stay consistent.
            dataDictionary.Add(key, value);
            // The keys stand in the base list too, so Count, enumeration, Clear and RemoveAt see the items.
            InnerList.Add(key);
        }
        protected override void OnClearComplete()
        {
            if (dataDictionary != null) dataDictionary.Clear();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            // The removed list entry is the key itself, so the same key is dropped from the
            // dictionary.
            dataDictionary.Remove((TKey)value);
        }
    }
}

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
        private Dictionary<TKey, TValue> dataArray;
        
        public TValue this[TKey key]
        {
            get
            {
                if (dataArray != null && dataArray.ContainsKey(key))
                    return dataArray[key];
                else
                    throw new ArgumentException("未添加此数据项进入该集合!", "TKey");
            }
            set {
                dataArray = dataArray ?? new Dictionary<TKey, TValue>();
                if (dataArray.ContainsKey(key))
                    dataArray[key] = value;
                else
                    Add(key, value);
            }
        }
        public  void Add(TKey key, TValue value) 
        {
            dataArray = dataArray ?? new Dictionary<TKey, TValue>(); 
            dataArray.Add(key, value);
            // The keys stand in the base list too, so Count, enumeration, Clear and RemoveAt see the items.
            InnerList.Add(key);
        }
        protected override void OnClearComplete()
        {
            if (dataArray != null) dataArray.Clear();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            dataArray.Remove((TKey)value);
        }
    }
}

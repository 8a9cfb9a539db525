/*
 * Display/value pairs with value-based equality checks for single items and for ordered lists,
 * plus a conversion of a list into a lookup from value to display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataShared
{
    public class CBData
    {
        public CBData()
        { }
        public CBData(string display, string value)
        {
            Display = display;
            Value = value;
        }
        public string Display { get; set; }
        public string Value { get; set; }
        public bool AreEqual(CBData data)
        {
            return AreEqual(this, data);
        }
        /// <summary>
        /// Lists are equal only when both are non-null, have the same count and match pairwise in
        /// order on both Display and Value, so [a, b] against [b, a] is false.
        /// </summary>
        public static bool AreEqual(List<CBData> list1, List<CBData> list2)
        {
            if (list1 == null || list2 == null || list1.Count != list2.Count)
            { 
                return false; 
            }
            for (int i=0; i < list1.Count; i++)
            {
                CBData data1 = list1[i];
                CBData data2 = list2[i];
                if (data1.Display != data2.Display || data1.Value != data2.Value )
                {
                    return false; 
                }
            }
            return true; 
        }
        /// <summary>
        /// Two nulls count as equal, and one null against a non-null is unequal.
        /// </summary>
        public static bool AreEqual(CBData data1, CBData data2)
        {
            if (data1 == null)
            {
                return data2 == null;
            }
            if (data2 == null)
            {
                return data1 == null;
            }
            if (data1.Display != data2.Display || data1.Value != data2.Value)
            {
                return false;
            }
            return true; 
        }
        /// <summary>
        /// The Values become keys, so a list with two items sharing a Value makes Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ConvertDic(List<CBData> list)
        {
            var dic = new Dictionary<string, string>();
            foreach (var data in list)
            {
                dic.Add(data.Value, data.Display);
            }
            return dic; 
        }
    }
}

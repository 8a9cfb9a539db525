/*
 * Text-level helpers that find XML tags by case-insensitive substring search, plus XmlDocument
 * loading, a grandchild tag lookup and XmlSerializer conversion to and from strings. FindXMLs
 * builds opening and closing tag strings and pairs their FindPatternList positions to cut out
 * element content.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Utilities.Diagnostic;

namespace DataShared
{
    public class XMLHelper
    {
        /// <summary>
        /// Returns every start index where the pattern matches ignoring case, overlaps included:
        /// "aaa" with "aa" gives [0, 1]; indexes too close to the end for a full match are dropped.
        /// </summary>
        public static List<int> FindPatternList(String stSearch, String stPattern)
        {
            IEnumerable<int> myIndex = Enumerable.Range(0, stSearch.Length)
                       .Select(index => new
                       {
                           Index = index,
                           Length = index + stPattern.Length > stSearch.Length ? stSearch.Length - index : stPattern.Length
                       })
                       .Where(searchbit => searchbit.Length == stPattern.Length
                           && (stPattern.Equals(stSearch.Substring(searchbit.Index, searchbit.Length), StringComparison.OrdinalIgnoreCase)))
                       .Select(searchbit => searchbit.Index);
            return myIndex.ToList<int>(); 
        }
        /// <summary>
        /// Returns 0 both when the pattern is absent and when it first matches at index 0.
        /// </summary>
        public static int FindPattern(string stSearch, string stPattern)
        {
            var myList = FindPatternList(stSearch, stPattern);
            if (myList.Count == 0)
            {
                return 0; 
            }
            return myList[0]; 
        }
        public static string FindXML(String stSearch, String stPattern)
        {
            return FindXMLs(stSearch, stPattern).FirstOrDefault()?.Trim();
        }
        /// <summary>
        /// Pairs the i-th opening tag with the i-th closing tag and stops at the shorter list; tags
        /// with attributes are not found. For "&lt;a&gt;x&lt;/a&gt;&lt;a&gt;y&lt;/a&gt;" and "a",
        /// openings [0, 8] and closings [4, 12] give "x" and "y".
        /// </summary>
        public static List<string> FindXMLs(String stSearch, String stPattern)
        {
            var myList = new List<string>();
            var openingTag = stPattern.Insert(0, "<");
            openingTag += ">";
            var closingTag = stPattern.Insert(0, "</");
            closingTag += ">";
            var leftList = FindPatternList(stSearch, openingTag);
            var rightList = FindPatternList(stSearch, closingTag);
            for (int i = 0; i < leftList.Count && i < rightList.Count; i++)
            {
                int maxLength = rightList[i] - leftList[i];
                var result = stSearch.Substring(leftList[i] + openingTag.Length, maxLength - openingTag.Length);
                myList.Add(result);
            }
            return myList; 
        }
        public static XmlDocument OpenXMLFile(String xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            return doc;
        }
        /// <summary>
        /// Checks only children of the root's children, in document order, and returns the first
        /// match's text or null.
        /// </summary>
        public static string FindTagValue(XmlDocument doc, string tagName)
        {
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                foreach (XmlNode childNode in node)
                {
                    if (childNode.Name == tagName)
                    {
                        return childNode.InnerText;
                    }
                }
            }
            return null; 
        }
        /// <summary>
        /// Uses the static type T; a null value or any serialization error yields an empty string,
        /// and the error is logged.
        /// </summary>
        public static string Serialize<T>(T value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            try
            {
                var xmlserializer = new XmlSerializer(typeof(T));
                var stringWriter = new StringWriter();
                using (var writer = XmlWriter.Create(stringWriter))
                {
                    xmlserializer.Serialize(writer, value);
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                new ErrorLogger(ex);
            }
            return string.Empty;
        }
        /// <summary>
        /// Throws when the text is not valid XML for T.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            var serializer = new XmlSerializer(typeof(T));
            var result = (T)serializer.Deserialize(new StringReader(value));
            return result;
        }
    }
}

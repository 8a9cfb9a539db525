/*
 * Holds a named scheme of feature and language name strings, categories grouped under integer
 * keys, and per-key features grouped by category. Schemes travel as JSON through
 * JsonSerializeDeserialize: GetText and GetDic produce it, and GetSchemeData parses it back and
 * trims whitespace from every name. Contains and Remove query and edit the nested ItemDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.Diagnostic;

namespace DataShared
{
    public class SchemeData
    {
        public static readonly string OAAdminTools = "OA Admin Tools";
        public static readonly string ExportMainEngines = "Export Main Engines";
        public static readonly string ViewReports = "View Reports";
        public static readonly string ExportChartsReports = "Export Charts / Reports";
        public static readonly string AdminTools = "Admin Tools";
        public static readonly string ViewMarketAnalysis = "View Market Analysis";
        public static readonly string ExportDrawings = "Export Drawings";
        public static readonly string EditDrawings = "Edit Drawings";
        public static readonly string EditDrawingTags = "Edit Drawing Tags";
        public static readonly string ExportExcel = "Export to Excel";
        public static readonly string ExportVDML = "Export to VDML";
        public static readonly string ExportPDF = "Export to PDF";
        public static readonly string ExportDWG = "Export to DWG";
        public static readonly string ExportDXF = "Export to DXF";
        public static readonly string BatchRunFunction = "Batch Run Function";
        public static readonly string DownloadDBFiles = "Download DB Files";

        /// General Template
        public static readonly string ExportReportTemplates = "Export Report Templates";
        public static readonly string ExportGeneralTemplates = "Export General Templates";
        public static readonly string ExportGeneralTemplatesExcel = "Export General Templates (xlsx)"; 
        public static readonly string ExportGeneralTemplatesXML = "Export General Templates (xml)";

        public static readonly string Language = "Language";
        public static readonly string EnglishLanguage = "English";
        public static readonly string ChineseLanguage = "Chinese";

        /// <summary>
        /// Maps each integer key to its list of category names, which GetSchemeData trims in place.
        /// </summary>
        public Dictionary<int, List<string>> CategoryDic { get; set; } = new Dictionary<int, List<string>>();
        /// <summary>
        /// Integer key, then category name, then the feature names filed under that category;
        /// Remove drops emptied categories and keys so no empty level is kept.
        /// </summary>
        public Dictionary<int, Dictionary<string, List<string>>> ItemDictionary { get; set; } = new Dictionary<int, Dictionary<string, List<string>>>();
        public string Name { get; set; } = "";

        public SchemeData()
        { }
        /// <summary>
        /// Json.NET skips the static name strings, so the JSON holds only Name, CategoryDic and
        /// ItemDictionary.
        /// </summary>
        public string GetText()
        {
            return JsonSerializeDeserialize.Serialize(this);
        }
        /// <summary>
        /// Returns the scheme as a name and content pair, where content is the full JSON from
        /// GetText.
        /// </summary>
        public Dictionary<string, string> GetDic()
        {
            return new Dictionary<string, string>()
            {
                { "name", Name },
                { "content", GetText() },
            };
        }
        /// <summary>
        /// Searches every integer key, so a feature found under the category in any key returns
        /// true; comparison is exact and case-sensitive.
        /// </summary>
        public bool Contains(string category, string stFeature)
        {
            foreach (var key in ItemDictionary.Keys)
            {
                foreach (var myCategory in ItemDictionary[key].Keys)
                {
                    if (myCategory == category)
                    {
                        foreach (var myFeature in ItemDictionary[key][myCategory])
                        {
                            if (myFeature == stFeature)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Throws KeyNotFoundException if the key or category is absent; a feature missing from an
        /// existing category is ignored by List.Remove, and the emptiness checks still run.
        /// </summary>
        public void Remove(int key, string category, string stFeature)
        {
            ItemDictionary[key][category].Remove(stFeature);
            if (ItemDictionary[key][category].Count == 0)
            {
                ItemDictionary[key].Remove(category);
            }
            if (ItemDictionary[key].Count == 0)
            {
                ItemDictionary.Remove(key);
            }
        }
        /// <summary>
        /// An empty string yields an empty scheme; any exception while parsing or trimming is
        /// logged and also yields an empty scheme, so the result is never null.
        /// </summary>
        public static SchemeData GetSchemeData(string stText, string tempFolder)
        {
            var data = new SchemeData();
            try
            {
                if (tempFolder == null)
                {
                    tempFolder = System.IO.Path.GetTempPath();
                }
                if (stText != "")
                {
                    data = JsonSerializeDeserialize.DeserializeText<SchemeData>(stText, tempFolder);
                }
                foreach (var key in data.CategoryDic.Keys)
                {
                    for (int i = 0; i < data.CategoryDic[key].Count; i++)
                    {
                        data.CategoryDic[key][i] = data.CategoryDic[key][i].Trim();
                    }
                }
                foreach (var key in data.ItemDictionary.Keys)
                {
                    // Keys are copied to a list first because the loop removes and re-adds entries
                    // in the dictionary it walks.
                    var categories = data.ItemDictionary[key].Keys.ToList();
                    for (int i = 0; i < categories.Count; i++)
                    {
                        var category = categories[i];
                        var trimCategory = category.Trim();
                        var myList = data.ItemDictionary[key][category];
                        var trimmedList = new List<string>();
                        foreach (var myItem in myList)
                        {
                            trimmedList.Add(myItem.Trim());
                        }
                        // Removing before re-adding lets padded and unpadded names merge: "Export
                        // " holding ["PDF "] and "Export" holding ["DWG"] become one "Export" with
                        // both trimmed items, ordered by which name is handled first.
                        data.ItemDictionary[key].Remove(category);
                        if (data.ItemDictionary[key].ContainsKey(trimCategory))
                        {
                            data.ItemDictionary[key][trimCategory].AddRange(trimmedList);
                        }
                        else
                        {
                            data.ItemDictionary[key].Add(trimCategory, trimmedList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new ErrorLogger(ex);
                data = new SchemeData();
            }
            return data; 
        }
    }
}

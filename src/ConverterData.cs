/*
 * Builds a fixed map from XML resource file names to the element names read from each file.
 */
using System.Collections.Generic;

namespace DataShared
{
    public class ConverterData
    {
        public static Dictionary<string, List<string>> GetRefDic()
        {
            var dic = new Dictionary<string, List<string>>();
            // One list instance backs both error-message entries, so changing one entry's list
            // also changes the other's.
            var errorList = new List<string>() { "errors" };
            dic.Add("error_messages_auth_web.xml", errorList);
            dic.Add("error_messages_web.xml", errorList);
            var languageList = new List<string>() { "interface" };
            dic.Add("language_auth_web.xml", languageList);
            var locationList = new List<string>() { "region", "country", "city" };
            dic.Add("location_auth.xml", locationList);
            return dic;
        }
    }
}

/*
 * xUnit tests of the DataShared helpers: item comparison, reference lists, deep copies, JSON files
 * and encryption, schemes, strand labels, user settings and XML search. Each test instance gets
 * its own temp folder, created in the constructor and deleted in Dispose. Tests that expect a
 * failure look only at the text the call appends to the error log that ErrorLogger writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataShared;
using Xunit;

namespace DataShared.Tests
{
    // One class, so that the tests which write to the shared error log and temp files do not run at once.
    public class DataSharedTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder per test instance, so files written by one test are not seen by
        /// another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Must match ErrorLogger.LogFilePath, because the tests read what ErrorLogger appends
        /// there.
        /// </summary>
        private static readonly string ErrorLog = Path.Combine(Path.GetTempPath(), "DataShared error.log");

        public DataSharedTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders, such as the one Serialize creates in
            // the JSON test.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Returns only the characters appended during the action; for example, a 200-character log
        /// that grows to 350 gives the last 150.
        /// </summary>
        private static string LoggedDuring(Action action)
        {
            // With no log yet the offset is 0. If the action then logs nothing, the read after it
            // throws FileNotFoundException.
            var before = File.Exists(ErrorLog) ? File.ReadAllText(ErrorLog).Length : 0;
            action();
            return File.ReadAllText(ErrorLog).Substring(before);
        }

        [Fact]
        public void CBDataComparesItemsAndListsAndMapsValuesToDisplays()
        {
            var list = new List<CBData> { new CBData("One", "1"), new CBData("Two", "2") };
            Assert.True(new CBData("One", "1").AreEqual(list[0]));
            Assert.False(list[0].AreEqual(new CBData("One", "2")));
            // Two nulls compare equal, while a null against an item does not, in either order.
            Assert.True(CBData.AreEqual((CBData)null, null));
            Assert.False(CBData.AreEqual(list[0], null));
            Assert.False(CBData.AreEqual(null, list[0]));

            Assert.True(CBData.AreEqual(list, new List<CBData> { new CBData("One", "1"), new CBData("Two", "2") }));
            // Lists must match item by item in both display and value, and a shorter list is
            // unequal even when its items match the start of the longer one.
            Assert.False(CBData.AreEqual(list, new List<CBData> { new CBData("One", "1"), new CBData("Three", "2") }));
            Assert.False(CBData.AreEqual(list, list.Take(1).ToList()));
            Assert.False(CBData.AreEqual(list, null));

            // ConvertDic keys on the second constructor argument and maps it to the first, so "1"
            // gives "One".
            Assert.Equal(new Dictionary<string, string> { { "1", "One" }, { "2", "Two" } }, CBData.ConvertDic(list));
        }

        [Fact]
        public void GetRefDicGivesTheCategoriesOfEachFile()
        {
            var dic = ConverterData.GetRefDic();
            Assert.Equal(new[] { "region", "country", "city" }, dic["location_auth.xml"]);
            Assert.Equal(new[] { "errors" }, dic["error_messages_web.xml"]);
        }

        [Fact]
        public void CreateDeepCopyCopiesValuesIntoANewObject()
        {
            var original = new StrandArrangement { Level = 'B', StrandNo = 2, StrandHorPosition = new List<int> { 4, 8 } };
            var copy = DataHelperEx.CreateDeepCopy(original);
            Assert.NotSame(original, copy);
            Assert.Equal('B', copy.Level);
            Assert.Equal(2, copy.StrandNo);
            Assert.Equal(new[] { 4, 8 }, copy.StrandHorPosition);

            // Adding to the copy's list leaves the original at two items, which shows the list is
            // copied rather than shared.
            copy.StrandHorPosition.Add(12);
            Assert.Equal(new[] { 4, 8 }, original.StrandHorPosition);
        }

        [Fact]
        public void JsonRoundTripsThroughFilesTextAndStreams()
        {
            var item = new DebondedStrandData { DebondedLength = 30, StrandDataList = new List<StrandData> { StrandData.CreateStrandData("C3") } };
            // The "new folder" subfolder does not exist, so Serialize is expected to create it
            // before writing.
            var path = Path.Combine(folder, "new folder", "item.json");
            JsonSerializeDeserialize.Serialize(path, item);
            Assert.Equal("C3", JsonSerializeDeserialize.Deserialize<DebondedStrandData>(path).StrandDataList[0].StrandLabel);
            // A missing file gives null instead of an exception.
            Assert.Null(JsonSerializeDeserialize.Deserialize<DebondedStrandData>(Path.Combine(folder, "missing.json")));

            var text = JsonSerializeDeserialize.Serialize(item);
            Assert.Equal(30, JsonSerializeDeserialize.DeserializeText<DebondedStrandData>(text, folder).DebondedLength);
            // The stream holds the same JSON as UTF-8 bytes, so all three read paths are checked
            // against one serialized form.
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)))
            {
                Assert.Equal("C3", JsonSerializeDeserialize.DeserializeFromStream<DebondedStrandData>(stream).StrandDataList[0].StrandLabel);
            }
        }

        [Fact]
        public void EncriptFileAndDecriptFileRestoreTheInput()
        {
            var input = Path.Combine(folder, "plain.bin");
            var encrypted = Path.Combine(folder, "secret.bin");
            var output = Path.Combine(folder, "restored.bin");
            var bytes = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(input, bytes);

            Assert.True(JsonSerializeDeserialize.EncriptFile("pass1234", input, encrypted));
            // The encrypted file must differ from the input, so a plain copy would fail.
            Assert.NotEqual(bytes, File.ReadAllBytes(encrypted));
            Assert.True(JsonSerializeDeserialize.DecriptFile("pass1234", encrypted, output));
            Assert.Equal(bytes, File.ReadAllBytes(output));

            // With the key "short", EncriptFile is expected to return false and log an entry
            // naming the method, instead of throwing.
            var logged = LoggedDuring(() => Assert.False(JsonSerializeDeserialize.EncriptFile("short", input, Path.Combine(folder, "other.bin"))));
            Assert.Contains("EncriptFile", logged);
        }

        [Fact]
        public void SchemeDataIsReadBackTrimmedAndAnswersContains()
        {
            var scheme = new SchemeData { Name = "Reviewer" };
            // The names carry surrounding spaces so that the read-back can show they are trimmed.
            scheme.CategoryDic.Add(1, new List<string> { " Reports " });
            scheme.ItemDictionary.Add(1, new Dictionary<string, List<string>> { { " Reports ", new List<string> { SchemeData.ViewReports + " ", " " + SchemeData.ExportPDF } } });

            // Round trip through GetText and GetSchemeData: key 1 is kept and " Reports " comes
            // back as "Reports".
            var read = SchemeData.GetSchemeData(scheme.GetText(), folder);
            Assert.Equal("Reviewer", read.Name);
            Assert.Equal(new[] { "Reports" }, read.CategoryDic[1]);
            Assert.Equal(new[] { SchemeData.ViewReports, SchemeData.ExportPDF }, read.ItemDictionary[1]["Reports"]);
            Assert.True(read.Contains("Reports", SchemeData.ExportPDF));
            Assert.False(read.Contains("Reports", SchemeData.ExportDWG));

            var dic = read.GetDic();
            Assert.Equal("Reviewer", dic["name"]);
            // The "content" entry of GetDic is the same text that GetText returns.
            Assert.Equal(read.GetText(), dic["content"]);

            // Removing one of two items keeps the category. Removing the last item drops the
            // category and then key 1, which leaves ItemDictionary empty.
            read.Remove(1, "Reports", SchemeData.ViewReports);
            Assert.True(read.ItemDictionary[1].ContainsKey("Reports"));
            read.Remove(1, "Reports", SchemeData.ExportPDF);
            Assert.Empty(read.ItemDictionary);
        }

        [Fact]
        public void GetSchemeDataOfNoJsonGivesAnEmptySchemeAndLogsTheError()
        {
            SchemeData broken = null;
            // Truncated JSON is expected to be logged under GetSchemeData and still to return a
            // scheme, not null.
            var logged = LoggedDuring(() => broken = SchemeData.GetSchemeData("{ \"Name\": ", folder));
            Assert.Contains("GetSchemeData", logged);
            Assert.Empty(broken.ItemDictionary);
            // An empty string also gives a scheme with no keys.
            Assert.Empty(SchemeData.GetSchemeData("", folder).ItemDictionary);
        }

        [Fact]
        public void StrandMarksGiveTheirPartsAndJoinedLabels()
        {
            // "A12" splits into the prefix 'A' and the horizontal position 12, and StrandLabel
            // joins them back.
            var strand = StrandData.CreateStrandData("A12");
            Assert.Equal('A', strand.StrandPrefix);
            Assert.Equal(12, strand.StrandHorPos);
            Assert.Equal("A12", strand.StrandLabel);

            var debonded = new DebondedStrandData { DebondedLength = 1500, StrandDataList = new List<StrandData> { strand, StrandData.CreateStrandData("B4") } };
            var dict = debonded.GetStrandDataDict();
            Assert.Equal(1500, dict["debonded_length"]);
            // Labels are joined with a comma and no space, in list order.
            Assert.Equal("A12,B4", dict["strand_mark"]);
        }

        [Fact]
        public void GetUserSettingReadsTheSettingFile()
        {
            // Expects no setting file at the start, so this fails if one already exists at
            // SettingFilePath.
            Assert.Null(UserSetting.GetUserSetting());
            var setting = new UserSetting { RecentFolders = new List<string> { "/projects/a" }, SelectedLanguage = LanguageEnum.Chinese };
            try
            {
                // Writes to the real setting path, not the temp folder; the finally block deletes
                // it even when an assertion fails.
                JsonSerializeDeserialize.Serialize(UserSetting.SettingFilePath, setting);
                var read = UserSetting.GetUserSetting();
                Assert.Equal(new[] { "/projects/a" }, read.RecentFolders);
                Assert.Equal(LanguageEnum.Chinese, read.SelectedLanguage);
            }
            finally
            {
                File.Delete(UserSetting.SettingFilePath);
            }
        }

        [Fact]
        public void XMLHelperFindsPatternsAndTags()
        {
            var text = "<Row><Name> First </Name></row><ROW><Name>Second</Name></ROW>";
            // Matching ignores case: "<Row>" at 0 and "<ROW>" at 31 count, while "</row>" at 25 is
            // a different pattern.
            Assert.Equal(new List<int> { 0, 31 }, XMLHelper.FindPatternList(text, "<row>"));
            Assert.Equal(5, XMLHelper.FindPattern(text, "<name>"));
            // An absent pattern gives 0 here, the same number a match at index 0 gives.
            Assert.Equal(0, XMLHelper.FindPattern(text, "<none>"));
            // FindXMLs returns each element's text with its spaces kept, while FindXML returns the
            // first one trimmed and gives null for an absent tag.
            Assert.Equal(new List<string> { " First ", "Second" }, XMLHelper.FindXMLs(text, "Name"));
            Assert.Equal("First", XMLHelper.FindXML(text, "Name"));
            Assert.Null(XMLHelper.FindXML(text, "Missing"));

            var file = Path.Combine(folder, "settings.xml");
            File.WriteAllText(file, "<settings><server><host>localhost</host></server></settings>");
            var doc = XMLHelper.OpenXMLFile(file);
            // FindTagValue finds host two levels below the root and gives null for an absent tag.
            Assert.Equal("localhost", XMLHelper.FindTagValue(doc, "host"));
            Assert.Null(XMLHelper.FindTagValue(doc, "port"));
        }

        [Fact]
        public void XMLHelperSerializesAndDeserializes()
        {
            // The XML round trip checks that a char, an int and a list of ints all survive.
            var text = XMLHelper.Serialize(new StrandArrangement { Level = 'T', StrandNo = 3, StrandHorPosition = new List<int> { 2 } });
            var read = XMLHelper.Deserialize<StrandArrangement>(text);
            Assert.Equal('T', read.Level);
            Assert.Equal(3, read.StrandNo);
            Assert.Equal(new[] { 2 }, read.StrandHorPosition);
        }
    }
}

/*
 * Strand records built from a one-character prefix and an integer horizontal position, with
 * per-level arrangements and debonded groups that export as dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataShared
{
    public class DebondedStrandData
    {
        public DebondedStrandData()
        {
        }
        public Int32 DebondedLength { get; set; }
        public List<StrandData> StrandDataList { get; set; }
        /// <summary>
        /// Joins strand labels with commas, as in "A3,B12"; StrandDataList starts null and must be
        /// set first.
        /// </summary>
        public Dictionary<string, object> GetStrandDataDict()
        {
            return new Dictionary<string, object>()
                {
                    { "debonded_length", DebondedLength },
                    { "strand_mark", String.Join(",", StrandDataList.Select(obj => obj.StrandLabel).ToArray()) }
                };
        }
    }
    public class StrandArrangement
    {
        public Char Level { get; set; }
        public Int32 StrandNo { get; set; }
        public List<Int32> StrandHorPosition { get; set; } = new List<Int32>();

        public StrandArrangement()
        { }
    }
    public class StrandData
    {        
        public StrandData()
        {

        }
        public Char StrandPrefix { get; set; }
        public Int32 StrandHorPos { get; set; }
        /// <summary>
        /// Prefix followed by position with no separator, so 'B' and 7 give "B7".
        /// </summary>
        public String StrandLabel 
        {
            get
            {
                return StrandPrefix.ToString() + StrandHorPos.ToString();
            }
        }
        /// <summary>
        /// Takes the first character as prefix and parses the rest as an integer: "B07" gives 'B'
        /// and 7, whose label is "B7"; an empty mark or a non-numeric rest throws.
        /// </summary>
        public static StrandData CreateStrandData(string mark)
        {
            var data = new StrandData()
            {
                StrandPrefix = mark.First(),
            };
            var stHorPos = mark.Remove(0, 1);
            data.StrandHorPos = Convert.ToInt32(stHorPos);
            return data; 
        }
    }
}

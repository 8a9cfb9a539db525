/*
 * Abstract base holding a project's input Data items, starting empty.
 */
using System.Collections.Generic;

namespace DataShared
{
    public abstract class ProjectData
    {
        public List<Data> InputDataList { get; set; } = new List<Data>();
    }
}

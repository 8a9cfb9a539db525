/*
 * A named bag of values keyed by string, whose DataDict starts null.
 */
using System;
using System.Collections.Generic;

namespace DataShared
{
    public class Data
    {
        public Data()
        { }
        public String Name { get; set; }
        public Dictionary<string, object> DataDict { get; set; }
    }
}

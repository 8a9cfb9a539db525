/*
 * Reads the scheme file named by the first argument and prints its name, each key, and each key's
 * categories with their items. With two more arguments it also prints whether that category holds
 * that item.
 */
using System;
using System.IO;
using DataShared;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var scheme = SchemeData.GetSchemeData(File.ReadAllText(args[0]), null);
            Console.WriteLine("Scheme \"" + scheme.Name + "\": " + scheme.ItemDictionary.Count + " key(s)");
            foreach (var key in scheme.ItemDictionary.Keys)
            {
                Console.WriteLine("Key " + key);
                foreach (var category in scheme.ItemDictionary[key].Keys)
                {
                    Console.WriteLine("  [" + category + "] " + string.Join(", ", scheme.ItemDictionary[key][category]));
                }
            }
            // Both args[1] and args[2] must be present, so a call with only two arguments skips
            // the check.
            if (args.Length > 2)
            {
                Console.WriteLine("Contains [" + args[1] + "] " + args[2] + ": " + scheme.Contains(args[1], args[2]));
            }
        }
    }
}

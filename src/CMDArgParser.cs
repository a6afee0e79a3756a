/*
 * Turns a command-line array into a map from switch name (leading dash removed) to the values
 * after it; "-url x -user a b" gives url:[x] and user:[a,b].
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VSAOrgCFieldToMach
{
    public class CMDArgParser
    {
        public CMDArgParser()
        {
            Arguments = new Dictionary<string, string[]>();
        }

        public IDictionary<string, string[]> Arguments { get; private set; }

        public void Parse(string[] args)
        {
            var currentName = "";
            var values = new List<string>();
            foreach (var arg in args)
            {
                if (arg.StartsWith("-"))
                {
                    // ToArray copies the values before Clear empties the list. A repeated switch
                    // replaces its earlier values.
                    if (currentName != "") Arguments[currentName] = values.ToArray();
                    values.Clear();
                    currentName = arg.Substring(1);
                }
                else if (currentName == "") Arguments[arg] = new string[] { }; else values.Add(arg);
            }
            if (currentName != "") Arguments[currentName] = values.ToArray();
        }

        public bool Contains(string name)

        {
            return Arguments.ContainsKey(name);
        }
    }
}

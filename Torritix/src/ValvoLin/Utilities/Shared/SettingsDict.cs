/*
 * String-to-string dictionary with a title. It is built from alternating key and value arguments
 * and prints as one key:value line per entry.
 */
using System;
using System.Collections.Generic;

namespace ValvoLin.Utilities.Shared
{
    public class SettingsDict : Dictionary<string, string>
    {
        public string title = "Settings";

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }


        public SettingsDict(params object[] paramTuples)
        {
            // An odd count is rejected, because the last key would have no value.
            if (paramTuples.Length % 2 == 1)
            {
                throw new InvalidOperationException("The number of params must be odd number");
            }

            for (int i = 0; i < paramTuples.Length / 2; i++)
            {
                // For example, ("a", 1, "b", true) maps a to "1" and b to "True", since both sides
                // are converted with ToString. A repeated key makes Add throw.
                var key = paramTuples[i * 2].ToString();
                var value = paramTuples[i * 2 + 1].ToString();
                    Add(key, value);
            }
        }

        public override string ToString()
        {
            string result = "\n";
            foreach(var key in Keys)
            {
                result += string.Format("{0}:{1}\n", key, this[key]);
            }
            return result;
        }
    }
}

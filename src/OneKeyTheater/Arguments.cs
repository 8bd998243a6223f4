using System.Collections.Generic;

namespace CommandLine.Utility
{
    /// <summary>
    /// The program's command line switches. A switch is typed -name, --name or /name, and a value
    /// may follow after = or :, as in -name=value.
    /// </summary>
    public class Arguments
    {
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        public Arguments(string[] args)
        {
            foreach (string arg in args)
            {
                string name;

                if (arg.StartsWith("--"))
                {
                    name = arg.Substring(2);
                }
                else if (arg.StartsWith("-") || arg.StartsWith("/"))
                {
                    name = arg.Substring(1);
                }
                else
                {
                    // Not a switch.
                    continue;
                }

                int valueIndex = name.IndexOfAny(new char[] { '=', ':' });

                if (valueIndex < 0)
                {
                    parameters[name] = "true";
                }
                else
                {
                    parameters[name.Substring(0, valueIndex)] = name.Substring(valueIndex + 1);
                }
            }
        }

        /// <summary>
        /// The switch's value, "true" for a switch given bare, and null for one not given.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;

                return parameters.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}

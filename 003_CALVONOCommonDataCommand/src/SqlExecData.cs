/*
 * Pairs command text with a list of parameters of any type T, and the list starts empty.
 */
using System.Collections.Generic;

namespace CALVONO.Common.Data.Command
{
    public class SqlExecData<T>
    {
        public string Command { get; set; }
        public List<T> Parameters { get; set; }

        public SqlExecData()
        {
            Parameters = new List<T>();
        }

        public SqlExecData(string cmd) : this()
        {
            Command = cmd;
        }
    }
}

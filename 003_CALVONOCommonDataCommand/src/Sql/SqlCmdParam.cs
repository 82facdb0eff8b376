/*
 * A parameter name and value pair; the name is kept exactly as given, including any prefix such as
 * the "@" in "@Name2".
 */
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql
{
    public class SqlCmdParam : ISqlCmdParam
    {
        public string Name { get; set; }
        public object Value { get; set; }

        public SqlCmdParam()
        {
            
        }

        public SqlCmdParam(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}

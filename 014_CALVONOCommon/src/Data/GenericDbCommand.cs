using System.Collections.Generic;
using System.Data;

namespace CALVONO.Common.Data
{

    /// <summary>
    /// Classe para representar um SQLCommand
    /// </summary>
    /// <example><![CDATA[
    /// var cmd = new GenericDbCommand(@"select * from table where Id = @Id");
    /// cmd.Parameters.Add(Criteria.Parameter("Id", e.Id));
    /// db.ExecuteBehavior(cmd);
    /// ]]></example>
    public class GenericDbCommand
    {
        //Comando SQL
        public string CommantText { get; set; }

        //Parametros SQL
        public List<IDataParameter> Parameters { get; set; } = new List<IDataParameter>();

        public GenericDbCommand()
        {
        }

        /// <param name="commandText">Comando SQL</param>
        public GenericDbCommand(string commandText) : this()
        {
            CommantText = commandText;
        }
    }
}

/*
 * Builds a lookup that returns the smallest CODIGO in CONTATOS above a given code, for the given
 * TIPO, skipping rows where DATADELETE is set.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command.Sql;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class ContatoQuery
    {
        /// <summary>
        /// For example, with codAtual 10 and live codes 8, 12 and 15 for that TIPO, first 1 with
        /// order by CODIGO returns 12. When no higher code exists, the result set is empty.
        /// </summary>
        public static ISqlCmd CreateSelecaoProximoCodigo(int codAtual, string tipo)
        {
            var script = new StringBuilder();
            script.AppendLine("select first 1 ");
            script.AppendLine("  CODIGO ");
            script.AppendLine("from CONTATOS ");
            script.AppendLine("where ");
            script.AppendLine("  CODIGO > @Codigo and ");
            script.AppendLine("  TIPO = @Tipo and ");
            script.AppendLine("  DATADELETE is null ");
            script.AppendLine("order by ");
            script.AppendLine("  CODIGO; ");

            ISqlCmd result = new SqlCmd(script.ToString());
            result.Parameters.Add(new SqlCmdParam("@Codigo", codAtual));
            result.Parameters.Add(new SqlCmdParam("@Tipo", tipo));
            return result;
        }
    }
}

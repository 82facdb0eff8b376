/*
 * Builds one update statement per table that sets CODIGOGUID on every row to a freshly generated
 * UUID, rendered as text and lower-cased. None of the statements has a where clause or a
 * parameter, so each run replaces all values in its table, including ones already set. The
 * returned SqlExecData objects carry only the SQL text. The methods are independent of one another
 * and can be run in any order.
 */
using Consumer.Abstractions.Data.Sql;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class MeldaNiaGuidQuery
    {
        /// <summary>
        /// For COMBOITEM: gen_uuid yields a binary UUID, uuid_to_char renders it as text and lower
        /// lower-cases it.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidComboItem()
        {
            var sql = new StringBuilder();
            sql.Append("update COMBOITEM set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            // The SqlExecData is typed for FbParameter, but no parameter is added because the
            // statement needs none.
            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Applies the same whole-table rewrite to COMBOITEMOPCAO, so existing values there are
        /// replaced as well.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidComboItemOpcao()
        {
            var sql = new StringBuilder();
            sql.Append("update COMBOITEMOPCAO set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Rewrites CODIGOGUID for all ETIQUETAS rows.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidEtiqueta()
        {
            var sql = new StringBuilder();
            sql.Append("update ETIQUETAS set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Rewrites CODIGOGUID for all PRODUTOS rows; the returned object holds only the text.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidProdutos()
        {
            var sql = new StringBuilder();
            sql.Append("update PRODUTOS set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Applies the same generation to PRODUTODETALHE, touching every row.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidProdutoDetalhe()
        {
            var sql = new StringBuilder();
            sql.Append("update PRODUTODETALHE set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Gives all PRODUTODETALHECOMPLEMENTO rows new lowercase identifiers.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidProdutoDetalheComplemento()
        {
            var sql = new StringBuilder();
            sql.Append("update PRODUTODETALHECOMPLEMENTO set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Gives all PRODUTOPERSONALIZADO rows a new value, whatever they held before.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidProdutoPersonalizado()
        {
            var sql = new StringBuilder();
            sql.Append("update PRODUTOPERSONALIZADO set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Regenerates the identifier column across PRODUTOTAMANHO.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidProdutoTamanho()
        {
            var sql = new StringBuilder();
            sql.Append("update PRODUTOTAMANHO set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Regenerates CODIGOGUID across PROMOCAO, with no filter and no parameters.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidPromocao()
        {
            var sql = new StringBuilder();
            sql.Append("update PROMOCAO set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Covers TAXAENTREGA the same way.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidTaxaEntrega()
        {
            var sql = new StringBuilder();
            sql.Append("update TAXAENTREGA set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Covers WIZARD the same way; its options and questions have separate methods below.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidWizard()
        {
            var sql = new StringBuilder();
            sql.Append("update WIZARD set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Targets every row of the WIZARDOPCOES table.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidWizardOpcao()
        {
            var sql = new StringBuilder();
            sql.Append("update WIZARDOPCOES set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }

        /// <summary>
        /// Targets every row of the WIZARDPERGUNTAS table.
        /// </summary>
        public static SqlExecData<FbParameter> CriarAtualizacaoGuidWizardPergunta()
        {
            var sql = new StringBuilder();
            sql.Append("update WIZARDPERGUNTAS set ");
            sql.Append("  CODIGOGUID = lower(uuid_to_char(gen_uuid())); ");

            SqlExecData<FbParameter> result = new SqlExecData<FbParameter>(sql.ToString());

            return result;
        }
    }
}

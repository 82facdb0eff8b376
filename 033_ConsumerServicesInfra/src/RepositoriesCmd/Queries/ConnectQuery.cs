/*
 * Builds Firebird SQL texts for sync bookkeeping. They read and replace the database id in
 * ConnectConfig, count each table's rows whose sync version differs from their record version, and
 * clear VersaoSinc on one named table. Each method only assembles text and parameters and returns
 * them in SqlExecData or SqlCmd for a caller to execute. The pending count and the reset both use
 * the VERSAOSINC column. After the reset runs on a table, every row there meets the pending
 * condition, so that table's count becomes its full row count.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    /// <summary>
    /// The class has no fields, so the methods share no state and can be called in any order.
    /// </summary>
    public static class ConnectQuery
    {
        /// <summary>
        /// Reads DatabaseId from ConnectConfig with no filter and no parameters. If the table holds
        /// more than one row, the caller gets all of them.
        /// </summary>
        public static SqlExecData<ISqlCmdParam> CreateSelecaoDbID()
        {
            StringBuilder script = new StringBuilder();

            script.Append("select ");
            script.Append("  DatabaseId ");
            script.Append("from ConnectConfig ");

            return new SqlExecData<ISqlCmdParam>(script.ToString());
        }

        /// <summary>
        /// Writes the given Guid to DatabaseId and sets DatabaseCreation to the current time, both
        /// in one statement.
        /// </summary>
        public static SqlExecData<FbParameter> CreateAtualizacaoDbID(Guid dbid)
        {
            var script = new StringBuilder();
            // There is no where clause, so every row in ConnectConfig gets the same id and
            // timestamp.
            script.Append("update ConnectConfig set ");
            script.Append("  DatabaseId = @DatabaseId, ");
            // CURRENT_TIMESTAMP is evaluated by the database, so the creation time follows the
            // server clock rather than the caller's.
            script.Append("  DatabaseCreation = CURRENT_TIMESTAMP ");

            // The Guid is bound as its default string form: 36 characters, with hyphens between
            // the digit groups.
            var parDatabaseId = new FbParameter("@DatabaseId", dbid.ToString());

            return new SqlExecData<FbParameter>(script.ToString())
            {
                Parameters = { parDatabaseId }
            };
        }

        /// <summary>
        /// Returns one row per tracked entity. Tabela holds a display label and QuantidadePendente
        /// holds how many of that entity's rows are still waiting to sync.
        /// </summary>
        public static SqlExecData<ISqlCmdParam> CreateSelecaoPendencias()
        {
            // Fragments are added with Append and no newline, so each one ends in a space to keep
            // keywords apart, for example "from CONFIG " followed by "where ".
            var script = new StringBuilder();
            script.Append("select ");
            // The label is a literal written per branch and need not match the table it counts.
            // 'Categoria' counts ETIQUETAS, and two labels both count CONTATOS.
            script.Append("  'Config' as Tabela, ");
            // count(1) without group by always yields exactly one row, so an entity with nothing
            // pending still appears, with 0.
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONFIG ");
            script.Append("where ");
            // A row is pending when it has never been synced (VERSAOSINC null) or when its sync
            // version differs from its record version.
            script.Append("  VERSAOSINC is null or ");
            // coalesce treats null as 0 on both sides. For example, VERSAOSINC 5 with VERSAOREG 5
            // is settled, while 5 with 6 is pending. VERSAOSINC 0 with VERSAOREG null compares 0
            // to 0, so it is settled. VERSAOSINC 3 with VERSAOREG null compares 3 to 0, so it is
            // pending.
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            // Every branch must return the same two columns in the same order with compatible
            // types, or the union fails. Union all keeps every branch's row even when two rows are
            // equal, so each label keeps its own row.
            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Caixa' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CAIXA ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Caixa Operação' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CAIXAOPERACAO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Campanha' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CAMPANHA ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Campanha - Contato' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CAMPANHACONTATO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Campanha - Extrato' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CAMPANHAEXTRATO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Categoria' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from ETIQUETAS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Categoria da Conta' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CATEGORIACONTAS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Cliente Origem' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CLIENTEORIGEM ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Cliente' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONTATOS ");
            script.Append("where ");
            // TIPO splits CONTATOS into two counts: 'CF' for Cliente and 'AA' for Colaborador.
            // Rows with any other TIPO are counted in neither.
            script.Append("  TIPO = 'CF' and ");
            // The parentheses are required because and binds tighter than or. Without them, every
            // CONTATOS row with a null VERSAOSINC would be counted, whatever its TIPO.
            script.Append("  ( ");
            script.Append("    VERSAOSINC is null or ");
            script.Append("    coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");
            script.Append("  ) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Colaborador' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONTATOS ");
            script.Append("where ");
            // This is the same parenthesized test as the Cliente branch, with only the TIPO value
            // changed, so the TIPO filter applies to both pending conditions.
            script.Append("  TIPO = 'AA' and ");
            script.Append("  ( ");
            script.Append("    VERSAOSINC is null or ");
            script.Append("    coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");
            script.Append("  ) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Conta Bancária' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONTASBANCARIAS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Conta Corrente - Fiado' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONTACORRENTE ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Contas à Pagar' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from CONTASPAGAR ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Cozinha' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from COZINHAS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Formas de Pagamento' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from FORMASPAGAMENTO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Fornecedor' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from FORNECEDORES ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Operadora de Cartão' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from OPERADORACARTAO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Pagamento' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PAGAMENTOS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Pedido' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PEDIDOS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Itens do Pedido' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from ITENSPEDIDO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Produto' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PRODUTOS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Produto Detalhes' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PRODUTODETALHE ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Produto Personalizado' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PRODUTOPERSONALIZADO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Produto Tamanho' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PRODUTOTAMANHO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Promoção' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PROMOCAO ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Promoção Agenda' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PROMOCAOAGENDA ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Promoção Produto' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from PROMOCAOPRODUTODETALHE ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Taxa de Entrega' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from TAXAENTREGA ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            script.Append("union all ");
            script.Append("select ");
            script.Append("  'Usuário' as Tabela, ");
            script.Append("  count(1) as QuantidadePendente ");
            script.Append("from USUARIOS ");
            script.Append("where ");
            script.Append("  VERSAOSINC is null or ");
            script.Append("  coalesce(VERSAOSINC, 0) <> coalesce(VERSAOREG, 0) ");

            // The script has no parameters, so the returned SqlExecData carries only the text.
            return new SqlExecData<ISqlCmdParam>(script.ToString());
        }

        /// <summary>
        /// Builds a statement that sets VersaoSinc to null on every row of the named table, so all
        /// of those rows then count as pending in CreateSelecaoPendencias. The name is placed
        /// directly into the SQL text because a table identifier cannot be bound as a parameter.
        /// </summary>
        public static ISqlCmd CreateMudancaZerarSincronizacao(string tabela)
        {
            // A non-empty name must be a plain identifier: a letter or underscore first, then
            // letters, digits, underscores or $. For example, 'CAIXA' and 'PRODUTO_TAMANHO' pass,
            // while 'CAIXA;' and 'dbo.CAIXA' throw ArgumentException before any SQL is built.
            if (!string.IsNullOrEmpty(tabela) && !Regex.IsMatch(tabela, @"^[A-Za-z_][A-Za-z0-9_$]*$"))
                throw new ArgumentException("Nome de tabela inválido.", nameof(tabela));

            var script = new StringBuilder();
            // The identifier is not quoted, so Firebird folds it to upper case, and 'caixa' and
            // 'CAIXA' name the same table.
            script.Append($"update {tabela} set VersaoSinc = null;");

            // This returns a plain SqlCmd with no parameters, unlike the SqlExecData returned by
            // the other methods in this class.
            var result = new SqlCmd(script.ToString());
            return result;
        }
    }
}

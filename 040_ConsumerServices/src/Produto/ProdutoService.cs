/*
 * Keeps the manual display order of products consistent and answers a few product queries.
 * ListarOrdenacao loads the products of one etiqueta code with a raw SQL query. In manual mode it
 * checks their numbers for repeats, zeros or gaps, and if it finds any it renumbers them 1..n
 * through AtualizarOrdemGeral and reloads. Every order write goes through AlterarOrdem, which runs
 * its own update on a new Firebird connection. Failures come back inside response objects, except
 * in VerificarDuplicidadeCodigoPersonalizado, which has no catch.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common;
using CALVONO.Common.Data;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Text;

namespace Consumer.Services.Produto
{
    public class ProdutoService : ServiceContext
    {
        #region Ordenacao

        /// <summary>
        /// Returns distinct products that have at least one non-deleted PRODUTODETALHE row for the
        /// given etiqueta. Results are limited to the given type or, when none is given, to Normal,
        /// Combo and Conjunto. DISTINCT is needed because the join yields one row per detail row.
        /// </summary>
        private ListResponse<ProdutoOrdenacaoViewModel> ListarOrdenacaoInterna(OpcoesOrdenacaoProduto opcao, int codigoEtiqueta, int? codigoTipoProduto)
        {
            ListResponse<ProdutoOrdenacaoViewModel> resp = null;

            List<int> tiposIN = new List<int>();
            if (codigoTipoProduto.HasValue)
            {
                tiposIN.Add(codigoTipoProduto.Value);
            }
            else
            {
                tiposIN.Add((int)ProdutoTipos.Normal);
                tiposIN.Add((int)ProdutoTipos.Combo);
                tiposIN.Add((int)ProdutoTipos.Conjunto);
            }

            // The helper returns an SQL fragment for the IN list along with named parameters. The
            // fragment is spliced into the text, and its values are bound below.
            var codigoTipoProdutoINParams = ListQueryFilterParameter.GenerateInFilterParameter("p", "CODIGOPRODUTOTIPO", tiposIN);


            var sql = new StringBuilder();
            sql.Append("select distinct ");
            sql.Append("    p.CODIGO as Codigo, ");
            sql.Append("    p.ORDEM as Ordem, ");
            sql.Append("    p.NOME as Nome ");
            sql.Append("from PRODUTODETALHE pd ");
            sql.Append("inner join PRODUTOS p on p.CODIGO = pd.CODIGOPRODUTO ");
            sql.Append("where  ");
            sql.Append($"  {codigoTipoProdutoINParams.Sql} and ");
            sql.Append("    pd.DATADELETE IS NULL and ");
            sql.Append("    p.CODIGOETIQUETA = @CodigoEtiqueta ");
            sql.Append("order by ");
            // In manual mode products sort by ORDEM, with nulls pushed to the end by 999999, then
            // by name and code. Example: orders null, 2, 1 come back as 1, 2, null.
            if (opcao == OpcoesOrdenacaoProduto.Manual)
            {
                sql.Append("    coalesce(p.ORDEM, 999999), ");
            }
            sql.Append("    p.NOME, p.CODIGO ");

            string finalSql = sql.ToString();

            var parametros = new List<FbParameter>();

            // Without these parameters the placeholders in the IN fragment would be unbound.
            foreach (var parametro in codigoTipoProdutoINParams.Parameters)
            {
                parametros.Add(new FbParameter(parametro.Key, parametro.Value));
            }

            //Passar parametros
            parametros.Add(new FbParameter("@CodigoEtiqueta", codigoEtiqueta));

            try
            {
                // The aliased columns map onto the view model by name, and ToList runs the query
                // inside the try, so database errors become a failed response.
                resp = new ListResponse<ProdutoOrdenacaoViewModel>(Db.Database.SqlQuery<ProdutoOrdenacaoViewModel>(finalSql, parametros.ToArray()).ToList());
            }
            catch (Exception ex)
            {
                resp = new ListResponse<ProdutoOrdenacaoViewModel>(false, PadraoRes.ErroAoListar + " " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }
        
        /// <summary>
        /// Writes one product's Ordem on a new FbConnection built from the context's connection
        /// string. Any exception becomes a failed ExecutionResponse with the innermost message.
        /// </summary>
        private ExecutionResponse AlterarOrdem(int codigoProduto, short ordem)
        {
            ExecutionResponse resp = null;

            FbCommand cmd = new FbCommand();
            cmd.CommandText = "update PRODUTOS set Ordem = @Ordem where Codigo = @Codigo;";
            cmd.Parameters.AddWithValue("@Codigo", codigoProduto);
            cmd.Parameters.AddWithValue("@Ordem", ordem);

            try
            {
                using (FbConnection con = new FbConnection(Db.Database.Connection.ConnectionString))
                {
                    cmd.Connection = con;
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                }

                resp = new ExecutionResponse(true, ProdutoServiceRes.OrdemAtualizadaComSucesso);
            }
            catch (Exception ex)
            {
                resp = new ExecutionResponse(false, PadraoRes.ErroAoSalvar + " " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        /// <summary>
        /// Renumbers the list 1..n in its current order. It changes the items in place and writes
        /// only those whose number differs. Example: orders 0, 3, 3 become 1, 2, 3, so the first
        /// two items are written and the third is skipped. Model holds the write count on success,
        /// or the failure count otherwise.
        /// </summary>
        private SingleResponse<int> AtualizarOrdemGeral(List<ProdutoOrdenacaoViewModel> lista)
        {
            SingleResponse<int> resp = null;

            ProdutoOrdenacaoViewModel item;
            short novoNumero;

            int falhas = 0;
            int sucessos = 0;

            bool alterarNumero = false;

            for (short i = 0; i < lista.Count(); i++)
            {
                alterarNumero = false;

                novoNumero = (short)(i + 1);
                item = lista[i];

                if (item.Ordem == 0)
                {
                    item.Ordem = novoNumero;
                    alterarNumero = true;
                }
                else
                {
                    if (item.Ordem != novoNumero)
                    {
                        item.Ordem = novoNumero;
                        alterarNumero = true;
                    }
                }

                if (alterarNumero)
                {
                    if (AlterarOrdem(item.Codigo, item.Ordem).Success)
                    {
                        sucessos++;
                    }
                    else
                    {
                        falhas++;
                    }
                }
            }

            if (falhas == 0)
            {
                resp = new SingleResponse<int>(true, PadraoRes.OperacaoRealizadaSucesso) { Model = sucessos };
            }
            else
            {
                resp = new SingleResponse<int>(false, string.Format(ProdutoServiceRes.OcorreramXErrosNaOperacao, falhas)) { Model = falhas };
            }
            

            return resp;
        }

        /// <summary>
        /// Stores each item's Ordem exactly as supplied, without renumbering, and keeps going after
        /// a failed item. The per-item result in resp is replaced by one summary at the end, and an
        /// empty list yields success.
        /// </summary>
        public ExecutionResponse AtualizarOrdem(List<ProdutoOrdenacaoViewModel> lista)
        {
            ExecutionResponse resp = null;

            ProdutoOrdenacaoViewModel item;

            int falhas = 0;
            int sucessos = 0;

            for (int i = 0; i < lista.Count(); i++)
            {
                item = lista[i];
                resp = AlterarOrdem(item.Codigo, item.Ordem);

                if (resp.Success)
                    sucessos++;
                else
                    falhas++;
            }

            if (falhas == 0)
                resp = new ExecutionResponse(true, PadraoRes.OperacaoRealizadaSucesso);
            else
                resp = new ExecutionResponse(false, string.Format(ProdutoServiceRes.OcorreramXErrosNaOperacao, falhas));

            return resp;
        }

        /// <summary>
        /// Returns the list unchanged when loading fails, when the mode is alphabetical, or when
        /// the list is empty. Otherwise it renumbers when numbers repeat, any number is 0, or the
        /// last number differs from the count.
        /// </summary>
        public ListResponse<ProdutoOrdenacaoViewModel> ListarOrdenacao(OpcoesOrdenacaoProduto opcao, int codigoEtiqueta, int? codigoTipoProduto)
        {
            ListResponse<ProdutoOrdenacaoViewModel> resp = ListarOrdenacaoInterna(opcao, codigoEtiqueta, codigoTipoProduto);

            bool reorganizar = false;

            if (!resp.Success)
                return resp;

            if (opcao == OpcoesOrdenacaoProduto.Alfabetica)
                return resp;

            if (resp.Model.Count() == 0)
                return resp;

            try
            {
                //Verifica se há alguma ordenacao com o mesmo numero
                reorganizar = resp.Model.GroupBy(r => r.Ordem).Where(r => r.Count() > 1).Count() > 0;

                //Se ainda nao tiver nada pra reordenar,
                //verifica se há algum zero ou se a ordem final diferente da quantidade
                if (!reorganizar)
                {
                    reorganizar = resp.Model.Any(r => r.Ordem == 0);
                    if (!reorganizar)
                    {
                        // The list is sorted by ascending order, so among distinct positive
                        // numbers a gap shows as a last number above the count. For example, 1, 2,
                        // 5 across three products gets renumbered to 1, 2, 3.
                        if (resp.Model.LastOrDefault().Ordem != resp.Model.Count())
                            reorganizar = true;
                    }
                }

                if (!reorganizar)
                    return resp;

                // The renumbering result is not checked, and the reload returns what was stored.
                // Rows are numbered in query order, so ties are broken by name and code.
                AtualizarOrdemGeral(resp.Model.ToList());
                resp = ListarOrdenacaoInterna(opcao, codigoEtiqueta, codigoTipoProduto);
            }
            catch (Exception ex)
            {
                resp = new ListResponse<ProdutoOrdenacaoViewModel>(false, PadraoRes.ErroAoListar + " " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        #endregion

        public ProdutoService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {

        }

        public ProdutoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {

        }

        /// <summary>
        /// Returns empty text for production, fixed test text for homologation, and empty text for
        /// any other environment value.
        /// </summary>
        public string ObterInformacaoProdutoNF(int codigoProduto, TiposAmbiente tipoAmbiente)
        {
            string informacaoNF = "";

            switch (tipoAmbiente)
            {
                case TiposAmbiente.Producao:
                    informacaoNF = string.Empty;
                    break;
                case TiposAmbiente.Homologacao:
                    informacaoNF = "Teste | Teste";
                    break;
            }
            return informacaoNF;
        }
        
        /// <summary>
        /// Only Normal, Combo and Conjunto are checked, and only when
        /// clsParametros.AtivaBuscaPersonalizadaProduto is "S". In that case the code counts as
        /// duplicated if another non-discontinued product of those types has the same
        /// CODIGOPERSONALIZADO. Query errors propagate to the caller.
        /// </summary>
        public bool VerificarDuplicidadeCodigoPersonalizado(ProdutoTipos tipo, int codigoProduto, string codigoPersonalizado)
        {
            bool duplicado = false;

            switch (tipo)
            {
                case ProdutoTipos.Normal:
                case ProdutoTipos.Combo:
                case ProdutoTipos.Conjunto:
                    if (clsParametros.AtivaBuscaPersonalizadaProduto == "S")
                    {
                        if (Db.PRODUTOS.Where(p => p.DESCONTINUADO == "N" &&
                            (p.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Normal || p.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Combo
                            || p.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Conjunto))
                            .Any(p => p.CODIGO != codigoProduto && p.CODIGOPERSONALIZADO == codigoPersonalizado))
                        {
                            duplicado = true;
                        }
                    }
                    break;
            }

            return duplicado;
        }
    }
}

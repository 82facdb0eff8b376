/*
 * Computes how much of each product with a PRODUTOFICHA entry was sold in a date range, and
 * expands a list of such products into the total quantity of each component item they consume.
 * Both reads run raw Firebird SQL through the context's Database.SqlQuery, with the text and
 * parameters built by the private Sql helpers into a SqlExecData. ObterRelacaoInsumosTotal calls
 * ObterRelacaoInsumosFicha once per product and merges the results, so the Model from
 * ObterRelacaoProdutosFichaVendidos can be passed straight to it. Errors are not thrown to
 * callers: each method returns a ListResponse that carries the caught exception instead.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Consumer.Data.Context;
using CALVONO.Common;
using CALVONO.Common.Data.Command;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Fiscal.Info
{
    /// <summary>
    /// Both constructors pass their arguments unchanged to ServiceContext, so a service can open
    /// its own connection or join an existing ConsumerContext.
    /// </summary>
    public class ConsultaFiscalService : ServiceContext
    {
        public ConsultaFiscalService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }
        public ConsultaFiscalService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        #region Métodos publicos

        private ConfigService srvConfig;
        private ConfigIcmsService srvConfigIcms;
        /// <summary>
        /// Builds the config services on this instance's Logger and Db, so all three services share
        /// one context.
        /// </summary>
        public override void Inicializar()
        {
            this.srvConfig = new ConfigService(this.Logger, this.Db);
            this.srvConfigIcms = new ConfigIcmsService(this.Logger, this.Db);
        }
        /// <summary>
        /// Obtém Relação De Produtos Vendidos.
        /// </summary>
        /// <param name="intervalo">Intervalo Datas</param>
        public ListResponse<VendaProdutoFicha> ObterRelacaoProdutosFichaVendidos(Intervalo<DateTime> intervalo)
        {
            ListResponse<VendaProdutoFicha> result;
            // The SQL and its parameters are built before the try, so only running and reading the
            // query are turned into an error response.
            SqlExecData<FbParameter> dataSql = this.ObterRelacaoProdutosFichaVendidosSql(intervalo);
            try
            {
                Database database = this.Db.Database;
                string command = dataSql.Command;
                object[] parameters = dataSql.Parameters.ToArray<object>();
                IEnumerable<VendaProdutoFicha> items;
                // ToList runs the query here, inside the try, because SqlQuery alone is deferred
                // and enumerating it later would escape the catch.
                items = database.SqlQuery<VendaProdutoFicha>(command, parameters).ToList<VendaProdutoFicha>();
                result = new ListResponse<VendaProdutoFicha>(items);
            }
            catch (Exception exception)
            {
                result = new ListResponse<VendaProdutoFicha>(exception);
            }
            return result;
        }
        /// <summary>
        /// Returns the PRODUTOFICHA rows of one product detail, summed per component code, where
        /// Quantidade is the amount used per unit of the parent, as the multiplication in
        /// ObterRelacaoInsumosTotal shows.
        /// </summary>
        private ListResponse<VendaProdutoFicha> ObterRelacaoInsumosFicha(int codProduto)
        {
            ListResponse<VendaProdutoFicha> result;
            SqlExecData<FbParameter> dataSql = this.ObterRelacaoInsumosFichaSql(codProduto);
            try
            {
                Database database = this.Db.Database;
                string command = dataSql.Command;
                object[] parameters = dataSql.Parameters.ToArray<object>();
                var items = database.SqlQuery<VendaProdutoFicha>(command, parameters).ToList<VendaProdutoFicha>();
                result = new ListResponse<VendaProdutoFicha>(items);
            }
            catch (Exception exception)
            {
                result = new ListResponse<VendaProdutoFicha>(exception);
            }
            return result;
        }
        /// <summary>
        /// Returns one entry per component code with its quantity summed over every given product;
        /// an empty input yields an empty successful list.
        /// </summary>
        public ListResponse<VendaProdutoFicha> ObterRelacaoInsumosTotal(IEnumerable<VendaProdutoFicha> produtos)
        {
            ListResponse<VendaProdutoFicha> result;
            ListResponse<VendaProdutoFicha> resp;
            List<VendaProdutoFicha> items = new List<VendaProdutoFicha>();
            try
            {
                foreach (var item in produtos)
                {
                    resp = this.ObterRelacaoInsumosFicha(item.CodigoProdutoDetalhe);
                    // A failed lookup leaves the loop through the catch below, so the caller gets
                    // that error and none of the totals gathered so far.
                    if (!resp.Success)
                        throw new ResponseException(resp);
                    foreach (var iteminsumo in resp.Model)
                    {
                        var existente = false;
                        // Example: 3 units sold of a product whose entry lists 0.2 of component 10
                        // adds 0.6; a second product sold 2 times with 0.5 of component 10 raises
                        // that total to 1.6.
                        var qtde = iteminsumo.Quantidade * item.Quantidade;
                        // A linear search over the totals so far keeps a single entry per
                        // component code.
                        var prod = items.Where(r => r.CodigoProdutoDetalhe == iteminsumo.CodigoProdutoDetalhe).FirstOrDefault();
                        if (prod == null)
                        {
                            // existente marks an entry created just now, so it is added to items
                            // once, after its first quantity is added.
                            existente = true;
                            prod = new VendaProdutoFicha
                            {
                                CodigoProdutoDetalhe = iteminsumo.CodigoProdutoDetalhe,
                                Quantidade = 0,
                            };
                        }
                        prod.Quantidade += qtde;
                        if (existente)
                            items.Add(prod);
                    }
                }
                result = new ListResponse<VendaProdutoFicha>(items);
            }
            catch (Exception exception)
            {
                result = new ListResponse<VendaProdutoFicha>(exception);
            }
            return result;
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Sums order item quantities per product detail, counting only items and orders whose
        /// DATADELETE is null, details listed as a parent in PRODUTOFICHA, and products of type 1
        /// or 5.
        /// </summary>
        private SqlExecData<FbParameter> ObterRelacaoProdutosFichaVendidosSql(Intervalo<DateTime> intervalo)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(@"select ");
            sb.Append(@"  pd.CODIGO as CodigoProdutoDetalhe, ");
            sb.Append(@"  sum(ip.QUANTIDADE) as Quantidade ");
            sb.Append(@"from ITENSPEDIDO ip ");
            sb.Append(@"inner join PRODUTODETALHE pd on pd.CODIGO = ip.CODIGOPRODUTODETALHE ");
            sb.Append(@"inner join PRODUTOS prod on prod.CODIGO = pd.CODIGOPRODUTO ");
            sb.Append(@"inner join PEDIDOS ped on ped.CODIGO = ip.CODIGOPEDIDO ");
            sb.Append(@"where ");
            sb.Append(@"  ip.DATADELETE is null and ");
            sb.Append(@"  ped.DATADELETE is null and ");
            sb.Append(@"  pd.CODIGO = any ");
            sb.Append(@"  ( ");
            sb.Append(@"    select ");
            sb.Append(@"      CODIGOPRODUTODETALHE ");
            sb.Append(@"    from PRODUTOFICHA ");
            sb.Append(@"  ) and ");
            sb.Append(@"  prod.CODIGOPRODUTOTIPO in (1, 5) and ");
            // Both bounds are inclusive and are compared with the order's closing date.
            sb.Append(@"  ped.DATAFECHAMENTO >= @DataInicial and ");
            sb.Append(@"  ped.DATAFECHAMENTO <= @DataFinal ");
            sb.Append(@"group by ");
            sb.Append(@"  pd.CODIGO ");
            sb.Append(@"order by ");
            sb.Append(@"  pd.CODIGO ");
            var param1 = new FbParameter("@DataInicial", intervalo.Inicio);
            var param2 = new FbParameter("@DataFinal", intervalo.Termino);
            return new SqlExecData<FbParameter>(sb.ToString())
            { Parameters = { param1, param2 } };
        }
        /// <summary>
        /// Groups the rows of a single parent by component, so repeated rows for the same component
        /// come back as one summed quantity.
        /// </summary>
        private SqlExecData<FbParameter> ObterRelacaoInsumosFichaSql(int codProduto)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(@"select ");
            sb.Append(@"  CODIGOPRODUTODETALHEITEM as CodigoProdutoDetalhe, ");
            sb.Append(@"  sum(QUANTIDADE) as Quantidade ");
            sb.Append(@"from PRODUTOFICHA ");
            sb.Append(@"where ");
            sb.Append(@"  CODIGOPRODUTODETALHE = @CodigoProduto ");
            sb.Append(@"group by ");
            sb.Append(@"  CODIGOPRODUTODETALHEITEM ");
            sb.Append(@"order by ");
            sb.Append(@"  CODIGOPRODUTODETALHEITEM ");
            var param1 = new FbParameter("@CodigoProduto", codProduto);
            return new SqlExecData<FbParameter>(sb.ToString())
            { Parameters = { param1 } };
        }
        #endregion
    }
}

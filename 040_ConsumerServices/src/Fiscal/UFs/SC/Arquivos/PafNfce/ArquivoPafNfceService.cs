/*
 * Writes a text file of fixed-width records, one line per record, into the directory passed to
 * GerarArquivo, then finishes it with GerarEad. GerarArquivo runs the record writers in a fixed
 * order (U1, A2, P2, E2, D2, D3, S2, S3, J1, J2, EAD) and stops at the first response that is not
 * a success. Each writer asks RelatorioFiscalSCService for its rows, pads or formats every field,
 * appends the fields in record order, and hands the line to the shared gerador. Header records
 * keep what their detail records need in private lists, and the detail writer clears the list once
 * it has written every line. The Cnpj read by GerarU1 is copied into the static Cnpj of most
 * record types, so U1 must be written before the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.TextFiles;
using CALVONO.Common.Extensions;
using CALVONO.Common;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    /// <summary>
    /// Builds on ArquivoService for the logger, the database context, the gerador writer and the
    /// message texts. The record lists below carry data from one writer to the next while a file is
    /// being generated.
    /// </summary>
    public class ArquivoPafNfceService : ArquivoService
    {
        #region Propriedades

        /// <summary>
        /// Used only by GerarE2 to read the server clock. It is null until Inicializar runs.
        /// </summary>
        private DbService srvDb;
        /// <summary>
        /// Source of every query the record writers run. It is created in Inicializar, so that
        /// method must be called before GerarArquivo.
        /// </summary>
        private RelatorioFiscalSCService srvRelatorio;
        /// <summary>
        /// Establishment identification read by GerarU1. Its Cnpj is copied into the static Cnpj of
        /// each later record type, so every writer after U1 depends on it.
        /// </summary>
        private RegistroU1 regU1;

        /// <summary>
        /// Filled by GerarP2 with the already padded product records, then read and emptied by
        /// GerarE2. This way E2 lists the same products with the same Cest, Ncm, description and
        /// unit text.
        /// </summary>
        private readonly List<RegistroP2> regsP2 = new List<RegistroP2>();
        /// <summary>
        /// Order codes written by GerarD2. GerarD3 loads each order's items from these codes and
        /// then clears the list.
        /// </summary>
        private readonly List<int> regD2Codigo = new List<int>();
        /// <summary>
        /// Open-order records written by GerarS2. GerarS3 parses NumeroMesaConta back into an order
        /// code to fetch the items, then clears the list.
        /// </summary>
        private readonly List<RegistroS2> regsS2 = new List<RegistroS2>();
        /// <summary>
        /// Pairs each J1 record with its CodNFInfo. GerarJ2 uses the long value to load the note's
        /// items and copies the date, number, series and access key from the J1 record.
        /// </summary>
        private readonly List<Tuple<RegistroJ1, long>> regsJ1 = new List<Tuple<RegistroJ1, long>>();

        #endregion

        #region Construtores

        /// <summary>
        /// Passes the logger and connection string straight to the base class. Inicializar is still
        /// needed before generating a file.
        /// </summary>
        public ArquivoPafNfceService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {

        }

        /// <summary>
        /// Same as above, but for a caller that already holds a ConsumerContext.
        /// </summary>
        public ArquivoPafNfceService(ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context) : base(logger, context)
        {
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Must run before GerarArquivo, because every writer calls srvRelatorio, and GerarE2 also
        /// calls srvDb.
        /// </summary>
        public override void Inicializar()
        {
            // Runs the base setup first, so that setup is in place before both services are built
            // on Db.
            base.Inicializar();
            this.srvDb = new DbService(this.Logger, Db);
            this.srvRelatorio = new RelatorioFiscalSCService(Logger, Db);
        }

        /// <summary>
        /// Gerar Arquivo PafNfce de comunicação com relatórios fiscais sc
        /// </summary>
        /// <param name="caminho">Dirétorio em que o arquivo será criado</param>
        /// <param name="param">Parâmetros para gerar do arquivo</param>
        /// <returns><see cref="ExecutionResponse"/></returns>
        public ExecutionResponse GerarArquivo(string caminho, ArquivoPafNfceParam param)
        {
            // A new writer is created for each call, over the directory given in caminho. All
            // record methods below write through this field.
            this.gerador = new GeradorArquivo(caminho);
            ExecutionResponse response;
            // The call order matters. U1 must come first for regU1, P2 before E2, D2 before D3, S2
            // before S3, and J1 before J2, because each second method reads what the first one
            // stored. GerarEad comes last, after every record line is written.
            try
            {
                // Each step returns its own response. A failed step is returned to the caller as
                // it is, and no later record is written.
                response = this.GerarU1();
                if (!response.Success) return response;

                response = this.GerarA2(param);
                if (!response.Success) return response;

                response = this.GerarP2(param);
                if (!response.Success) return response;

                response = this.GerarE2(param);
                if (!response.Success) return response;

                response = this.GerarD2(param);
                if (!response.Success) return response;

                response = this.GerarD3(param);
                if (!response.Success) return response;

                response = this.GerarS2(param);
                if (!response.Success) return response;

                response = this.GerarS3(param);
                if (!response.Success) return response;

                response = this.GerarJ1(param);
                if (!response.Success) return response;

                response = this.GerarJ2();
                if (!response.Success) return response;

                response = this.GerarEad(caminho);
                if (!response.Success) return response;

                // Reached only when every record type, including EAD, reports success.
                response = new ExecutionResponse(true, ArquivoGeradoSucesso);
            }
            catch (Exception ex)
            {
                // Any exception turns into a failed response instead of escaping. This includes
                // the ResponseException that GerarP2 and GerarD3 throw when a tax lookup fails.
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        /// <summary>
        /// Padrão: U1 (identificação do estabelecimento)
        /// </summary>
        /// <returns></returns>
        private ExecutionResponse GerarU1()
        {
            // Loads the identification through the base class and keeps it in regU1 for the later
            // writers.
            this.regU1 = RetornarIdentificacao<RegistroU1>();
            var sb = new StringBuilder();
            // Unlike the other writers, no field is padded or cut here. The fields are appended
            // exactly as RetornarIdentificacao returned them.
            sb.Append(RegistroU1.Tipo);
            sb.Append(regU1.Cnpj);
            sb.Append(regU1.InscricaoEstadual);
            sb.Append(regU1.InscricaoMunicipal);
            sb.Append(regU1.RazaoSocial);
            var linha = sb.ToString();
            // Each record type passes its own fixed number to EscreverLinha along with the line.
            // If the write fails, that response is returned instead of the success message.
            var response = this.gerador.EscreverLinha(linha, 94);
            if (!response.Success) return response;
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroU1.Tipo));
            return response;
        }

        /// <summary>
        /// Gerar Arquivo tipo A2 (relação de meios de pagamentos)
        /// </summary>
        /// <param name="param">Parâmetros do gerador</param>
        /// <returns><see cref="ExecutionResponse"/></returns>
        private ExecutionResponse GerarA2(ArquivoPafNfceParam param)
        {
            // One A2 line is written per payment row returned for the period. An empty result
            // still reports success with no A2 lines.
            var pagamentos = this.srvRelatorio.ObterRelacaoPagamentos(param.Periodo);
            if (!pagamentos.Success) return pagamentos;

            ExecutionResponse response;
            foreach (var item in pagamentos.Model)
            {
                // CpfCnpj and NroDocumento are always blank, filled with 14 and 10 spaces, so the
                // record keeps its layout without those values. PadRight brings a shorter payment
                // name up to 25 characters.
                var regA2 = new RegistroA2
                {
                    Data = item.Data.ConverterData(),
                    MeioPagamento = item.FormaPagamento.LadoEsquerdo(25).PadRight(25),
                    CodigoTipoDocumento = item.CodigoTipoDocumento.ToString(),
                    Valor = item.Valor.ConverterDecimal(12),
                    CpfCnpj = new string(' ', 14),
                    NroDocumento = new string(' ', 10)
                };

                var sb = new StringBuilder();
                sb.Append(RegistroA2.Tipo);
                sb.Append(regA2.Data);
                sb.Append(regA2.MeioPagamento);
                sb.Append(regA2.CodigoTipoDocumento);
                sb.Append(regA2.Valor);
                sb.Append(regA2.CpfCnpj);
                sb.Append(regA2.NroDocumento);
                var linha = sb.ToString();
                // Returns at the first failed line, so any later payment rows are not written.
                response = this.gerador.EscreverLinha(linha, 72);
                if (!response.Success) return response;
            }

            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroA2.Tipo));
            return response;
        }

        /// <summary>
        /// Gerar Arquivo tipo P2 (Mercadorias que participaram das movimentações do PDV)
        /// </summary>
        /// <returns><see cref="ExecutionResponse"/></returns>
        private ExecutionResponse GerarP2(ArquivoPafNfceParam param)
        {
            // The static Cnpj is shared by every RegistroP2 line, so it is set once before the
            // loop.
            RegistroP2.Cnpj = this.regU1.Cnpj;

            if (param.TiposEstoque == TiposEstoque.Todos)
                param.FiltroCodigoProdutoDetalhe.Clear();

            // 1. Obtem a relação de mercadorias respeitando a parametrização
            var mercadorias = this.srvRelatorio.ObterRelacaoMercadorias(param.FiltroCodigoProdutoDetalhe);
            if (!mercadorias.Success) return mercadorias;

            ExecutionResponse response;

            // 2. Valida os campos necessários dos produtos
            if (param.ValidaCamposProduto)
            {
                // Validation checks the whole list before any P2 line is written. One missing
                // field on one product stops the file with an error message for each failing
                // product.
                response = ValidarProdutosP2(mercadorias.Model);
                if (!response.Success) return response;
            }

            // Cria o registro P2
            foreach (var mercadoria in mercadorias.Model)
            {
                // Null Cest, Ncm and IndicadorProducao become empty strings, so PadRight yields an
                // all-space field instead of failing. SituacaoTributaria and Aliquota start as "N"
                // and zero and are replaced just below.
                var regP2 = new RegistroP2
                {
                    CodigoPDVProduto = mercadoria.CodigoPDVProduto.ToString().PadRight(14),
                    Cest = (mercadoria.Cest ?? "").LadoEsquerdo(7).PadRight(7),
                    Ncm = (mercadoria.Ncm ?? "").LadoEsquerdo(8).PadRight(8),
                    Descricao = mercadoria.NomeProduto.LadoEsquerdo(50).PadRight(50),
                    Unidade = mercadoria.Unidade.LadoEsquerdo(6).PadRight(6),
                    IndicadorArredondamento = "T",
                    IndicadorProducao = (mercadoria.IndicadorProducao ?? "").PadRight(1),
                    SituacaoTributaria = "N",        // Será alterado a seguir
                    Aliquota = 0.0m.ConverterDecimal(4),
                    ValorUnitario = mercadoria.ValorUnitario.ConverterDecimal(12)
                };

                // Retorna situação tibutária
                var r = this.srvRelatorio.RetornarTributacaoMercadoria(mercadoria.CodigoProduto, mercadoria.CodigoConfigIcms);
                // A failed lookup is thrown rather than returned, and the catch in GerarArquivo
                // turns it into the response.
                if (!r.Success) throw new ResponseException(r);

                // Item1 of the lookup is the host situation code, which RetornarSituacao maps to a
                // one-letter report code.
                regP2.SituacaoTributaria = RetornarSituacao(r.Model.Item1).PadRight(1);
                // Only the two taxed situations carry a rate, taken from Item2, where null counts
                // as zero. Every other code keeps the zero rate set above.
                if (regP2.SituacaoTributaria.In(new[] { SituacoesTributariasRelatorio.TributadoPeloIcms, SituacoesTributariasRelatorio.TributadoPeloISSQN }))
                    regP2.Aliquota = r.Model.Item2.GetValueOrDefault().ConverterDecimal(4);

                // Agora grava o arquivo
                var sb = new StringBuilder();
                // The order of the appends defines the column layout of the line. Reordering them
                // changes the file format.
                sb.Append(RegistroP2.Tipo);
                sb.Append(RegistroP2.Cnpj);
                sb.Append(regP2.CodigoPDVProduto);
                sb.Append(regP2.Cest);
                sb.Append(regP2.Ncm);
                sb.Append(regP2.Descricao);
                sb.Append(regP2.Unidade);
                sb.Append(regP2.IndicadorArredondamento);
                sb.Append(regP2.IndicadorProducao);
                sb.Append(regP2.SituacaoTributaria);
                sb.Append(regP2.Aliquota);
                sb.Append(regP2.ValorUnitario);
                var linha = sb.ToString();
                response = this.gerador.EscreverLinha(linha, 120);
                if (!response.Success) return response;

                // Armazena a relaçao de mercadorias para gerar o E2
                this.regsP2.Add(regP2);
            }

            // The success message is built by putting the record type into the base GeradoSucesso
            // text.
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroP2.Tipo));
            return response;
        }

        /// <summary>
        /// Gerar Arquivo tipo E2 (Controle de estoque)
        /// </summary>
        /// <param name="param">Parâmetros do gerador</param>
        /// <returns><see cref="ExecutionResponse"/></returns>
        private ExecutionResponse GerarE2(ArquivoPafNfceParam param)
        {
            // The server time supplies both dates on each line and, for a partial stock, the
            // cut-off moment.
            var dataAtual = this.srvDb.ObterDataHoraServidor();
            RegistroE2.Cnpj = regU1.Cnpj;

            // By default, stock is taken as of the end of the requested period.
            var termo = param.Periodo.Termino;
            // For a partial stock, the cut-off moves to today. It is the first emission since the
            // start of the day, if there is one, and otherwise the current server time.
            if (param.TiposEstoque == TiposEstoque.EstoqueParcial)
            {
                // Obtém a data de Emissão se houver
                termo = dataAtual;
                // A null Model means no emission was found today, and termo stays at the current
                // server time.
                var responseCheck = this.srvRelatorio.ObterPrimeiraEmissao(dataAtual.RetornarPrimeiroMinutoDoDia());
                if (!responseCheck.Success)
                    return responseCheck;

                if (responseCheck.Model != null)
                    termo = responseCheck.Model.Value;
            }

            // Iterates the products that GerarP2 just wrote. If P2 wrote none, E2 writes no lines
            // and still reports success.
            foreach (var pro in regsP2)
            {
                // The product code stored by P2 was padded to 14 characters, and ToInt32 turns it
                // back into the number the stock query expects.
                var estoque = this.srvRelatorio.ObterEstoqueMercadorias(pro.CodigoPDVProduto.ToInt32(), termo);
                if (!estoque.Success) return estoque;

                // The text fields are reused as P2 already padded them. Quantity defaults to zero
                // with a "+" sign and the stock date defaults to today, for products that have no
                // stock row.
                var regE2 = new RegistroE2
                {
                    CodigoPDVProduto = pro.CodigoPDVProduto,
                    Cest = pro.Cest,
                    Ncm = pro.Ncm,
                    Descricao = pro.Descricao,
                    Unidade = pro.Unidade,
                    MensuracaoEstoque = "+",
                    QuantidadeEstoque = 0m.ConverterDecimal(9, 3),
                    DataEmissao = dataAtual.ConverterData(),
                    DataEstoque = dataAtual.ConverterData()
                };

                // When a stock row exists, it overrides the quantity, the sign and the stock date.
                if (estoque.Model != null)
                {
                    // The magnitude and the sign are written separately. For example, a QtdFinal
                    // of -2.5 gives the quantity 2.5 with MensuracaoEstoque "-".
                    regE2.QuantidadeEstoque = Math.Abs(estoque.Model.QtdFinal).ConverterDecimal(9, 3);
                    if (estoque.Model.QtdFinal < 0) regE2.MensuracaoEstoque = "-";
                    regE2.DataEstoque = estoque.Model.InseridaEm.ConverterData();
                }

                var sb = new StringBuilder();
                sb.Append(RegistroE2.Tipo);
                sb.Append(RegistroE2.Cnpj);
                sb.Append(regE2.CodigoPDVProduto);
                sb.Append(regE2.Cest);
                sb.Append(regE2.Ncm);
                sb.Append(regE2.Descricao);
                sb.Append(regE2.Unidade);
                sb.Append(regE2.MensuracaoEstoque);
                sb.Append(regE2.QuantidadeEstoque);
                sb.Append(regE2.DataEmissao);
                sb.Append(regE2.DataEstoque);
                var linha = sb.ToString();
                var response = this.gerador.EscreverLinha(linha, 127);
                if (!response.Success) return response;
            }

            // Emptied only after every E2 line is written, so the P2 data does not carry into
            // another call.
            regsP2.Clear();
            return new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroE2.Tipo));
        }

        /// <summary>
        /// Gerar Arquivo tipo D2 (documentos fiscais emitidos sem NFC-e)
        /// </summary>
        /// <returns><see cref="ExecutionResponse"/></returns>
        private ExecutionResponse GerarD2(ArquivoPafNfceParam param)
        {
            // Every D2 line starts with the establishment Cnpj set here.
            RegistroD2.Cnpj = regU1.Cnpj;

            var pedidos = this.srvRelatorio.ObterRelacaoPedidos(param.Periodo);
            if (!pedidos.Success) return pedidos;

            ExecutionResponse response;
            // Each order in the period becomes a D2 line titled "Pedido", padded to 30 characters.
            foreach (var item in pedidos.Model)
            {
                var regD2 = new RegistroD2
                {
                    Numero = item.Codigo.ToString().PadRight(13),
                    Data = item.DataFechamento.ConverterData(),
                    Titulo = "Pedido".PadRight(30),
                    ValorTotal = item.ValorTotal.ConverterDecimal(8),
                };

                // When the order carries its own document number, the customer name is left blank
                // and only the digits of that number are used, with at most 14 of them.
                if (!string.IsNullOrEmpty(item.NroDocumento))
                {
                    regD2.NomeCliente = new string(' ', 40);
                    regD2.CpfCnpjCliente = item.NroDocumento.SelecionarApenasNumeros().LadoEsquerdo(14).PreencherComZerosEsquerda(14);
                }
                else
                {
                    // Otherwise the name and document come from the customer record. Null values
                    // are replaced by empty strings, so the name becomes 40 spaces.
                    regD2.NomeCliente = (item.NomeCliente ?? "").LadoEsquerdo(40).PadRight(40);
                    regD2.CpfCnpjCliente = (item.CnpjCpfCliente.SelecionarApenasNumeros() ?? "").LadoEsquerdo(14).PreencherComZerosEsquerda(14);
                }

                var sb = new StringBuilder();
                sb.Append(RegistroD2.Tipo);
                sb.Append(RegistroD2.Cnpj);
                sb.Append(regD2.Numero);
                sb.Append(regD2.Data);
                sb.Append(regD2.Titulo);
                sb.Append(regD2.ValorTotal);
                sb.Append(regD2.NomeCliente);
                sb.Append(regD2.CpfCnpjCliente);
                var linha = sb.ToString();
                response = this.gerador.EscreverLinha(linha, 129);
                if (!response.Success) return response;

                // The code is recorded only after its line is written, so GerarD3 lists items only
                // for orders that appear in D2.
                this.regD2Codigo.Add(item.Codigo);
            }

            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroD2.Tipo));
            return response;
        }

        /// <summary>
        /// Geração do arquivo D3 (Itens dos documentos fiscais emitidos sem NFC-e)
        /// </summary>
        /// <param name="param">Parâmetros de geração</param>
        /// <returns></returns>
        private ExecutionResponse GerarD3(ArquivoPafNfceParam param)
        {
            // Walks the order codes in the same order GerarD2 wrote them. Each code triggers its
            // own item query.
            foreach (var codigo in regD2Codigo)
            {
                var itens = this.srvRelatorio.ObterRelacaoItensPedido(codigo);
                if (!itens.Success) return itens;

                // The item counter restarts for every order. An order with three items is numbered
                // 1, 2 and 3.
                var sequencia = 0;
                foreach (var item in itens.Model)
                {
                    // Incremented before use, so numbering starts at 1, not 0.
                    sequencia++;
                    var regD3 = new RegistroD3
                    {
                        Numero = codigo.ToString().PadRight(13),
                        DataInclusao = item.DataInclusao.ConverterData(),
                        NumeroSequencialItem = sequencia.PreencherComZerosEsquerda(3),
                        CodigoProduto = item.CodigoPDVProduto.ToString().PadRight(14),
                        Descricao = item.NomeProduto.LadoEsquerdo(100).PadRight(100),
                        Quantidade = item.Quantidade.ConverterDecimal(7, 4),
                        Unidade = item.Unidade.PadRight(3),
                        ValorUnitario = item.ValorUnitarioFiscal.ConverterDecimal(8),
                        DescontoItem = item.ValorRateadoDesconto.ConverterDecimal(8),
                        AcrescimoItem = item.ValorRateadoAcrescimo.ConverterDecimal(8),
                        ValorLiquido = item.ValorLiquidoFiscal.ConverterDecimal(14),
                        SituacaoTributaria = "N",
                        Aliquota = 0.0m.ConverterDecimal(4),
                        IndicadorCancelamento = item.DataExclusao == null ? "N" : "S",
                        CasasDecQuantidade = "4",
                        CasasDecValorUnitario = "2",
                    };

                    // Retorna situação tibutária
                    var r = this.srvRelatorio.RetornarTributacaoMercadoria(item.CodigoProduto, item.CodigoConfigIcms);

                    // As in GerarP2, a failed tax lookup aborts the whole file through the catch
                    // in GerarArquivo.
                    if (!r.Success) throw new ResponseException(r);

                    regD3.SituacaoTributaria = RetornarSituacao(r.Model.Item1).PadRight(1);
                    if (regD3.SituacaoTributaria.In(new[] { SituacoesTributariasRelatorio.TributadoPeloIcms, SituacoesTributariasRelatorio.TributadoPeloISSQN }))
                        regD3.Aliquota = r.Model.Item2.GetValueOrDefault().ConverterDecimal(4);

                    var sb = new StringBuilder();
                    sb.Append(RegistroD3.Tipo);
                    sb.Append(regD3.Numero);
                    sb.Append(regD3.DataInclusao);
                    sb.Append(regD3.NumeroSequencialItem);
                    sb.Append(regD3.CodigoProduto);
                    sb.Append(regD3.Descricao);
                    sb.Append(regD3.Quantidade);
                    sb.Append(regD3.Unidade);
                    sb.Append(regD3.ValorUnitario);
                    sb.Append(regD3.DescontoItem);
                    sb.Append(regD3.AcrescimoItem);
                    sb.Append(regD3.ValorLiquido);
                    sb.Append(regD3.SituacaoTributaria);
                    sb.Append(regD3.Aliquota);
                    sb.Append(regD3.IndicadorCancelamento);
                    sb.Append(regD3.CasasDecQuantidade);
                    sb.Append(regD3.CasasDecValorUnitario);
                    var linha = sb.ToString();
                    var response = this.gerador.EscreverLinha(linha, 196);
                    if (!response.Success) return response;
                }
            }
            // The list is cleared only after all orders are processed.
            this.regD2Codigo.Clear();
            return new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroD3.Tipo));
        }

        /// <summary>
        /// Geração do arquivo tipo S2 (Resumo de pedidos ou mesas abertas)
        /// </summary>
        /// <param name="param">Parâmetros</param>
        /// <returns></returns>
        private ExecutionResponse GerarS2(ArquivoPafNfceParam param)
        {
            RegistroS2.Cnpj = regU1.Cnpj;

            // Open orders or tables in the period. Each one becomes an S2 line and is kept for S3.
            var pedidos = this.srvRelatorio.ObterRelacaoPedidosAbertos(param.Periodo);
            if (!pedidos.Success) return pedidos;

            ExecutionResponse response;
            foreach (var item in pedidos.Model)
            {
                var regS2 = new RegistroS2()
                {
                    DataAbertura = item.DataHoraAbertura.ConverterData(),
                    HoraAbertura = item.DataHoraAbertura.ConverterHora(),
                    NumeroMesaConta = item.Codigo.ToString().PadRight(13),
                    ValorTotal = item.ValorItens.ConverterDecimal(13),
                    NumeroConferencia = new string(' ', 9)
                };

                // A null or non-positive Numero leaves the conference field as nine spaces.
                if (item.Numero.GetValueOrDefault() > 0)
                    regS2.NumeroConferencia = item.Numero.ToString().PadRight(9);

                var sb = new StringBuilder();
                sb.Append(RegistroS2.Tipo);
                sb.Append(RegistroS2.Cnpj);
                sb.Append(regS2.DataAbertura);
                sb.Append(regS2.HoraAbertura);
                sb.Append(regS2.NumeroMesaConta);
                sb.Append(regS2.ValorTotal);
                sb.Append(regS2.NumeroConferencia);
                var linha = sb.ToString();
                response = this.gerador.EscreverLinha(linha, 65);
                if (!response.Success) return response;

                // The formatted record is stored, not the source row. GerarS3 reuses its date,
                // time and number text as they are.
                this.regsS2.Add(regS2);
            }

            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroS2.Tipo));
            return response;
        }

        /// <summary>
        /// Geração do arquivo S3
        /// Itens das mesas abertas dos tipos relacionados no arquivo S2
        /// </summary>
        /// <param name="param">Parâmetros</param>
        /// <returns></returns>
        private ExecutionResponse GerarS3(ArquivoPafNfceParam param)
        {
            RegistroS3.Cnpj = regU1.Cnpj;

            // One item query runs for each S2 record, in the order S2 wrote them.
            foreach (var item in regsS2)
            {
                // NumeroMesaConta was built from the order code padded to 13 characters, and
                // ToInt32 turns it back into that code.
                var itens = this.srvRelatorio.ObterRelacaoItensPedidosAbertos(item.NumeroMesaConta.ToInt32());
                if (!itens.Success) return itens;

                foreach (var pav in itens.Model)
                {
                    // The opening date, time and number are copied from the S2 record, so each S3
                    // line matches its S2 header exactly.
                    var reg = new RegistroS3
                    {
                        DataAbertura = item.DataAbertura,
                        HoraAbertura = item.HoraAbertura,
                        NumeroMesaConta = item.NumeroMesaConta,
                        CodigoProduto = pav.CodigoPDVProduto.ToString().PadRight(14),
                        Descricao = pav.NomeProduto.LadoEsquerdo(100).PadRight(100),
                        Quantidade = pav.Quantidade.ConverterDecimal(7, 4),
                        Unidade = pav.Unidade.PadRight(3),
                        ValorUnitario = pav.ValorUnitario.ConverterDecimal(8),
                        CasasDecQuantidade = "4",
                        CasasDecValorUnitario = "2"
                    };

                    var sb = new StringBuilder();
                    sb.Append(RegistroS3.Tipo);
                    sb.Append(RegistroS3.Cnpj);
                    sb.Append(reg.DataAbertura);
                    sb.Append(reg.HoraAbertura);
                    sb.Append(reg.NumeroMesaConta);
                    sb.Append(reg.CodigoProduto);
                    sb.Append(reg.Descricao);
                    sb.Append(reg.Quantidade);
                    sb.Append(reg.Unidade);
                    sb.Append(reg.ValorUnitario);
                    sb.Append(reg.CasasDecQuantidade);
                    sb.Append(reg.CasasDecValorUnitario);
                    var linha = sb.ToString();
                    var response = this.gerador.EscreverLinha(linha, 177);
                    if (!response.Success) return response;
                }
            }

            // Cleared once all S3 lines are written.
            regsS2.Clear();
            return new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroS3.Tipo));
        }

        /// <summary>
        /// Geração do arquivo tipo J1
        /// </summary>
        /// <param name="param">Parâmetros</param>
        /// <returns></returns>
        private ExecutionResponse GerarJ1(ArquivoPafNfceParam param)
        {
            RegistroJ1.Cnpj = this.regU1.Cnpj;

            // Notes issued in the period. Each becomes a J1 line, and its CodNFInfo is kept for
            // J2.
            var notas = this.srvRelatorio.ObterRelacaoNotasEmitidas(param.Periodo);
            if (!notas.Success) return notas;

            ExecutionResponse response;
            foreach (var notainfo in notas.Model)
            {
                // Subtotal rebuilds the gross value from the net value: Valor minus Acrescimo plus
                // Desconto, with null counted as zero. For example, a Valor of 95 with a Desconto
                // of 10 and an Acrescimo of 5 gives 100. Both indicators are fixed at "V".
                var regJ1 = new RegistroJ1
                {
                    DataEmissao = notainfo.Data.ConverterData(),
                    Subtotal = (notainfo.Valor - notainfo.Acrescimo.GetValueOrDefault() + notainfo.Desconto.GetValueOrDefault()).ConverterDecimal(14),
                    Desconto = notainfo.Desconto.ConverterDecimal(13),
                    IndicadorTipoDesconto = "V",
                    Acrescimo = notainfo.Acrescimo.ConverterDecimal(13),
                    IndicadorTipoAcrescimo = "V",
                    ValorTotalLiquido = notainfo.Valor.ConverterDecimal(14),
                    TipoEmissao = notainfo.TipoEmissao.ToString().PadRight(1),
                    ChaveAcesso = notainfo.ChaveAcesso.PadRight(44),
                    NumeroNfce = notainfo.Numero.PreencherComZerosEsquerda(10),
                    SerieNfce = notainfo.Serie.ToString().PadRight(3),
                    CpfCnpjNfce = (notainfo.CpfCnpj.SelecionarApenasNumeros() ?? "").LadoEsquerdo(14).PreencherComZerosEsquerda(14)
                };

                var sb = new StringBuilder();
                sb.Append(RegistroJ1.Tipo);
                sb.Append(RegistroJ1.Cnpj);
                sb.Append(regJ1.DataEmissao);
                sb.Append(regJ1.Subtotal);
                sb.Append(regJ1.Desconto);
                sb.Append(regJ1.IndicadorTipoDesconto);
                sb.Append(regJ1.Acrescimo);
                sb.Append(regJ1.IndicadorTipoAcrescimo);
                sb.Append(regJ1.ValorTotalLiquido);
                sb.Append(regJ1.TipoEmissao);
                sb.Append(regJ1.ChaveAcesso);
                sb.Append(regJ1.NumeroNfce);
                sb.Append(regJ1.SerieNfce);
                sb.Append(regJ1.CpfCnpjNfce);
                var linha = sb.ToString();
                response = this.gerador.EscreverLinha(linha, 152);
                if (!response.Success) return response;

                // The formatted J1 record is kept together with the note's id, because J2 needs
                // both.
                this.regsJ1.Add(new Tuple<RegistroJ1, long>(regJ1, notainfo.CodNFInfo));
            }

            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroJ1.Tipo));
            return response;
        }

        /// <summary>
        /// Geração do arquivo tipo J2
        /// </summary>
        /// <returns></returns>
        private ExecutionResponse GerarJ2()
        {
            RegistroJ2.Cnpj = regU1.Cnpj;

            // Item lines are written note by note, in the order J1 stored the notes.
            foreach (var nota in regsJ1)
            {
                // Item2 is the note's CodNFInfo, which GerarJ1 stored.
                var itens = this.srvRelatorio.ObterRelacaoItensNFCeEmitidas(nota.Item2);
                if (!itens.Success) return itens;

                foreach (var item in itens.Model)
                {
                    // A null product name is written as "ANTIGO". The date, number, series and
                    // access key are copied from the J1 record, so each item line refers back to
                    // its note.
                    var regJ2 = new RegistroJ2
                    {
                        DataEmissaoContingencia = nota.Item1.DataEmissao,
                        NumeroItem = item.NumeroItem.PreencherComZerosEsquerda(3),
                        CodigoProduto = item.CodigoProduto.LadoEsquerdo(14).PadRight(14),
                        Descricao = (item.NomeProduto ?? "ANTIGO").LadoEsquerdo(100).PadRight(100),
                        Quantidade = item.Quantidade.ConverterDecimal(7, 4),
                        Unidade = item.Unidade.PadRight(3),
                        ValorUnitario = item.ValorUnitario.ConverterDecimal(8),
                        DescontoItem = item.Desconto.ConverterDecimal(8),
                        AcrescimoItem = item.Acrescimo.ConverterDecimal(8),
                        ValorLiquido = item.ValorTotal.ConverterDecimal(14),
                        TotalizadorParcial = null,
                        CasasDecQuantidade = "4",
                        CasasDecValorUnitario = "2",
                        NumeroNfce = nota.Item1.NumeroNfce,
                        SerieNfce = nota.Item1.SerieNfce,
                        ChaveAcesso = nota.Item1.ChaveAcesso,
                    };

                    // Retorna situação tributária
                    var situacaosat = this.RetornarSituacao(item.SituacaoTributaria).PadRight(1);
                    // The rate stays empty for untaxed situations. TotalizadorParcial is then the
                    // one-letter code followed by six spaces.
                    var aliquota = "";
                    if (situacaosat.In(new[] { SituacoesTributariasRelatorio.TributadoPeloIcms, SituacoesTributariasRelatorio.TributadoPeloISSQN }))
                        aliquota = item.AliquotaIcms.GetValueOrDefault().ConverterDecimal(4);
                    // Combines the situation letter and the optional rate into one field of at
                    // least seven characters.
                    regJ2.TotalizadorParcial = (situacaosat + aliquota).PadRight(7);

                    var sb = new StringBuilder();
                    sb.Append(RegistroJ2.Tipo);
                    sb.Append(RegistroJ2.Cnpj);
                    sb.Append(regJ2.DataEmissaoContingencia);
                    sb.Append(regJ2.NumeroItem);
                    sb.Append(regJ2.CodigoProduto);
                    sb.Append(regJ2.Descricao);
                    sb.Append(regJ2.Quantidade);
                    sb.Append(regJ2.Unidade);
                    sb.Append(regJ2.ValorUnitario);
                    sb.Append(regJ2.DescontoItem);
                    sb.Append(regJ2.AcrescimoItem);
                    sb.Append(regJ2.ValorLiquido);
                    sb.Append(regJ2.TotalizadorParcial);
                    sb.Append(regJ2.CasasDecQuantidade);
                    sb.Append(regJ2.CasasDecValorUnitario);
                    sb.Append(regJ2.NumeroNfce);
                    sb.Append(regJ2.SerieNfce);
                    sb.Append(regJ2.ChaveAcesso);
                    var linha = sb.ToString();
                    var response = this.gerador.EscreverLinha(linha, 255);
                    if (!response.Success) return response;
                }
            }

            // Cleared once every J2 line is written.
            regsJ1.Clear();
            return new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroJ2.Tipo));
        }

        #region Auxiliares

        /// <summary>
        /// Validar os campos obrigatórios para o registro P2
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string ValidarCamposP2(MercadoriaDto item)
        {
            // Returns null when every required field is present. Otherwise it returns the names of
            // the missing fields joined by commas; for example, a product without Ncm and Cest
            // gives "Ncm,Cest".
            string msg = null;
            var campos = new List<string>();
            if (string.IsNullOrEmpty(item.Ncm))
                campos.Add("Ncm");
            if (string.IsNullOrEmpty(item.Cest))
                campos.Add("Cest");
            if (string.IsNullOrEmpty(item.IndicadorProducao))
                campos.Add("IndicadorProducao");
            if (!item.CodigoConfigIcms.HasValue)
                campos.Add("Configuração do ICMS");
            // Without this check, an empty list would yield an empty string instead of null.
            if (campos.Count > 0)
                msg = string.Join(",", campos);
            return msg;
        }

        /// <summary>
        /// Checks every product and collects one formatted message per failing product, giving its
        /// code, its name and its missing fields.
        /// </summary>
        private ExecutionResponse ValidarProdutosP2(IEnumerable<MercadoriaDto> lista)
        {
            const string txt = "Campo(s) não definido para o produto {0} - '{1}': {2}.";
            var erros = new List<string>();
            foreach (var item in lista)
            {
                var msg = ValidarCamposP2(item);
                if (!string.IsNullOrEmpty(msg))
                {
                    var erro = string.Format(txt, item.CodigoProduto, item.NomeProduto, msg);
                    erros.Add(erro);
                }
            }

            // Returns a failure that carries all the collected messages at once.
            if (erros.Count > 0)
            {
                var response = new ExecutionResponse(false, "Existem produtos que não passaram pela validação.")
                { ErrorMessages = erros };

                return response;
            }
            return new ExecutionResponse();
        }

        /// <summary>
        /// Retorna o código de situação tributária do relatório
        ///     I (Isento)
        ///     N (Não Tributado)
        ///     F (Substituição Tributária)
        ///     T (Tributado pelo ICMS)
        /// </summary>
        /// <param name="situacao">Código da situação tributária no HOST</param>
        /// <returns></returns>
        private string RetornarSituacao(string situacao)
        {
            string retorno;
            // The lists overlap, and the first match wins: "30" is in both isento and
            // substituicaotributaria and maps to Isento, while "10" is in both
            // substituicaotributaria and tributaicms and maps to SubstituicaoTributaria.
            var isento = new[] { "30", "40", "103", "300" };
            var naotributado = new[] { "41", "50", "400" };
            var substituicaotributaria = new[] { "10", "30", "60", "70", "201", "202", "203", "500" };
            var tributaicms = new[] { "00", "10", "20", "51", "90", "101", "102", "900" };

            // Checks the lists in order: isento, naotributado, substituicaotributaria,
            // tributaicms. A code found in none of them, including null, falls through to Isento.
            if (Array.IndexOf(isento, situacao) >= 0) retorno = SituacoesTributariasRelatorio.Isento;
            else if (Array.IndexOf(naotributado, situacao) >= 0) retorno = SituacoesTributariasRelatorio.NaoTributado;
            else if (Array.IndexOf(substituicaotributaria, situacao) >= 0) retorno = SituacoesTributariasRelatorio.SubstituicaoTributaria;
            else if (Array.IndexOf(tributaicms, situacao) >= 0) retorno = SituacoesTributariasRelatorio.TributadoPeloIcms;
            else retorno = SituacoesTributariasRelatorio.Isento;

            return retorno;
        }
        #endregion
        #endregion
    }
}

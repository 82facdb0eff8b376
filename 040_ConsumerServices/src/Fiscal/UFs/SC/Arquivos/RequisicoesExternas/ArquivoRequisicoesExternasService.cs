/*
 * Writes the external-request file line by line: the store block (W1), the developer block (W2),
 * the system block (W3), one W4 line per order in the period, a W5 trailer, and the EAD signature.
 * GerarArquivo calls these in a fixed order and stops at the first failed response. The steps
 * share state through fields: W5 reads regW2 and the W4 count, so both earlier steps must run
 * first. EAD comes last so that it signs the complete content.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.TextFiles;
using Consumer.Services.Pedido;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Text;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public class ArquivoRequisicoesExternasService : ArquivoService
    {
        private RelatorioFiscalSCService srvRelatorio;
        private PedidoService srvPedido;
        private RegistroW1 regW1;
        /// <summary>
        /// Set by GerarW2 and read by GerarW5 for the developer CNPJ and IE.
        /// </summary>
        private RegistroW2 regW2;
        /// <summary>
        /// Number of W4 lines written in the current run; reset in GerarArquivo and written into
        /// W5.
        /// </summary>
        private int qtdregistroW4;
        
        public ArquivoRequisicoesExternasService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }
        
        public ArquivoRequisicoesExternasService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }
        
        public override void Inicializar()
        {
            base.Inicializar();
            srvRelatorio = new RelatorioFiscalSCService(Logger, Db);
            srvPedido = new PedidoService(Logger, Db);
        }
        
        /// <summary>
        /// A new GeradorArquivo is created on every call, so the service can be reused for another
        /// file. Any exception, including the ResponseException thrown when an order lookup fails,
        /// becomes a failed ExecutionResponse. No step runs after a failure, so no EAD line is
        /// written then.
        /// </summary>
        public ExecutionResponse GerarArquivo(string caminho, ArquivoRequisicoesExternasParam param)
        {
            gerador = new GeradorArquivo(caminho);
            // Without this reset, a second call would carry the previous run's W4 count into W5.
            qtdregistroW4 = 0;
            ExecutionResponse response;
            try
            {
                response = GerarW1();
                if (!response.Success)
                {
                    return response;
                }

                response = GerarW2();
                if (!response.Success)
                {
                    return response;
                }

                response = GerarW3(param);
                if (!response.Success)
                {
                    return response;
                }

                response = GerarZ4(param);
                if (!response.Success)
                {
                    return response;
                }

                response = GerarW5();
                if (!response.Success)
                {
                    return response;
                }

                response = GerarEad(caminho);
                if (!response.Success)
                {
                    return response;
                }
                
                response = new ExecutionResponse(true, ArquivoGeradoSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        private ExecutionResponse GerarW1()
        {
            regW1 = RetornarIdentificacao<RegistroW1>();

            var linha = new StringBuilder();
            linha.Append(RegistroW1.Tipo);
            linha.Append(regW1.Cnpj);
            linha.Append(regW1.InscricaoEstadual);
            linha.Append(regW1.InscricaoMunicipal);
            linha.Append(regW1.RazaoSocial);

            ExecutionResponse response;
            string sLinha = linha.ToString();
            // 94 = 2 for "W1" + 14 CNPJ + 14 IE + 14 municipal registration + 50 name.
            response = gerador.EscreverLinha(sLinha, 94);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroW1.Tipo));
            return response;
        }
        
        private ExecutionResponse GerarW2()
        {
            // Stored in the field for GerarW5, which must run after this.
            regW2 = RetornarIdentificacaoDesenvolvedora<RegistroW2>();

            var linha = new StringBuilder();
            linha.Append(RegistroW2.Tipo);
            linha.Append(regW2.Cnpj);
            linha.Append(regW2.InscricaoEstadual);
            linha.Append(regW2.InscricaoMunicipal);
            linha.Append(regW2.RazaoSocial);

            ExecutionResponse response;
            string sLinha = linha.ToString();
            response = gerador.EscreverLinha(sLinha, 94);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroW2.Tipo));
            return response;            
        }
        
        private ExecutionResponse GerarW3(ArquivoRequisicoesExternasParam param)
        {
            ExecutionResponse response;
            var regW3 = RetornarIdentificacaoSistema<RegistroW3>(param.Versao);            
            var linha = new StringBuilder();
            linha.Append(RegistroW3.Tipo);
            linha.Append(regW3.Nome);
            linha.Append(regW3.Versao);
            string sLinha = linha.ToString();
            // 62 = 50 name + 10 version, leaving two characters for the type.
            response = gerador.EscreverLinha(sLinha, 62);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroW3.Tipo));
            return response;   
        }
        
        /// <summary>
        /// Writes one W4 line per order returned for the period. A failed order lookup throws,
        /// which aborts the whole file through the catch in GerarArquivo. A failed write returns
        /// instead, with the count holding the lines written so far.
        /// </summary>
        private ExecutionResponse GerarZ4(ArquivoRequisicoesExternasParam param)
        {
            ExecutionResponse response;
            RegistroW4 regW4;
            string sLinha;
            
            var listPedidos = srvRelatorio.ObterRequisicoesExternas(param.Periodo);
            
            if (!listPedidos.Success)
            {
                return listPedidos;
            }

            foreach (var pedido in listPedidos.Model)
            {
                // OrigemRE is always "INTERNET" plus 12 spaces, 20 characters. NumeroRE, NumeroDAV
                // and NumeroPreVenda all come from the same CodigoPedido, padded by
                // PreencherComZerosEsquerda to 9, 13 and 10. StatusRE starts as Atendida.
                regW4 = new RegistroW4
                {
                    OrigemRE = "Internet".PadRight(20).ToUpper(),
                    StatusRE = REStatus.Atendida.ToUpper(),
                    NumeroRE = pedido.CodigoPedido.PreencherComZerosEsquerda(9),
                    NumeroDAV = pedido.CodigoPedido.PreencherComZerosEsquerda(13),
                    NumeroPreVenda = pedido.CodigoPedido.PreencherComZerosEsquerda(10),                    
                };
                
                var pedidoEntity = srvPedido.SelecionarPedido(pedido.CodigoPedido);
                if (!pedidoEntity.Success)
                {
                    throw new ResponseException(pedidoEntity);
                }
                
                var ped = pedidoEntity.Model;
                // A null VALORTOTALITENS is written as zero, in 14 characters with two decimals.
                regW4.ValorTotalRE = ArquivosSCExtensions.ConverterDecimal(ped.VALORTOTALITENS.GetValueOrDefault(), 14);
                // An order with DATADELETE set is reported as Denegada ("D") instead of Atendida
                // ("A").
                if (ped.DATADELETE != null)
                {
                    regW4.StatusRE = REStatus.Denegada;
                }
                
                var linha = new StringBuilder();
                linha.Append(RegistroW4.Tipo);
                linha.Append(regW4.OrigemRE);
                linha.Append(regW4.StatusRE);
                linha.Append(regW4.NumeroRE);
                linha.Append(regW4.NumeroDAV);
                linha.Append(regW4.NumeroPreVenda);
                linha.Append(regW4.ValorTotalRE);
                sLinha = linha.ToString();
                // 69 = type + 20 origin + 1 status + 9 + 13 + 10 order numbers + 14 value, so the
                // type takes two characters.
                response = gerador.EscreverLinha(sLinha, 69);
                if (!response.Success)
                {
                    return response;
                }
                // Counted only after a successful write, so the W5 total matches the W4 lines in
                // the file.
                qtdregistroW4++;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroW4.Tipo));
            return response;
        }
        
        /// <summary>
        /// Trailer built from the developer CNPJ and IE kept in regW2, where the IE is 14 spaces,
        /// and the W4 count in six characters, e.g. 3 orders give "000003".
        /// </summary>
        private ExecutionResponse GerarW5()
        {
            ExecutionResponse response;
            var registroW5 = new RegistroW5
            {
                CnpjDesenvolvedora = regW2.Cnpj,
                InscricaoEstadualDesenvolvedora = regW2.InscricaoEstadual,
                TotalRegistrosW4 = qtdregistroW4.PreencherComZerosEsquerda(6),
            };
            var linha = new StringBuilder();
            linha.Append(RegistroW5.Tipo);
            linha.Append(registroW5.CnpjDesenvolvedora);
            linha.Append(registroW5.InscricaoEstadualDesenvolvedora);
            linha.Append(registroW5.TotalRegistrosW4);
            string sLinha = linha.ToString();
            // 36 = type + 14 CNPJ + 14 IE + 6 count.
            response = gerador.EscreverLinha(sLinha, 36);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroW5.Tipo));
            return response;
        }
    }
}

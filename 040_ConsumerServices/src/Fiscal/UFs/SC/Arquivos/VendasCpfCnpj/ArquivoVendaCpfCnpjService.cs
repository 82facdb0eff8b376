/*
 * Writes the sales-by-CPF/CNPJ file: store block Z1, developer block Z2, system block Z3, one Z4
 * line per total returned for the period, a Z9 trailer and the EAD signature. GerarArquivo runs
 * these in that order and returns the first failure. Z9 reads regZ2 and the Z4 count left by
 * earlier steps, and the EAD line signs everything written before it.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.TextFiles;
using Consumer.Services.Config;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Text;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class ArquivoVendaCpfCnpjService : ArquivoService
    {
        private DbService srvDb;
        private RelatorioFiscalSCService srvRelatorio;
        private RegistroZ1 regZ1;
        /// <summary>
        /// Set by GerarZ2 and read by GerarZ9 for the developer CNPJ and IE.
        /// </summary>
        private RegistroZ2 regZ2;
        /// <summary>
        /// Z4 lines written in this run; reset in GerarArquivo and written into Z9 in six
        /// characters.
        /// </summary>
        private int qtdregistroZ4;
	
        public ArquivoVendaCpfCnpjService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }
        
        public ArquivoVendaCpfCnpjService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            base.Inicializar();
            srvDb = new DbService(Logger, Db);
            srvRelatorio = new RelatorioFiscalSCService(Logger, Db);
        }
        
        /// <summary>
        /// Each call opens a new GeradorArquivo for caminho and resets the Z4 count. Exceptions
        /// from any step become a failed ExecutionResponse. No later step runs after a failure, so
        /// no EAD line is written then.
        /// </summary>
        public ExecutionResponse GerarArquivo(string caminho, ArquivoVendaCpfCnpjParam param)
        {
            gerador = new GeradorArquivo(caminho);
            qtdregistroZ4 = 0;
            ExecutionResponse response;
            try
            {
                response = GerarZ1();
                if (!response.Success)
                {
                    return response;
                }

                response = GerarZ2();
                if (!response.Success)
                {
                    return response;
                }

                response = GerarZ3(param);
                if (!response.Success)
                {
                    return response;
                }

                response = GerarZ4(param);
                if (!response.Success)
                {
                    return response;
                }

                response = GerarZ9();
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

        private ExecutionResponse GerarZ1()
        {
            regZ1 = RetornarIdentificacao<RegistroZ1>();

            var linha = new StringBuilder();
            linha.Append(RegistroZ1.Tipo);
            linha.Append(regZ1.Cnpj);
            linha.Append(regZ1.InscricaoEstadual);
            linha.Append(regZ1.InscricaoMunicipal);
            linha.Append(regZ1.RazaoSocial);

            ExecutionResponse response;
            string sLinha = linha.ToString();
            // 94 = 2 for "Z1" + 14 + 14 + 14 registrations + 50 name.
            response = gerador.EscreverLinha(sLinha, 94);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroZ1.Tipo));
            return response;
        }
        
        private ExecutionResponse GerarZ2()
        {
            // Kept in the field because GerarZ9 reuses it.
            regZ2 = RetornarIdentificacaoDesenvolvedora<RegistroZ2>();
            var linha = new StringBuilder();
            linha.Append(RegistroZ2.Tipo);
            linha.Append(regZ2.Cnpj);
            linha.Append(regZ2.InscricaoEstadual);
            linha.Append(regZ2.InscricaoMunicipal);
            linha.Append(regZ2.RazaoSocial);

            ExecutionResponse response;
            string sLinha = linha.ToString();
            response = gerador.EscreverLinha(sLinha, 94);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroZ2.Tipo));                
            return response;            
        }
        
        private ExecutionResponse GerarZ3(ArquivoVendaCpfCnpjParam param)
        {
            ExecutionResponse response;
            var regZ3 = RetornarIdentificacaoSistema<RegistroZ3>(param.Versao);            
            var linha = new StringBuilder();
            linha.Append(RegistroZ3.Tipo);
            linha.Append(regZ3.Nome);
            linha.Append(regZ3.Versao);
            string sLinha = linha.ToString();
            // 62 = 2 for "Z3" + 50 name + 10 version.
            response = gerador.EscreverLinha(sLinha, 62);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroZ3.Tipo));
            return response;   
        }
        
        /// <summary>
        /// Writes one Z4 line for each total returned. Every line shares the same period dates and
        /// the same generation date and time, since the server clock is read once before the loop.
        /// </summary>
        private ExecutionResponse GerarZ4(ArquivoVendaCpfCnpjParam param)
        {
            ExecutionResponse response;
            RegistroZ4 regZ4;
            string sLinha;
            
            var dataHoraServidor = srvDb.ObterDataHoraServidor();
            // NroDocumento goes to the query together with the period. A failed query is returned
            // before any Z4 line is written.
            var totalizacao = srvRelatorio.ObterTotalizacaoCpfPeriodo(param.Periodo, param.NroDocumento);
           
            if (!totalizacao.Success)
            {
                return totalizacao;
            }

            foreach (var notaFiscal in totalizacao.Model)
            {
                // CpfCnpj is reduced to digits, with null becoming an empty string, then cut by
                // LadoEsquerdo(14) and filled by PreencherComZerosEsquerda(14). This lets an
                // 11-digit CPF and a 14-digit CNPJ share the 14-character field. SomaValor gets
                // two decimals in 14 characters.
                regZ4 = new RegistroZ4
                {
                    Cnpj = (notaFiscal.CpfCnpj.SelecionarApenasNumeros() ?? "").LadoEsquerdo(14).PreencherComZerosEsquerda(14),
                    TotalizacaoMensal = notaFiscal.SomaValor.ConverterDecimal(14),
                    DataInicial = param.Periodo.Inicio.ConverterData(),
                    DataFinal = param.Periodo.Termino.ConverterData(),
                    DataGeracao = dataHoraServidor.ConverterData(),
                    HoraGeracao = dataHoraServidor.ConverterHora(),
                };
                var linha = new StringBuilder();
                linha.Append(RegistroZ4.Tipo);
                linha.Append(regZ4.Cnpj);
                linha.Append(regZ4.TotalizacaoMensal);
                linha.Append(regZ4.DataInicial);
                linha.Append(regZ4.DataFinal);
                linha.Append(regZ4.DataGeracao);
                linha.Append(regZ4.HoraGeracao);
                sLinha = linha.ToString();
                // 60 = 2 for "Z4" + 14 document + 14 total + 8 + 8 + 8 dates + 6 time, matching
                // RegistroZ4's widths.
                response = gerador.EscreverLinha(sLinha, 60);
                if (!response.Success)
                {
                    return response;
                }
                // Incremented only after a successful write, so Z9 matches the Z4 lines written.
                qtdregistroZ4++;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroZ4.Tipo));
            return response;
        }
        
        /// <summary>
        /// Trailer: developer CNPJ and IE from regZ2, where the IE is 14 spaces, and the Z4 count
        /// in six characters, e.g. 12 lines give "000012".
        /// </summary>
        private ExecutionResponse GerarZ9()
        {
            ExecutionResponse response;
            var registroZ9 = new RegistroZ9
            {
                CnpjDesenvolvedora = regZ2.Cnpj,
                InscricaoEstadualDesenvolvedora = regZ2.InscricaoEstadual,
                TotalRegistrosZ4 = qtdregistroZ4.PreencherComZerosEsquerda(6),
            };
            var linha = new StringBuilder();
            linha.Append(RegistroZ9.Tipo);
            linha.Append(registroZ9.CnpjDesenvolvedora);
            linha.Append(registroZ9.InscricaoEstadualDesenvolvedora);
            linha.Append(registroZ9.TotalRegistrosZ4);
            string sLinha = linha.ToString();
            // 36 = 2 for "Z9" + 14 + 14 + 6.
            response = gerador.EscreverLinha(sLinha, 36);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroZ9.Tipo));                
            return response;
        }
    }
}

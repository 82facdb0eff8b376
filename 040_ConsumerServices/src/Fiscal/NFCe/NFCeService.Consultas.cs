/*
 * Queries fiscal notes in two ways. The online query sends the group, CNPJ, filters and fields to
 * a remote service and parses its text reply into a RetornoConsultaNF. The local query filters by
 * access key, delegates to ConsultarNotaLocalAsync and keeps only the first returned item.
 * Exceptions raised inside each method's try block become failed responses, and failures are
 * logged through the optional Logger. The document model in modeloDocumentoFiscal selects both the
 * online environment and the parser.
 */
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Services.Geral;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Consumer.Services.Pedido;
using System.Threading.Tasks;
using MelvoLix.NFCe;
using MelvoLix.Commom;
using Consumer.CommonObjects.Responses;
using MelvoLix;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService
    {
		/// <summary>
		/// Service failures are rethrown as ResponseException only so that the first catch can wrap
		/// the original response with its own messages; any other exception gets the generic
		/// query-error message.
		/// </summary>
		public async Task<SingleResponse<RetornoConsultaNF>> ConsultarNotaOnlineAsync(ParametroServicoTecnoSpeed paramServico, ConsultaParametroNFCe paramConsulta)
        {
            SingleResponse<RetornoConsultaNF> response = null;

            // The environment and authorization are set up before the try block, so an exception
            // here or in ObterAutorizacao reaches the caller instead of becoming a failed
            // response.
            AmbienteNFCe ambiente = MelvoLix.NFCe.FactoryNFCe.SelecionarAmbienteOnline(paramServico.TipoAmbiente, this.modeloDocumentoFiscal);
            ambiente.Autorizacao = paramServico.ObterAutorizacao();

            try
            {
                // Ordem is sent empty, so no sort order is requested.
                var dados = new DadosConsultaOnlineNFCe
                {
                    Grupo = paramServico.Grupo,
                    Cnpj = paramServico.Cnpj,
                    Filtro = paramConsulta.Filtros,
                    Campos = paramConsulta.Campos,
                    Ordem = ""
                };

                ServicoTSNFCe servico = new ServicoTSNFCe(this.Logger);
                SingleResponse<string> ret = await servico.ConsultarOnlineAsync(ambiente, dados);

                if (!ret.Success)
                {
                    throw new ResponseException(ret);
                }
                else
                {
                    // The parser receives the same Campos list that was sent in the query, plus a
                    // newline separator for the raw reply text.
                    response = new RetornoConsultaNFParser(this.Logger, this.modeloDocumentoFiscal)
                        .Parse(ret.Model, dados.Campos.ToArray(), "\n");

                    if (!response.Success)
                    {
                        // When parsing fails, the raw reply is logged beside the parse response so
                        // the unparsed text can be inspected.
                        this.Logger?.WriteInfo($"Retorno: {ret.Model}");
                        this.Logger?.WriteResponse(response);
                    }
                }
            }
            catch (ResponseException resex)
            {
                response = new SingleResponse<RetornoConsultaNF>(resex);
                this.Logger?.WriteError(resex, "Response");
            }
            catch (Exception exp)
            {
                response = new SingleResponse<RetornoConsultaNF>(exp, "Erro ao consultar a nota.");
                this.Logger?.WriteError(exp, "General");
            }

            return response;
        }

        #nullable enable
        /// <summary>
        /// Looks up a note by access key in the local store. When several items come back, only the
        /// first is returned. An empty result becomes a failed response whose message is the
        /// local-query prefix followed by the 'no note found' text.
        /// </summary>
        public async Task<SingleResponse<DadosNFViewModel>> ConsultarNotaLocalPorNumeroSerieAsync(ParametroServicoNeverStop paramServico, NumeroSerieNFViewModel model)
        {
            SingleResponse<DadosNFViewModel> response;
            // RetornarDadosConsultaOffline supplies the base query, and the key filter is appended
            // to its Filtro list.
            DadosConsultaLocalNFCe dados = RetornarDadosConsultaOffline();

            if (this.modeloDocumentoFiscal == ModelosDocumentoFiscal.NFCe)
            {
                dados.Filtro.Add(new KeyValuePair<string, string>("chavenota", model.Chave));
            }
            else
            {
                dados.Filtro.Add(new KeyValuePair<string, string>("chavenota", model.Chave));
            }

            try
            {
                SingleResponse<RetornoConsultaNF> ret = await ConsultarNotaLocalAsync(paramServico, dados);
                if (!ret.Success)
                {
                    // A failed local query is passed through with its own messages, without the
                    // prefix added by the catch block.
                    response = ret.ToSingleResponse<DadosNFViewModel>();
                    return response;
                }

                DadosNFViewModel? model2 = ret.Model.Itens.FirstOrDefault();
                if (model2 == null)
                {
                    // The exception is thrown so that the catch below formats it like any other
                    // error.
                    throw new Exception("Nenhuma nota localizada para importação.");
                }
                response = new SingleResponse<DadosNFViewModel>(model2);
            }
            catch (Exception excep)
            {
                // The innermost exception message is used, so wrapped errors show their root
                // cause.
                response = new SingleResponse<DadosNFViewModel>(false, "Erro ao consultar a nota local: " + excep.GetInnerMostExceptionMessage());
                this.Logger?.WriteError(excep, "General");
            }
            return response;
        }
        #nullable restore
    }
}

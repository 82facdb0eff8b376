/*
 * Maps a station's fiscal settings model to and from flat string key/value entries stored under
 * one configuration group, using a station configuration service obtained from SrvFactory. Saving
 * builds nineteen pairs whose keys repeat the model's property names and passes them to Salvar in
 * a single call. Reading queries each key separately and copies each result's Model into a new
 * model. The key strings are written out in both methods and must match exactly, or a saved value
 * will not be read back. Both methods catch any exception, log it when a Logger exists, and return
 * it inside the method's response type instead of throwing.
 */
using System;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFConfigModels;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Fiscal
{
    /// <summary>
    /// Serviço para manipulação do grupo de configurações fiscais.
    /// </summary>
    public class NFConfigService : ServiceUnit, INFConfigService
    {

        /// <summary>
        /// Salvar as configurações da estação.
        /// </summary>
        /// <param name="codEstacao">Código da estação a salvar.</param>
        /// <param name="config">Modelo das configurações fiscais da estação.</param>
        /// <returns>ExecutionResponse com true caso sucesso.</returns>
        public IExecutionResponse SalvarConfigEstacao(short codEstacao, NFConfigEstacao config)
        {

            try
            {
                // Every value is passed as a string, including flags, margins, the copy count and
                // the certificate date, so nothing is parsed or validated here. A null config
                // throws when its properties are read, and the catch below turns that into a
                // failed response. Adding a setting needs a pair here and a matching read in
                // SelecionarConfigEstacao.
                List<KeyValuePair<string, string>> itens = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("ImpressoraCupom", config.ImpressoraCupom),
                    new KeyValuePair<string, string>("Certificado", config.Certificado),
                    new KeyValuePair<string, string>("ImpressoraNFe", config.ImpressoraNFe),
                    new KeyValuePair<string, string>("DiretorioXmlDestinatarioNFCe", config.DiretorioXmlDestinatarioNFCe),
                    new KeyValuePair<string, string>("DiretorioXmlDestinatarioNFe", config.DiretorioXmlDestinatarioNFe),
                    new KeyValuePair<string, string>("ImpressaoAutomaticaNFCe", config.ImpressaoAutomaticaNFCe),
                    new KeyValuePair<string, string>("ExibirDetalhesNFCe", config.ExibirDetalhesNFCe),
                    new KeyValuePair<string, string>("ModeloImpressaoNFCe", config.ModeloImpressaoNFCe),
                    new KeyValuePair<string, string>("RecursosHttpLibs", config.RecursosHttpLibs),
                    new KeyValuePair<string, string>("ExibirDescAcresItemNFCe", config.ExibirDescAcresItemNFCe),
                    new KeyValuePair<string, string>("ExibirQrCodeLateralNFCe", config.ExibirQrCodeLateralNFCe),
                    new KeyValuePair<string, string>("MargemTopoNFCe", config.MargemTopoNFCe),
                    new KeyValuePair<string, string>("MargemEsquerdaNFCe", config.MargemEsquerdaNFCe),
                    new KeyValuePair<string, string>("DiretorioLogoNFCe", config.DiretorioLogoNFCe),
                    new KeyValuePair<string, string>("DiretorioLogoNFe", config.DiretorioLogoNFe),
                    new KeyValuePair<string, string>("QtdeCopiasNFCe", config.QtdeCopiasNFCe),
                    new KeyValuePair<string, string>("DataVencimentoCertificado", config.DataVencimentoCertificado),
                    new KeyValuePair<string, string>("DirXmlNFCeCompartilhado", config.DirXmlNFCeCompartilhado ),
                    new KeyValuePair<string, string>("DirXmlNFeCompartilhado", config.DirXmlNFeCompartilhado)
                };

                // A new service is requested on each call, and this class keeps no reference to it
                // between calls.
                var servConfig = SrvFactory.CriarConfigEstacaoService();

                // The response from Salvar is returned unchanged, so whatever success or failure
                // the configuration service reports reaches the caller directly. The group
                // constant is the same one the read path uses.
                return servConfig.Salvar( codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, itens);

            }
            catch (Exception err)
            {
                // The null-conditional call skips logging when no Logger is set, so the error
                // response is still returned.
                Logger?.WriteException(err);

                // The exception becomes an ExecutionResponse, so callers receive a failure result
                // instead of an exception.
                return new ExecutionResponse(err);

            }

        }

        /// <summary>
        /// Selecionar as configurações da estação.
        /// </summary>
        /// <param name="codEstacao">Código da estação a selecionar.</param>
        /// <returns>SingleResponse entregando o modelo preenchido com as configurações.</returns>
        public SingleResponse<NFConfigEstacao> SelecionarConfigEstacao(short codEstacao)
        {

            try
            {
                // Each call starts from an empty model, so no values from earlier calls carry
                // over.
                NFConfigEstacao config = new NFConfigEstacao();

                IConfigEstacaoService servConfig = SrvFactory.CriarConfigEstacaoService();

                // Nineteen separate Selecionar calls follow, one per key. No response is checked
                // for success; only its Model is taken, so a missing or failed key yields whatever
                // that service puts in Model. If any call throws, the partly filled model is
                // discarded and the catch returns an error.
                config.ImpressoraCupom = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ImpressoraCupom").Model;

                config.Certificado = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "Certificado").Model;

                config.ImpressoraNFe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ImpressoraNFe").Model;

                config.DiretorioXmlDestinatarioNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DiretorioXmlDestinatarioNFCe").Model;

                config.DiretorioXmlDestinatarioNFe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DiretorioXmlDestinatarioNFe").Model;

                config.ImpressaoAutomaticaNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ImpressaoAutomaticaNFCe").Model;

                config.ExibirDetalhesNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ExibirDetalhesNFCe").Model;

                config.ModeloImpressaoNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ModeloImpressaoNFCe").Model;

                config.RecursosHttpLibs = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "RecursosHttpLibs").Model;

                config.ExibirDescAcresItemNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ExibirDescAcresItemNFCe").Model;

                config.ExibirQrCodeLateralNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "ExibirQrCodeLateralNFCe").Model;

                config.MargemTopoNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "MargemTopoNFCe").Model;

                config.MargemEsquerdaNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "MargemEsquerdaNFCe").Model;

                config.DiretorioLogoNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DiretorioLogoNFCe").Model;

                config.DiretorioLogoNFe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DiretorioLogoNFe").Model;

                config.QtdeCopiasNFCe = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "QtdeCopiasNFCe").Model;

                config.DataVencimentoCertificado = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DataVencimentoCertificado").Model;

                config.DirXmlNFCeCompartilhado = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DirXmlNFCeCompartilhado").Model;

                // This last read must stay in step with the last pair in SalvarConfigEstacao, or
                // that setting will not round-trip.
                config.DirXmlNFeCompartilhado = servConfig.Selecionar(codEstacao, ConstantesConfigFiscal.GrupoNFEstacao, "DirXmlNFeCompartilhado").Model;

                // On success the filled model is wrapped in a SingleResponse for the caller.
                return new SingleResponse<NFConfigEstacao>( config );

            }
            catch (Exception err)
            {
                // Logging is skipped when Logger is null, as in SalvarConfigEstacao.
                Logger?.WriteException(err);

                // The exception is returned inside a SingleResponse, so callers must check the
                // response instead of expecting a model or an exception.
                return new SingleResponse<NFConfigEstacao>(err);
            }

        }

    }
}

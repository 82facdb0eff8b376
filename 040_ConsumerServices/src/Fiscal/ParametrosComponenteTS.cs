/*
 * Builds the name-to-value settings that start the TS fiscal component for one station, combining
 * the first CONFIG row, the first CONFIGNFCE row and the station's NF configuration fetched
 * through a separate service on the same connection string. The result is never null: it is empty
 * when either row is missing or any step throws, and any station value that is absent gets a fixed
 * default.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services;
using CALVONO.Consumer.Data.Context;
using CALVONO.Common.Fiscal;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Fiscal
{
    public class ParametrosComponenteTS : ServiceContext
    {
        public ParametrosComponenteTS(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        /// <summary>
        /// Retorna os dados de config mínimos para inicializar o componente TS
        /// </summary>
        /// <param name="codEstacao"></param>
        /// <returns>Dictionary<NomeParametro, Valor></returns>
        public Dictionary<string, string> RetornaDadosConfig(short codEstacao)
        {

            // Starts empty and is returned unchanged when a row is missing or an exception is
            // caught, so callers get an empty dictionary rather than null.
            var parametros = new Dictionary<string, string>();

            try
            {
                var config = Db.CONFIG.FirstOrDefault();
                var configNFCe = Db.CONFIGNFCE.AsNoTracking().FirstOrDefault();

                ServiceAbstractions.Services.Fiscal.NFConfigModels.NFConfigEstacao dadosConfigEstacao = null;
                // The station settings come from a new service instance built on Db's connection
                // string rather than from Db itself; a null or unsuccessful result leaves
                // dadosConfigEstacao null, which switches every station-derived key below to its
                // default.
                var result = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString)
                    .CriarNFConfigService().SelecionarConfigEstacao(codEstacao);

                if (result != null && result.Success)
                    dadosConfigEstacao = result.Model;

                // Both tables must have a row; otherwise no key is added at all, not even the
                // station ones.
                if (config != null && configNFCe != null)
                {
                    // The filled dictionary is assigned only after every value has been read, so
                    // an exception part-way leaves parametros empty. With no station result,
                    // NomeCertificado and both XML directories are "", ExibirDetalhesNFCe and
                    // QtdeCopiasNFCe are "1", and both margins are "0".
                    parametros = new Dictionary<string, string>()
                    {
                        { "NomeCertificado", dadosConfigEstacao?.Certificado ?? "" },
                        { "CNPJ", config.CNPJ.ToString() },
                        { "UF", config.UF.ToString() },
                        { "Ambiente", configNFCe.AMBIENTE.ToString() },
                        { "CscId", configNFCe.CSCID.ToString() },
                        { "CscToken", configNFCe.CSCTOKEN.ToString()},
                        { "DiretorioXmlDestinatarioNFCe", dadosConfigEstacao?.DiretorioXmlDestinatarioNFCe ?? ""},
                        { "DiretorioXmlDestinatarioNFe", dadosConfigEstacao?.DiretorioXmlDestinatarioNFe ?? ""},
                        { "ExibirDetalhesNFCe", dadosConfigEstacao?.ExibirDetalhesNFCe?? "1"},
                        { "ModeloImpressaoNFCe", dadosConfigEstacao?.ModeloImpressaoNFCe ?? ModeloImpressaoNFCe.Retrato},
                        { "HttpLibsRecursos", dadosConfigEstacao?.RecursosHttpLibs ?? RecursosHttpLibsNF.WininetSBB},
                        { "MargemTopoNFCe", dadosConfigEstacao?.MargemTopoNFCe ?? "0" },
                        { "MargemEsquerdaNFCe", dadosConfigEstacao?.MargemEsquerdaNFCe ?? "0"},
                        { "ExibirDescAcresItemNFCe", dadosConfigEstacao?.ExibirDescAcresItemNFCe ?? "0"},
                        { "ExibirQrCodeLateralNFCe", dadosConfigEstacao?.ExibirQrCodeLateralNFCe ?? "0"},
                        { "DiretorioLogoNFCe", dadosConfigEstacao?.DiretorioLogoNFCe ?? ""},
                        { "DiretorioLogoNFe", dadosConfigEstacao?.DiretorioLogoNFe ?? ""},
                        { "QtdeCopiasNFCe", dadosConfigEstacao?.QtdeCopiasNFCe ?? "1"},
                        { "DataVencimentoCertificado", dadosConfigEstacao?.DataVencimentoCertificado ?? ""},
                    };
                }
            }
            catch (Exception e)
            {
                string msg = "Ocorreu um erro ao retornar os dados de configurações fiscais componente TS." + Environment.NewLine + e.Message;
                // The failure is logged at info level and swallowed; the caller only sees the
                // empty dictionary.
                Logger?.WriteInfo(msg);
            }


            return parametros;
        }
    }
}

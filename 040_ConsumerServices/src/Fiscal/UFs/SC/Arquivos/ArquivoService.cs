/*
 * Base for the fixed-width SC fiscal files. It builds padded identification blocks for the store,
 * the developer and the system, and appends the closing EAD signature line. Subclasses create the
 * protected gerador writer, write their records through it, then call GerarEad last, since the
 * signature covers the file at the given path. Inicializar must run before RetornarIdentificacao,
 * because Inicializar is where the config service is created.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.TextFiles;
using Consumer.Services.Config;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Text;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos
{
    public class ArquivoService : ServiceContext
    {
        private ConfigService srvConfig;
        /// <summary>
        /// Assigned by a subclass's GerarArquivo before any record, GerarEad included, is written.
        /// </summary>
        protected GeradorArquivo gerador;

        /// <summary>
        /// {0} takes the record type: "EAD" gives "Registro(s) EAD gerado(s) com sucesso."
        /// </summary>
        protected string GeradoSucesso
        {
            get { return "Registro(s) {0} gerado(s) com sucesso."; }
        }

        protected string ArquivoGeradoSucesso
        {
            get { return "Arquivo gerado com sucesso."; }
        }
        
        public ArquivoService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }
        
        public ArquivoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            srvConfig = new ConfigService(Logger, Db);
        }

        /// <summary>
        /// All three registrations are reduced to digits. The CNPJ is zero-filled to 14, while IE
        /// and municipal registration are space-padded to 14; PadRight only adds, so more than 14
        /// digits stays longer. The name loses accents, is uppercased and goes through
        /// LadoEsquerdo(50) and PadRight(50).
        /// </summary>
        public T RetornarIdentificacao<T>() where T : IIdentificacaoEmpresa, new()
        {
            var config = srvConfig.Selecionar();
            var identificacao = new T
            {
                Cnpj = CALVONO.Common.Helper.RetornaNumerosApenas(config.CNPJ).PreencherComZerosEsquerda(14),
                InscricaoEstadual = CALVONO.Common.Helper.RetornaNumerosApenas(config.IE).PadRight(14),
                InscricaoMunicipal = CALVONO.Common.Helper.RetornaNumerosApenas(config.INSCRIMUNICIPAL).PadRight(14),
                RazaoSocial = CALVONO.Common.FormatacaoHelper.RemoverAcentos(config.RAZAOSOCIAL).ToUpper().LadoEsquerdo(50).PadRight(50),
            };
            return identificacao;
        }

        /// <summary>
        /// Same layout, fed from ResponsavelTecnicoService. Both registrations are always 14
        /// spaces, and the file trailers copy that blank IE.
        /// </summary>
        public T RetornarIdentificacaoDesenvolvedora<T>() where T : IIdentificacaoEmpresa, new()
        {
            var responsavel = ResponsavelTecnicoService.ObterIdentificacaoEmpresa();
            var identificacao = new T
            {
                Cnpj = CALVONO.Common.Helper.RetornaNumerosApenas(responsavel.Cnpj).PreencherComZerosEsquerda(14),
                InscricaoEstadual = new string(' ', 14),
                InscricaoMunicipal = new string(' ', 14),
                RazaoSocial = CALVONO.Common.FormatacaoHelper.RemoverAcentos(responsavel.RazaoSocial).ToUpper().LadoEsquerdo(50).PadRight(50),
            };
            return identificacao;
        }

        public T RetornarIdentificacaoSistema<T>(Version versao) where T : IIdentificacaoSistema, new()
        {
            var identificacaoEmpresa = ResponsavelTecnicoService.ObterIdentificacaoEmpresa();
            var identificacao = new T
            {
                Nome = CALVONO.Common.FormatacaoHelper.RemoverAcentos(identificacaoEmpresa.NomeComercial).ToUpper().LadoEsquerdo(50).PadRight(50),
                Versao = versao.ToString().LadoEsquerdo(10).PadRight(10)
            };
            return identificacao;
        }
        
        /// <summary>
        /// Hashes the file as it stands and appends one EAD line, so nothing written after this
        /// call is covered. A failed signature is returned before anything is written.
        /// </summary>
        protected ExecutionResponse GerarEad(string caminho)
        {
            ExecutionResponse response;
            var responseAssinatura = EadHelper.RetornarAssinatura(caminho);
            if (!responseAssinatura.Success)
            {
                return responseAssinatura;
            }

            var registroEad = new RegistroEad
            {
                AssinaturaDigital = responseAssinatura.Model.LadoEsquerdo(256)
            };
            var linha = new StringBuilder();
            linha.Append(RegistroEad.Tipo);
            linha.Append(registroEad.AssinaturaDigital);
            // 259 = 3 for "EAD" + 256 signature characters.
            response = gerador.EscreverLinha(linha.ToString(), 259);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse(true, string.Format(GeradoSucesso, RegistroEad.Tipo));                
            return response;
        }
    }
}

using System;
using System.Linq;
using System.Xml.Linq;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using MelvoLix;

namespace TS.Componente.Fiscal
{
    /// <summary>
    /// Serve para conter métodos e atributos comuns à classes relativas a
    /// serviços do componente fiscal 
    /// </summary>
    public abstract class ComponenteBase
    {
        protected ILogger Logger;

        public ComponenteBase(ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Registra o conteúdo da solicitação para fins de log no caso de erro
        /// </summary>
        /// <param name="origem"></param>
        /// <param name="autorizacao"></param>
        /// <param name="url"></param>
        /// <param name="dados"></param>
        protected void RegistrarSolicitacao(string origem, string autorizacao, string url, string dados)
        {
            var conteudoSolicitacao = new ConteudoSolicicaoEventArgs();

            conteudoSolicitacao.Origem = origem;
            conteudoSolicitacao.Url = url;
            conteudoSolicitacao.Autorizacao = autorizacao;
            conteudoSolicitacao.Dados = dados;

            try
            {
                if (Logger != null)
                {
                    Logger.WriteInfo("Origem: " + conteudoSolicitacao.Origem);
                    Logger.WriteInfo("Url: " + conteudoSolicitacao.Url);
                    Logger.WriteInfo("Autorizacao: " + (string.IsNullOrEmpty(conteudoSolicitacao.Autorizacao) ? "" : "***"));
                    Logger.WriteInfo("Dados: " + conteudoSolicitacao.Dados);
                }
            }
            catch (Exception)
            {
#if DEBUG
                throw;
#endif
            }
        }

        protected string RetornaNamespaceXmlNFCe(XDocument xmlNFCe)
        {
            var ns = xmlNFCe.Root?.GetDefaultNamespace();

            return ns?.NamespaceName ?? "http://www.portalfiscal.inf.br/nfe";
        }

        protected string RetornaChaveNF(string xmlNFCe)
        {
            string chave = "";

            XDocument docxmlNFCe = XDocument.Parse(xmlNFCe);

            XNamespace nameSpace = RetornaNamespaceXmlNFCe(docxmlNFCe);

            XElement infNFE = docxmlNFCe.Descendants(nameSpace + "infNFe").FirstOrDefault();

            if (infNFE != null && infNFE.Attribute("Id") != null)
            {
                chave = CALVONO.Common.Helper.RetornaNumerosApenas(infNFE.Attribute("Id").Value);
            }

            return chave;
        }

        protected string[] RetornaCodigoStatusSefaz(string retornoSefaz)
        {
            var lista = new[] { "", "" };

            var doc = XDocument.Parse(retornoSefaz);

            foreach (XElement el in doc.Descendants())
            {
                if (el.Name.LocalName == "cStat")
                {
                    lista[0] = el.Value;
                }
                if (el.Name.LocalName == "xMotivo")
                {
                    lista[1] = el.Value;
                }
            }
            return lista;
        }

        protected string EncontrarArquivoMaisRecente(string diretorio, string chave)
        {
            if (!System.IO.Directory.Exists(diretorio))
            {
                return null;
            }

            return System.IO.Directory.GetFiles(diretorio, "*" + chave + "*")
                .Select(f => new System.IO.FileInfo(f))
                .OrderByDescending(f => f.LastWriteTime)
                .ToList()
                .FirstOrDefault()?.FullName;
        }

        /// <summary>
        /// Verifica se a UF requer o envio do grupo de responsável técnico (ZD)
        /// </summary>
        /// <param name="uf">Sigla da UF</param>
        /// <param name="ambiente">Ambiente da nota (Produção/Homologação)</param>
        /// <returns>True se requer o envio do grupo ZD, False caso contrário</returns>
        protected bool InformarDadosResponsavelTecnico(string uf, TiposAmbiente ambiente)
        {
            var ufInfo = ResponsavelTecnicoService.VerificarObrigatoriedadeResponsavel(uf);
            
            if (ufInfo == null || ufInfo.RequerGrupoZD == false)
            {
                return false;
            }

            // Se for somente homologação e o ambiente não for homologação, não envia
            if (ambiente == TiposAmbiente.Producao && ufInfo.SomenteHomologacao)
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Checks at startup whether the NFC-e and NF-e fiscal COM components are present on disk, and
 * creates each one's COM objects once so they can be shared through static fields.
 * ComponenteFiscalHelper.Inicializar runs the NFC-e check and then the NF-e check, and calls a
 * component's own Inicializar only when its check passes. Each component class keeps a static flag
 * that is set only after every creation step succeeds. Repeated calls therefore return early,
 * while a failed attempt leaves the flag false so a later call tries again. Errors are written to
 * the logger rather than thrown.
 */
using Consumer.Common;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using System;
using System.IO;
using NFeDataSetX;
using NFeX;
using NFCeDataSetX;
using NFCeX;
using System.Runtime.InteropServices;

namespace TS.Componente.Fiscal
{
    public static class ComponenteFiscalHelper
    {
        /// <summary>
        /// True means the component's files were found, not that its COM object was created;
        /// NFCeInicializado and NFeInicializado report that.
        /// </summary>
        public static bool componenteFiscalNFCeInstalado = false;
        public static bool componenteFiscalNFeInstalado = false;

        public static void Inicializar(ILogger logger, string cnpjConsumer)
        {
            // An exception from the file-system checks lands here, is logged and swallowed, so
            // startup goes on; one thrown during the NFC-e check also skips the NF-e check.
            try
            {
                componenteFiscalNFCeInstalado = VerificaComponenteNFCeInstalado();
                if (componenteFiscalNFCeInstalado)
                {
                    ComponenteFiscalNFCeTS.Inicializar(logger);
                }

                componenteFiscalNFeInstalado = VerificaComponenteNFeInstalado();
                if (componenteFiscalNFeInstalado)
                {
                    ComponenteFiscalNFeTS.Inicializar(logger, cnpjConsumer);
                }
            }
            catch (Exception ex)
            {
                var msg = $"Ocorreu um erro ao verificar instalação e tentar instanciar os componentes fiscais TS.{Environment.NewLine}{ex.Message}";

                logger?.WriteError(msg);
            }
        }

        /// <summary>
        /// Three checks in order: the folder exists, it holds at least one file directly inside it
        /// (Directory.GetFiles does not search subfolders here), and the DLL file exists. A folder
        /// that has only subfolders counts as not installed.
        /// </summary>
        public static bool VerificaComponenteNFCeInstalado()
        {
            if (!Directory.Exists(PathHelper.CaminhoInstalacaoComponenteFiscalNFCe))
            {
                return false;
            }

            if (Directory.GetFiles(PathHelper.CaminhoInstalacaoComponenteFiscalNFCe).Length == 0)
            {
                return false;
            }

            if (!File.Exists(PathHelper.CaminhoDllComponenteFiscalNFCe))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same three checks as the NFC-e version, using the NF-e folder and DLL paths.
        /// </summary>
        public static bool VerificaComponenteNFeInstalado()
        {
            if (!Directory.Exists(PathHelper.CaminhoInstalacaoComponenteFiscalNFe))
            {
                return false;
            }

            if (Directory.GetFiles(PathHelper.CaminhoInstalacaoComponenteFiscalNFe).Length == 0)
            {
                return false;
            }

            if (!File.Exists(PathHelper.CaminhoDllComponenteFiscalNFe))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Helper para métodos comuns do componente fiscal NFCe
    /// Implementa um singleton do objeto nfce. Apenas uma instância é criada/inicializada e está disponível para todo o sistema.
    /// </summary>
    public static class ComponenteFiscalNFCeTS
    {
        public static bool NFCeInicializado = false;
        public static string versaoComponenteNFCe = "";
        /// <summary>
        /// These objects are shared by the whole system and stay null until Inicializar gets past
        /// their creation.
        /// </summary>
        public static spdNFCeX NFCe;
        public static spdNFCeDataSetX NFCeDataSet;

        public static void Inicializar(ILogger logger)
        {
            try
            {
                // Makes repeated calls do nothing once a previous call has succeeded.
                if (NFCeInicializado)
                {
                    return;
                }

                if (logger != null)
                {
                    logger.WriteInfo("Instanciando o componente NFCe");
                }

                // Creates the objects from their registered COM class IDs; if a class is not
                // registered, CreateInstance throws and the catch below logs it.
                NFCe = (spdNFCeX)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("58465503-4991-4578-8478-FF7A6CBAA8CE")));
                NFCeDataSet = (spdNFCeDataSetX)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("550698D9-F739-4501-95B8-14B8A5C87C7E")));

                var certificadosDisponiveis = NFCe.ListarCertificados("|").Split(new[] { '|' });

                // The flag is set only after this line, so if ListarCertificados or Versao throws,
                // NFCe is already assigned but the flag stays false, and the next call creates new
                // objects.
                versaoComponenteNFCe = NFCe.Versao;

                NFCeInicializado = true;
            }
            catch (Exception ex)
            {
                var msg = $"Ocorreu um erro ao tentar instanciar o componente fiscal NFCe.{Environment.NewLine}{ex.Message}";

                logger?.WriteError(msg);
            }
        }
    }

    /// <summary>
    /// Helper para métodos comuns do componente fiscal NFe
    /// Implementa um singleton do objeto nfe. Apenas uma instância é criada/inicializada e está disponível para todo o sistema.
    /// </summary>
    public static class ComponenteFiscalNFeTS
    {
        public static bool NFeInicializado = false;
        public static string versaoComponenteNFe = "";
        public static spdNFeX NFe;
        public static spdNFeDataSetX NFeDataSet;

        /// <summary>
        /// Works the same way as the NFC-e version, but it also registers the software house under
        /// cnpjConsumer before reading the version. If that call throws, NFe and NFeDataSet are
        /// left assigned while NFeInicializado stays false.
        /// </summary>
        public static void Inicializar(ILogger logger, string cnpjConsumer)
        {
            try
            {
                if (NFeInicializado)
                {
                    return;
                }

                if (logger != null)
                {
                    logger.WriteInfo("Instanciando o componente NFe");
                }

                NFe = (spdNFeX)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("443DDDD3-7E78-44C6-865C-7984C9D2B08A")));
                NFeDataSet = (spdNFeDataSetX)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("CFDDD15C-C6AD-4396-9ED9-1245D1A0F52A")));

                NFe.ConfigurarSoftwareHouse(cnpjConsumer, "<SOFTWARE_HOUSE_TOKEN>");

                versaoComponenteNFe = NFe.Versao;

                NFeInicializado = true;
            }
            catch (Exception ex)
            {
                var msg = $"Ocorreu um erro ao tentar instanciar o componente fiscal NFe.{Environment.NewLine}{ex.Message}";

                logger?.WriteError(msg);
            }
        }
    }
}

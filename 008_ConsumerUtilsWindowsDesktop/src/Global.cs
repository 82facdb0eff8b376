/*
 * Produces three machine identifiers: the disk volume serial, the processor ID and a primary MAC
 * address. Each is saved encrypted in a hidden file, named by a one-letter constant under
 * AppDataFolder, so a value survives when the live hardware query fails. For disk and CPU the live
 * query comes first and the file is the fallback; for the MAC address the file is read first. When
 * neither source yields a value, a random GUID is used. Any value not read from the file is
 * written back, so later calls return the same identifier. GetMachineInfo calls the three in order
 * and throws on the first failure.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Common;
using CALVONO.Common;
using System;
using System.IO;
using System.Threading;
using CALVONO.Gestor.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Utils.WindowsDesktop
{
    /// <summary>
    /// Classe para métodos globais
    /// </summary>
    public class Global
    {
        /// <summary>
        /// File names relative to AppDataFolder. They are also the codes that
        /// GetMensagemDetalheInternal maps to hardware names.
        /// </summary>
        private const string ARQUIVO_HD = "h";
        private const string ARQUIVO_CPU = "c";
        private const string ARQUIVO_MACADDRESS = "m";

        /// <summary>
        /// May be null. Every use goes through the null-conditional operator, so a Global without a
        /// logger works silently.
        /// </summary>
        private ILogger logger;
        /// <summary>
        /// Read on every file operation, so a change applies from the next call. It must name an
        /// existing folder for writes to succeed.
        /// </summary>
        public string AppDataFolder { get; set; }

        public Global(ILogger logger, string appDataFolder)
        {
            this.logger = logger;
            this.AppDataFolder = appDataFolder;
        }

        /// <summary>
        /// Função antiga: 
        /// Global.SerialHD
        /// Global.SerialCPU
        /// Global.MacAdress
        /// </summary>
        /// <param name="tipoHardware"></param>
        /// <returns></returns>
        private static string GetMensagemDetalheInternal(string tipoHardware)
        {
            // tipoHardware => SerialHD/SerialCPU/MacAddress

            string msgHardware = "?";
            // Maps a file code to a hardware description. Any other value keeps "?".
            if (tipoHardware == ARQUIVO_HD)
                msgHardware = "da unidade de armazenamento";
            else if (tipoHardware == ARQUIVO_CPU)
                msgHardware = "da unidade de processamento";
            else if (tipoHardware == ARQUIVO_MACADDRESS)
                msgHardware = "da placa de rede";

            // Multi-line user-facing text, with lines joined by Environment.NewLine.
            return "Erro de WMI: Não foi possível detectar a identificação física " + msgHardware + " do computador. Por favor, tente reiniciar o Windows." + Environment.NewLine +

                "Caso essa mensagem persista, pode ser necessário restaurar ou reinstalar o Windows para correção." + Environment.NewLine +
                "É recomendada a análise por um técnico de informática local." + Environment.NewLine +
                "O sistema pode não funcionar como esperado enquanto esse erro estiver ocorrendo no Windows. ";
        }

        /// <summary>
        /// Função antiga: 
        /// Global.SerialHD
        /// Global.SerialCPU
        /// Global.MacAdress
        /// </summary>
        /// <param name="tipoHardware"></param>
        /// <returns></returns>
        private string LerArquivoTextoWmi(string tipoHardware)
        {
            // Stays null when the file is missing or when reading or decrypting throws, because
            // both catch blocks only log.
            string resultado = null;

            // Plain concatenation: "C:\Data" with ARQUIVO_HD gives "C:\Data\h".
            string fileWmi = AppDataFolder + "\\" + tipoHardware;
            if (!File.Exists(fileWmi))
                return resultado;

            try
            {
                string txt;
                // Reads only the first line, matching the single WriteLine in
                // GravarArquivoTextoWmi.
                using (StreamReader quote = new StreamReader(fileWmi))
                    txt = quote.ReadLine();

                // Built with the same arguments that GravarArquivoTextoWmi uses to encrypt. Both
                // must change together, or stored values cannot be read back.
                resultado = new CryptoLegado("CHANGEME", SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita).Desencriptar(txt);
            }
            catch (FormatException ex)
            {
                logger?.WriteException(ex);
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }
            return resultado;
        }

        /// <summary>
        /// Função antiga: 
        /// Global.SerialHD
        /// Global.SerialCPU
        /// Global.MacAdress
        /// </summary>
        /// <param name="tipoHardware"></param>
        /// <param name="identificacao"></param>
        /// <returns></returns>
        private bool GravarArquivoTextoWmi(string tipoHardware, string identificacao)
        {
            // Returns false when the folder is missing, when encryption yields nothing, or when
            // all three write attempts fail.
            bool retorno = false;

            // The folder is never created here. A missing folder makes the callers turn the false
            // result into a RuleValidationException.
            if (!Directory.Exists(AppDataFolder))
            {
                logger?.WriteAlert("Diretório inexistente: " + AppDataFolder);
                return retorno;
            }

            string fileWmi = AppDataFolder + "\\" + tipoHardware;

            try
            {
                // The old file is marked hidden, and on Windows, opening an existing hidden file
                // with overwrite semantics is refused. Deleting first lets the new write succeed.
                // A failed delete is only logged, and the write is still tried.
                if (File.Exists(fileWmi))
                    File.Delete(fileWmi);
            }
            catch (IOException ex)
            {
                logger?.WriteException(ex);
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

            try
            {
                string id = new CryptoLegado("CHANGEME", SecurityKeys.K2, SecurityKeys.K3, SecurityKeys.DelimitadorEsquerda, SecurityKeys.DelimitadorDireita).Encriptar(identificacao);
                // The generic Exception is caught by the outer handler below, so the method
                // returns false.
                if (string.IsNullOrEmpty(id))
                    throw new Exception("Não foi possível gravar a identificação do hardware '" + tipoHardware + "': " + identificacao);

                // No windows 10 - o 1o x ocorre um erro: O arquivo ou pasta está sendo acessado por outro processo
                int i = 0;
                // Makes up to three attempts, pausing 5 s before the second and third. Only an
                // IOException counts as a failed attempt. Any other exception leaves the loop
                // through the outer catch. If all three fail, about 10 s pass and the method
                // returns false.
                do
                {
                    if (i >= 3)
                        break;

                    if (i > 0)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(5));
                    }

                    try
                    {
                        // The false argument overwrites any content still present.
                        using (StreamWriter quote = new StreamWriter(fileWmi, false))
                        {
                            quote.WriteLine(id);
                            quote.Close();
                        }

                        // Hiding the file is why the next rewrite needs the delete above.
                        File.SetAttributes(fileWmi, FileAttributes.Hidden);
                        retorno = true;
                    }
                    catch (IOException ex)
                    {
                        logger?.WriteException(ex);
                        i++;
                    }

                } while (retorno == false);
            }
            catch (Exception e)
            {
                logger?.WriteException(e);
            }

            return retorno;
        }

        /// <summary>
        /// Função antiga: 
        /// Global.SerialHD
        /// Global.SerialCPU
        /// Global.MacAdress
        /// </summary>
        /// <param name="tipoHardware"></param>
        /// <returns></returns>
        private bool RemoverArquivoTextoWmi(string tipoHardware)
        {
            // Returns false at once when the file is absent, so callers log that the removal
            // failed.
            bool retorno = false;

            string fileWmi = AppDataFolder + "\\" + tipoHardware;

            if (!File.Exists(fileWmi))
            {
                logger?.WriteAlert("Arquivo inexistente: " + fileWmi);
                return retorno;
            }

            // No windows 10 - o 1o x ocorre um erro: O arquivo ou pasta está sendo acessado por outro processo
            int i = 0;
            // Makes up to three delete attempts, with a 5 s sleep after every attempt, including a
            // successful one, and another 5 s before each retry. Success on the first try takes
            // about 5 s. Three IOException failures take about 25 s, then the method returns
            // false.
            do
            {
                if (i >= 3)
                    break;

                if (i > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(5));
                }

                try
                {
                    File.Delete(fileWmi);
                    logger?.WriteAlert("Remoção do arquivo '" + fileWmi + "'");
                    retorno = true;
                }
                catch (IOException ex)
                {
                    logger?.WriteException(ex);
                    i++;
                }

                // Aguardar para pode tentar remover
                Thread.Sleep(TimeSpan.FromSeconds(5));

            } while (retorno == false);

            return retorno;
        }
        
        /// <summary>
        /// Função antiga: ManagementSoftWare.GetSerialHD(tipoBusca);
        /// </summary>
        /// <returns></returns>
        public SingleResponse<string> ObterGravarSerialHD()
        {
            SingleResponse<string> response;
            string ident = string.Empty;
            // Starts true and is cleared only when the value came from the file, so a stored value
            // is not rewritten.
            bool gravarSerial = true;

            try
            {
                // A WMI failure is logged and treated the same as an empty serial.
                ident = HardwareManagement.GetSerialHD();
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

            if (string.IsNullOrEmpty(ident))
            {
                // Buscar o valor gravado no disco
                try
                {
                    // With no stored value, a new GUID is generated. It is written below, so later
                    // calls get the same GUID back from the file while WMI keeps failing.
                    ident = LerArquivoTextoWmi(ARQUIVO_HD);
                    if (string.IsNullOrEmpty(ident))
                        ident = Guid.NewGuid().ToString();
                    else
                        gravarSerial = false;
                }
                catch (Exception ex)
                {
                    // Caso o retorno venha dando erro
                    logger?.WriteException(ex);

                    // Runs only when reading throws. The bad file is removed so that a fresh value
                    // can be stored.
                    if (!RemoverArquivoTextoWmi(ARQUIVO_HD))
                    {
                        logger?.WriteAlert("Não foi possível remover o arquivo: " + ARQUIVO_HD);
                    }
                }
            }

            try
            {
                // Any RuleValidationException becomes a failed response carrying its message,
                // rather than an exception.
                if (string.IsNullOrEmpty(ident))
                    throw new RuleValidationException("Serial HD vazio!");

                if (gravarSerial)
                {
                    // A value obtained live is rewritten on every call, so the file always holds
                    // the latest WMI serial.
                    if (!GravarArquivoTextoWmi(ARQUIVO_HD, ident))
                        throw new RuleValidationException("Não foi possível gravar o arquivo: " + ARQUIVO_HD);
                }

                response = new SingleResponse<string>(ident);
            }
            catch (RuleValidationException ex)
            {
                logger?.WriteError(ex.Message);
                response = new SingleResponse<string>(false, ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Função antiga: ManagementSoftWare.GetSerialCPU(tipoBusca);
        /// </summary>
        /// <returns></returns>
        public SingleResponse<string> ObterGravarSerialCPU()
        {
            SingleResponse<string> response;
            string ident = string.Empty;
            bool gravarSerial = true;

            try
            {
                // Same flow as ObterGravarSerialHD: the live processor ID first, then the stored
                // file, then a new GUID.
                ident = HardwareManagement.GetSerialCPUInternal();
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
            }

            if (string.IsNullOrEmpty(ident))
            {
                // Buscar o valor gravado no disco
                try
                {
                    ident = LerArquivoTextoWmi(ARQUIVO_CPU);
                    if (string.IsNullOrEmpty(ident))
                        ident = Guid.NewGuid().ToString();
                    else
                        gravarSerial = false;
                }
                catch (Exception ex)
                {
                    // Caso o retorno venha dando erro
                    logger?.WriteException(ex);

                    if (!RemoverArquivoTextoWmi(ARQUIVO_CPU))
                    {
                        logger?.WriteAlert("Não foi possível remover o arquivo: " + ARQUIVO_CPU);
                    }
                }
            }

            try
            {
                if (string.IsNullOrEmpty(ident))
                    throw new RuleValidationException("Serial CPU vazio!");

                if (gravarSerial)
                {
                    // A write failure here becomes a failed response, which makes GetMachineInfo
                    // throw.
                    if (!GravarArquivoTextoWmi(ARQUIVO_CPU, ident))
                        throw new RuleValidationException("Não foi possível gravar o arquivo: " + ARQUIVO_CPU);
                }

                response = new SingleResponse<string>(ident);
            }
            catch (RuleValidationException ex)
            {
                logger?.WriteError(ex.Message);
                response = new SingleResponse<string>(false, ex.Message);
            }

            return response;
        }
        
        /// <summary>
        /// Função antiga: ManagementSoftWare.GetMacAddressPrincipal(tipoBusca);
        /// </summary>
        /// <returns></returns>
        public SingleResponse<string> ObterGravarMacAddress()
        {
            SingleResponse<string> response;
            string ident = string.Empty;
            bool gravarSerial = true;

            // Buscar o valor gravado no disco
            try
            {
                // The order is reversed from disk and CPU. Once a MAC is stored, it wins even if
                // the network adapters change.
                ident = LerArquivoTextoWmi(ARQUIVO_MACADDRESS);
            }
            catch (Exception ex)
            {
                // Caso o retorno venha dando erro
                logger?.WriteException(ex);

                if (!RemoverArquivoTextoWmi(ARQUIVO_MACADDRESS))
                {
                    logger?.WriteAlert("Não foi possível remover o arquivo: " + ARQUIVO_MACADDRESS);
                }
            }

            if (string.IsNullOrEmpty(ident))
            {
                try
                {
                    // The live query runs only when no stored value exists. Its result, or a GUID
                    // if it is empty, is then written to the file.
                    ident = HardwareManagement.GetMacAddressPrincipal();
                }
                catch (Exception ex)
                {
                    logger?.WriteException(ex);
                }

                if (string.IsNullOrEmpty(ident))
                {
                    ident = Guid.NewGuid().ToString();
                    logger?.WriteAlert("Não foi possível obter os detalhes do MAC Adress. Foi criado o GUID: " + ident);
                }
            }
            else
                gravarSerial = false;

            try
            {
                // In practice this guard rarely fires, because the GUID fallback above fills any
                // empty value.
                if (string.IsNullOrEmpty(ident))
                    throw new RuleValidationException("MAC Address vazio!");

                if (gravarSerial)
                {
                    if (!GravarArquivoTextoWmi(ARQUIVO_MACADDRESS, ident))
                        throw new RuleValidationException("Não foi possível gravar o arquivo: " + ARQUIVO_MACADDRESS);
                }

                response = new SingleResponse<string>(ident);
            }
            catch (RuleValidationException ex)
            {
                logger?.WriteError(ex.Message);
                response = new SingleResponse<string>(false, ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Buscar as informações do Disco Rígido (HD), Processador (CPU) e Endereço de Rede (MAC Address) do computador
        /// </summary>
        /// <returns></returns>
        public MachineInfo GetMachineInfo()
        {
            // Collects HD, then CPU, then MAC. ThrowWhenFalse stops at the first failed response,
            // so later identifiers are not fetched or written.
            MachineInfo machine = new MachineInfo();

            var response = this.ObterGravarSerialHD();
            response.ThrowWhenFalse();
            machine.SerialHD = response.Model;

            response = this.ObterGravarSerialCPU();
            response.ThrowWhenFalse();
            machine.SerialCPU = response.Model;

            response = this.ObterGravarMacAddress();
            response.ThrowWhenFalse();
            machine.MacAddress = response.Model;

            // Logs an alert with the three values joined by hyphens when any of them is empty.
            if (string.IsNullOrEmpty(machine.SerialHD) || string.IsNullOrEmpty(machine.SerialCPU) || string.IsNullOrEmpty(machine.MacAddress))
                logger?.WriteAlert("MachineInfo: " + machine.SerialHD + "-" + machine.SerialCPU + "-" + machine.MacAddress);

            return machine;
        }
    }

    /// <summary>
    /// Plain holder for the three identifiers that GetMachineInfo fills.
    /// </summary>
    public class MachineInfo
    {
        public string SerialHD { get; set; }
        public string SerialCPU { get; set; }
        public string MacAddress { get; set; }
    }
}

/*
 * Centralizes the file system locations the application reads and writes. Most entries derive from
 * AppDataFolder, the per-user local application data folder plus a fixed vendor subfolder, and
 * chain through Path.Combine or plain concatenation, e.g. LogFolderFiscalNFCe resolves to
 * AppDataFolder\Logs\Fiscal\LogsNFCe. Others are fixed absolute paths on drive C, and a few depend
 * on whether a debugger is attached or on process or OS bitness. Getters recompute on every read;
 * only ProgramFilesx86 is computed once, and only InternalBackupValidationFolder and
 * TotemValidationFolder create directories.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Consumer.Common
{
    public class PathHelper
    {
        /// <summary>
        /// A static field, expanded once when the type is first used, unlike the ProgramFiles
        /// getter.
        /// </summary>
        public static string ProgramFilesx86 =
            Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%");

        public static string ProgramFiles
        {
            get
            {
                // ProgramW6432 names the 64-bit Program Files folder whatever the process bitness;
                // if the variable is undefined, its text comes back unexpanded.
                return Environment.ExpandEnvironmentVariables("%ProgramW6432%");
            }
        }
        /// <summary>
        /// Caminho do executável.
        /// </summary>
        public static string AppFolder
        {
            // The process working directory, which can change at run time and need not be the
            // executable folder.
            get { return Environment.CurrentDirectory; }
        }

        public static string AppDataFolder
        {
            get
            {
                // Concatenated with a leading backslash instead of Path.Combine; the result has no
                // trailing separator, so the concatenations below add their own backslash.
                return Environment
                        .GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                        + @"\CALVONO Tecnologia\CreateInstall";
            }
        }

        public static string PastaBackupsUpdate
        {
            get
            {
                // Sits next to ValTmp under the same Bkps folder used by
                // InternalBackupValidationFolder.
                return Path.Combine(AppDataFolder, "Bkps", "Updates");
            }
        }

        // LOGS
        public static string LogFolder
        {
            get
            {
                return Path.Combine(AppDataFolder, "Logs");
            }
        }

        public static string LogFolderFiscal
        {
            get
            {
                return Path.Combine(LogFolder, "Fiscal");
            }
        }

        public static string AutomaticBackupFolder
        {
            get
            {
                // Unlike the AppData entries, this lives under the user's Documents folder and
                // ends with a separator.
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                        + @"\Consumer\backups_automaticos\";
            }
        }

        // BD
        public static string ArquivoBD
        {
            get
            {
                return AppDataFolder + @"\CONSUMER.FDB";
            }
        }

        public static string ArquivoConfigServidor
        {
            get
            {
                return AppDataFolder + @"\version";
            }
        }

        public static string ArquivoConfigCliente
        {
            get
            {
                return AppDataFolder + @"\fbconfig";
            }
        }

        public static string InternalBackupValidationFolder()
        {
            // CreateDirectory builds missing parents too, so Bkps appears if needed; the folder is
            // ensured on each call before the path is returned.
            var path = Path.Combine(AppDataFolder, "Bkps", "ValTmp");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static string PastaArquivos
        {
            get
            {
                // On 32-bit Windows this special folder is the only Program Files folder. The
                // trailing separator does not disturb the Path.Combine calls that use this value.
                return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)
                + @"\CALVONO Tecnologia\Consumer\Arquivos\";
            }
        }

        /// <summary>
        /// Pasta dos arquivos temporários do processador de audio.
        /// <para>Fica na pasta: C:\Users\admin\AppData\Local\CALVONO Tecnologia\CreateInstall\Audio</para>
        /// </summary>
        public static string PastaProcessadorAudio
        {
            get
            {
                return Path.Combine(AppDataFolder, "Audio");
            }
        }

        public static string PathInstaladorFirebird
        {
            get
            {
                string path = @"C:\Projetos\Consumer-Git\PDV\WindowsApp.InstaladorFirebird\bin\Debug";
                // Without a debugger the installer is taken from PastaArquivos; with one, from a
                // fixed local build output folder.
                if(!Debugger.IsAttached)
                {
                    path = PastaArquivos;
                }
                return Path.Combine(path, "WindowsApp.InstaladorFirebird.exe");
            }
        }

        public static string CaminhoFotosMobile
        {
            // Shares the fixed site root with FbConfigMobile.Path; FotoPadraoProduto is 0.png
            // inside it.
            get { return @"C:\Sites\ComandaMobile\Content\Images\Cardapio"; }
        }

        public static string FotoPadraoProduto
        {
            get { return Path.Combine(CaminhoFotosMobile, "0.png"); }
        }

        public static string CaminhoLogosDeliveryCustom
        {
            get { return Path.Combine(AppDataFolder, "dclogo"); }
        }

        public static string CaminhoTotem
        {
            get { return @"C:\Sites\Totem"; }
        }

        public static string CaminhoFotosTotem
        {
            get { return @"C:\Sites\Totem\images\showing"; }
        }
        public static string CaminhoFotosSlidersTotem
        {
            get { return @"C:\Sites\Totem\images\showing\slides"; }
        }

        public static void TotemValidationFolder()
        {
            // Parent folders are handled first, and each check skips folders that already exist,
            // so repeated calls change nothing.
            var p = CaminhoTotem;
            if (!Directory.Exists(p))
            {
                Directory.CreateDirectory(p);
            }

            p = CaminhoFotosTotem;
            if (!Directory.Exists(p))
            {
                Directory.CreateDirectory(p);
            }

            p = CaminhoFotosSlidersTotem;
            if (!Directory.Exists(p))
            {
                Directory.CreateDirectory(p);
            }
        }

        /// <summary>
        /// Caminho do arquivo de configuração da balança.
        /// </summary>
        public static string ArquivoIniBalancaACBr
        {
            get { return AppDataFolder + @"\ACBrLib.ini"; }
        }
        /// <summary>
        /// Caminho do arquivo de log da balança.
        /// </summary>
        public static string ArquivoLogBalancaACBr
        {
            get { return AppDataFolder + @"\ACBrBal.log.txt"; }
        }

        public static string CaminhoInstalacaoComponenteFiscalNFCe
        {
            get
            {
                // Fixed install locations for the fiscal components, independent of the
                // ProgramFiles properties above.
                return $@"C:\Program Files\TecnoSpeed\NFCe";
            }
        }

        public static string CaminhoDllComponenteFiscalNFCe
        {
            get
            {
                return @"C:\Windows\System32\NFCeX.ocx";
            }
        }

        public static string CaminhoInstalacaoComponenteFiscalNFe
        {
            get
            {
                return $@"C:\Program Files\TecnoSpeed\NFe";
            }
        }

        public static string CaminhoDllComponenteFiscalNFe
        {
            get
            {
                return @"C:\Windows\System32\NFeX.dll";
            }
        }

        // TEF Elgin
        public static string CaminhoInstalacaoTefHubElgin
        {
            get { return @"C:\Elgin\TEF"; }
        }

        public static string ObterCaminhoApp()
        {
            var caminhoApp = AppContext.BaseDirectory;
            // With a debugger attached the installed folder replaces the build output: a 64-bit
            // process gets ProgramFiles, a 32-bit one ProgramFilesx86.
            if (Debugger.IsAttached)
            {
                caminhoApp = System.IO.Path.Combine(Environment.Is64BitProcess ? ProgramFiles : ProgramFilesx86, @"CALVONO Tecnologia\Consumer\Arquivos");
            }
            return caminhoApp;
        }

        public static string ObterCaminhoApp32()
        {
            var caminhoApp = AppContext.BaseDirectory;
            if (Debugger.IsAttached)
            {
                // Chooses by OS bitness instead: on 64-bit Windows the x86 folder is used even
                // from a 64-bit process.
                caminhoApp = System.IO.Path.Combine(Environment.Is64BitOperatingSystem ? ProgramFilesx86 : ProgramFiles, @"CALVONO Tecnologia\Consumer\Arquivos");
            }
            return caminhoApp;
        }

        /// <summary>
        /// Nest under LogFolderFiscal, e.g. LogsNFe sits in AppDataFolder\Logs\Fiscal.
        /// </summary>
        public static string LogFolderFiscalNFCe => Path.Combine(LogFolderFiscal, "LogsNFCe");
        public static string LogFolderFiscalNFe => Path.Combine(LogFolderFiscal, "LogsNFe");

        // Caminho do XML NFCe
        public static string XMLDestinatarioNFCeFolder => Path.Combine(AppDataFolder, "XMLDestinatarioNFCe");
        public static string XMLDestinatarioNFeFolder => Path.Combine(AppDataFolder, "XMLDestinatarioNFe");
        /// <summary>
        /// Sibling of the XML recipient folders, directly under AppDataFolder.
        /// </summary>
        public static string FolderXmlNF => Path.Combine(AppDataFolder, "NF_XML");

    }
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ManutencaoBDServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ManutencaoBDServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.ManutencaoBDServiceRes", typeof(ManutencaoBDServiceRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ArquivoEstaSincronizado {
            get {
                return ResourceManager.GetString("ArquivoEstaSincronizado", resourceCulture);
            }
        }

        public static string BackupNaoSincronizado {
            get {
                return ResourceManager.GetString("BackupNaoSincronizado", resourceCulture);
            }
        }

        public static string ConfiguracoesBackupAtualizadasComSucesso {
            get {
                return ResourceManager.GetString("ConfiguracoesBackupAtualizadasComSucesso", resourceCulture);
            }
        }

        public static string DataUltimoBackupSucessoNula {
            get {
                return ResourceManager.GetString("DataUltimoBackupSucessoNula", resourceCulture);
            }
        }

        public static string ErroAoSalvarConfiguracoesBackup {
            get {
                return ResourceManager.GetString("ErroAoSalvarConfiguracoesBackup", resourceCulture);
            }
        }

        public static string ErroAoSalvarDadosSincronizacaoBackup {
            get {
                return ResourceManager.GetString("ErroAoSalvarDadosSincronizacaoBackup", resourceCulture);
            }
        }

        public static string ErroExcluirHistorico {
            get {
                return ResourceManager.GetString("ErroExcluirHistorico", resourceCulture);
            }
        }

        public static string ErroManipulacaoArquivos {
            get {
                return ResourceManager.GetString("ErroManipulacaoArquivos", resourceCulture);
            }
        }

        public static string ErroRemoverRegistrosHistorico {
            get {
                return ResourceManager.GetString("ErroRemoverRegistrosHistorico", resourceCulture);
            }
        }

        public static string ExistemProblemasNaExecucaoBackup {
            get {
                return ResourceManager.GetString("ExistemProblemasNaExecucaoBackup", resourceCulture);
            }
        }

        public static string MsgDataHoraUltimoBackup {
            get {
                return ResourceManager.GetString("MsgDataHoraUltimoBackup", resourceCulture);
            }
        }

        public static string MsgNenhumaSincronizacao {
            get {
                return ResourceManager.GetString("MsgNenhumaSincronizacao", resourceCulture);
            }
        }

        public static string MsgResultadoUltimaTentativa {
            get {
                return ResourceManager.GetString("MsgResultadoUltimaTentativa", resourceCulture);
            }
        }

        public static string MsgSincronizacoes {
            get {
                return ResourceManager.GetString("MsgSincronizacoes", resourceCulture);
            }
        }

        public static string MsgUltimaMensagemRetorno {
            get {
                return ResourceManager.GetString("MsgUltimaMensagemRetorno", resourceCulture);
            }
        }

        public static string MsgUltimoArquivoSincronizado {
            get {
                return ResourceManager.GetString("MsgUltimoArquivoSincronizado", resourceCulture);
            }
        }

        public static string MsgUltimoBackupRealizado {
            get {
                return ResourceManager.GetString("MsgUltimoBackupRealizado", resourceCulture);
            }
        }

        public static string NaoExisteRegistroUltimaTentativaBackup {
            get {
                return ResourceManager.GetString("NaoExisteRegistroUltimaTentativaBackup", resourceCulture);
            }
        }

        public static string NenhumBackupFoiSincronizado {
            get {
                return ResourceManager.GetString("NenhumBackupFoiSincronizado", resourceCulture);
            }
        }

        public static string OcorreramErrosDesdeOUltimoBackup {
            get {
                return ResourceManager.GetString("OcorreramErrosDesdeOUltimoBackup", resourceCulture);
            }
        }

        public static string UltimaTentativaRealizacaoBackup {
            get {
                return ResourceManager.GetString("UltimaTentativaRealizacaoBackup", resourceCulture);
            }
        }

        public static string UltimoArquivoSincronizado {
            get {
                return ResourceManager.GetString("UltimoArquivoSincronizado", resourceCulture);
            }
        }

        public static string UltimosArquivosBackupExcluidos {
            get {
                return ResourceManager.GetString("UltimosArquivosBackupExcluidos", resourceCulture);
            }
        }
    }
}

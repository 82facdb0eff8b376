using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.ComponentModel;

namespace Consumer.Resources.Work {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class BackupUtilsRes {

        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal BackupUtilsRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Work.BackupUtilsRes", typeof(BackupUtilsRes).Assembly);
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

        public static string ArquivoNaoEnontrado {
            get {
                return ResourceManager.GetString("ArquivoNaoEnontrado", resourceCulture);
            }
        }

        public static string ArquivosExcluidosComSucesso {
            get {
                return ResourceManager.GetString("ArquivosExcluidosComSucesso", resourceCulture);
            }
        }

        public static string BackupGeradoSucesso {
            get {
                return ResourceManager.GetString("BackupGeradoSucesso", resourceCulture);
            }
        }

        public static string BackupRealizadoSucessoEm {
            get {
                return ResourceManager.GetString("BackupRealizadoSucessoEm", resourceCulture);
            }
        }

        public static string BackupRestauracaoValidacaoRealizadosSucesso {
            get {
                return ResourceManager.GetString("BackupRestauracaoValidacaoRealizadosSucesso", resourceCulture);
            }
        }

        public static string Conexao {
            get {
                return ResourceManager.GetString("Conexao", resourceCulture);
            }
        }

        public static string CopiaBancoTesteParaBackupsInternosRealizadaSucesso {
            get {
                return ResourceManager.GetString("CopiaBancoTesteParaBackupsInternosRealizadaSucesso", resourceCulture);
            }
        }

        public static string DesligamentoBancoDadosRealizadaComSucesso {
            get {
                return ResourceManager.GetString("DesligamentoBancoDadosRealizadaComSucesso", resourceCulture);
            }
        }

        public static string DestinoDoBackup {
            get {
                return ResourceManager.GetString("DestinoDoBackup", resourceCulture);
            }
        }

        public static string DiretorioInexistente {
            get {
                return ResourceManager.GetString("DiretorioInexistente", resourceCulture);
            }
        }

        public static string ErroDesconhecido {
            get {
                return ResourceManager.GetString("ErroDesconhecido", resourceCulture);
            }
        }

        public static string ErroNaExclusaoArquivos {
            get {
                return ResourceManager.GetString("ErroNaExclusaoArquivos", resourceCulture);
            }
        }

        public static string ErroNaExecucaoDoProcesso {
            get {
                return ResourceManager.GetString("ErroNaExecucaoDoProcesso", resourceCulture);
            }
        }

        public static string ExclusaoRealizadaComSucesso {
            get {
                return ResourceManager.GetString("ExclusaoRealizadaComSucesso", resourceCulture);
            }
        }

        public static string FalhaNaExclusaoArquivo {
            get {
                return ResourceManager.GetString("FalhaNaExclusaoArquivo", resourceCulture);
            }
        }

        public static string FalhaNaExclusaoArquivosTeste {
            get {
                return ResourceManager.GetString("FalhaNaExclusaoArquivosTeste", resourceCulture);
            }
        }

        public static string FalhaNaManipulacaoArquivosTeste {
            get {
                return ResourceManager.GetString("FalhaNaManipulacaoArquivosTeste", resourceCulture);
            }
        }

        public static string FalhaProcessoBackup {
            get {
                return ResourceManager.GetString("FalhaProcessoBackup", resourceCulture);
            }
        }

        public static string FinalizacaoForcadaDoProcesso {
            get {
                return ResourceManager.GetString("FinalizacaoForcadaDoProcesso", resourceCulture);
            }
        }

        public static string ImpossivelCriarBackup {
            get {
                return ResourceManager.GetString("ImpossivelCriarBackup", resourceCulture);
            }
        }

        public static string ImpossivelDesligarBancoDados {
            get {
                return ResourceManager.GetString("ImpossivelDesligarBancoDados", resourceCulture);
            }
        }

        public static string ImpossivelDeterminarResultadoExecucaoProcesso {
            get {
                return ResourceManager.GetString("ImpossivelDeterminarResultadoExecucaoProcesso", resourceCulture);
            }
        }

        public static string ImpossivelRestaurarBackup {
            get {
                return ResourceManager.GetString("ImpossivelRestaurarBackup", resourceCulture);
            }
        }

        public static string ImpossivelValidarBancoDados {
            get {
                return ResourceManager.GetString("ImpossivelValidarBancoDados", resourceCulture);
            }
        }

        public static string OcorreramErrosDuranteExecucao {
            get {
                return ResourceManager.GetString("OcorreramErrosDuranteExecucao", resourceCulture);
            }
        }

        public static string OrigemBackup {
            get {
                return ResourceManager.GetString("OrigemBackup", resourceCulture);
            }
        }

        public static string RestauracaoBancoDadosRealizadaComSucesso {
            get {
                return ResourceManager.GetString("RestauracaoBancoDadosRealizadaComSucesso", resourceCulture);
            }
        }

        public static string RestoreRealizadoComSucessoEm {
            get {
                return ResourceManager.GetString("RestoreRealizadoComSucessoEm", resourceCulture);
            }
        }

        public static string TempoEsperaParaExecucaoProcessoExcedido {
            get {
                return ResourceManager.GetString("TempoEsperaParaExecucaoProcessoExcedido", resourceCulture);
            }
        }

        public static string ValidacaoBancoDadosRealizadaComSucesso {
            get {
                return ResourceManager.GetString("ValidacaoBancoDadosRealizadaComSucesso", resourceCulture);
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class FilaMensagemServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal FilaMensagemServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.FilaMensagemServiceRes", typeof(FilaMensagemServiceRes).Assembly);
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

        public static string ErroAoExpirarMensagem {
            get {
                return ResourceManager.GetString("ErroAoExpirarMensagem", resourceCulture);
            }
        }

        public static string ErroAoPesquisarFilaMensagens {
            get {
                return ResourceManager.GetString("ErroAoPesquisarFilaMensagens", resourceCulture);
            }
        }

        public static string ErroAoReiniciarMensagem {
            get {
                return ResourceManager.GetString("ErroAoReiniciarMensagem", resourceCulture);
            }
        }

        public static string ErroAoRetornarMensagem {
            get {
                return ResourceManager.GetString("ErroAoRetornarMensagem", resourceCulture);
            }
        }

        public static string ErroAoSelecionarMensagem {
            get {
                return ResourceManager.GetString("ErroAoSelecionarMensagem", resourceCulture);
            }
        }

        public static string ErroAoVerificarMensagens {
            get {
                return ResourceManager.GetString("ErroAoVerificarMensagens", resourceCulture);
            }
        }

        public static string ImpossivelGerarMensagemRetorno {
            get {
                return ResourceManager.GetString("ImpossivelGerarMensagemRetorno", resourceCulture);
            }
        }

        public static string LimpezaRealizadaComSucesso {
            get {
                return ResourceManager.GetString("LimpezaRealizadaComSucesso", resourceCulture);
            }
        }

        public static string MensagemExcluidaComSucesso {
            get {
                return ResourceManager.GetString("MensagemExcluidaComSucesso", resourceCulture);
            }
        }

        public static string MensagemExpiradaComSucesso {
            get {
                return ResourceManager.GetString("MensagemExpiradaComSucesso", resourceCulture);
            }
        }

        public static string MensagemSalvaComSucesso {
            get {
                return ResourceManager.GetString("MensagemSalvaComSucesso", resourceCulture);
            }
        }

        public static string NecessarioInformarMensagemFila {
            get {
                return ResourceManager.GetString("NecessarioInformarMensagemFila", resourceCulture);
            }
        }

        public static string NecessarioInformarNomeFila {
            get {
                return ResourceManager.GetString("NecessarioInformarNomeFila", resourceCulture);
            }
        }

        public static string NecessarioInformarTagFila {
            get {
                return ResourceManager.GetString("NecessarioInformarTagFila", resourceCulture);
            }
        }

        public static string OcorreramErrosExclusaoDuranteLimpeza {
            get {
                return ResourceManager.GetString("OcorreramErrosExclusaoDuranteLimpeza", resourceCulture);
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class CaixaServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal CaixaServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.CaixaServiceRes", typeof(CaixaServiceRes).Assembly);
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

        public static string CaixaEstaAberto {
            get {
                return ResourceManager.GetString("CaixaEstaAberto", resourceCulture);
            }
        }

        public static string CaixaFoiFechadoEm {
            get {
                return ResourceManager.GetString("CaixaFoiFechadoEm", resourceCulture);
            }
        }

        public static string CaixaInvalido {
            get {
                return ResourceManager.GetString("CaixaInvalido", resourceCulture);
            }
        }

        public static string UsuarioEstornouPagamentoPertencenteEsseCaixa {
            get {
                return ResourceManager.GetString("UsuarioEstornouPagamentoPertencenteEsseCaixa", resourceCulture);
            }
        }

        public static string ValorFinalCaixaFoiAtualizado {
            get {
                return ResourceManager.GetString("ValorFinalCaixaFoiAtualizado", resourceCulture);
            }
        }
    }
}

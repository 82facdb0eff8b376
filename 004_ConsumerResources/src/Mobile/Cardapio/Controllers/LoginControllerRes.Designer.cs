using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Cardapio.Controllers {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class LoginControllerRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LoginControllerRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Cardapio.Controllers.LoginControllerRes", typeof(LoginControllerRes).Assembly);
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

        public static string Cardapio {
            get {
                return ResourceManager.GetString("Cardapio", resourceCulture);
            }
        }

        public static string InformeEmail {
            get {
                return ResourceManager.GetString("InformeEmail", resourceCulture);
            }
        }

        public static string InformeNome {
            get {
                return ResourceManager.GetString("InformeNome", resourceCulture);
            }
        }

        public static string LeiaQrNovamente {
            get {
                return ResourceManager.GetString("LeiaQrNovamente", resourceCulture);
            }
        }

        public static string MesaBloqueada {
            get {
                return ResourceManager.GetString("MesaBloqueada", resourceCulture);
            }
        }

        public static string OutrosQrCode {
            get {
                return ResourceManager.GetString("OutrosQrCode", resourceCulture);
            }
        }

        public static string Principal {
            get {
                return ResourceManager.GetString("Principal", resourceCulture);
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class TempoSerivceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TempoSerivceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.TempoSerivceRes", typeof(TempoSerivceRes).Assembly);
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

        public static string ErroAoVerificarDiferencaHorario {
            get {
                return ResourceManager.GetString("ErroAoVerificarDiferencaHorario", resourceCulture);
            }
        }

        public static string MsgDivergencia {
            get {
                return ResourceManager.GetString("MsgDivergencia", resourceCulture);
            }
        }
    }
}

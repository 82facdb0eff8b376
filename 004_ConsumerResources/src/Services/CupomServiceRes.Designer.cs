using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class CupomServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal CupomServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.CupomServiceRes", typeof(CupomServiceRes).Assembly);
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

        public static string CupomNaoLocalizado {
            get {
                return ResourceManager.GetString("CupomNaoLocalizado", resourceCulture);
            }
        }

        public static string OcorreuErroAoSelecionarCupom {
            get {
                return ResourceManager.GetString("OcorreuErroAoSelecionarCupom", resourceCulture);
            }
        }

        public static string OcorreuErroAoSelecionarOsCupons {
            get {
                return ResourceManager.GetString("OcorreuErroAoSelecionarOsCupons", resourceCulture);
            }
        }
    }
}

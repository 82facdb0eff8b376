using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.App.Forms {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class WizardRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal WizardRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.WizardRes", typeof(WizardRes).Assembly);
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

        public static string RespostaComplementos {
            get {
                return ResourceManager.GetString("RespostaComplementos", resourceCulture);
            }
        }

        public static string RespostaObservacoes {
            get {
                return ResourceManager.GetString("RespostaObservacoes", resourceCulture);
            }
        }

        public static string RespostaOutrosProdutos {
            get {
                return ResourceManager.GetString("RespostaOutrosProdutos", resourceCulture);
            }
        }
    }
}

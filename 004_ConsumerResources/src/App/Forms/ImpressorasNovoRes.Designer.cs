using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Consumer.Resources.App.Forms
{
    [GeneratedCode(tool: "System.Resources.Tools.StronglyTypedResourceBuilder", version: "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ImpressorasNovoRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ImpressorasNovoRes()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.ImpressorasNovoRes", typeof(ImpressorasNovoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string CaminhoEncontrado
        {
            get
            {
                return ResourceManager.GetString("CaminhoEncontrado", resourceCulture);
            }
        }

        public static string CaminhoImpressoraRede
        {
            get
            {
                return ResourceManager.GetString("CaminhoImpressoraRede", resourceCulture);
            }
        }

        public static string CaminhoInvalido
        {
            get
            {
                return ResourceManager.GetString("CaminhoInvalido", resourceCulture);
            }
        }

        public static string DesabilitarImpressaoLocal
        {
            get
            {
                return ResourceManager.GetString("DesabilitarImpressaoLocal", resourceCulture);
            }
        }

        public static string DigiteCaminhoValido
        {
            get
            {
                return ResourceManager.GetString("DigiteCaminhoValido", resourceCulture);
            }
        }

        public static string FonteTamanhoExtraGrande
        {
            get
            {
                return ResourceManager.GetString("FonteTamanhoExtraGrande", resourceCulture);
            }
        }

        public static string FonteTamanhoGrande
        {
            get
            {
                return ResourceManager.GetString("FonteTamanhoGrande", resourceCulture);
            }
        }

        public static string FonteTamanhoMedio
        {
            get
            {
                return ResourceManager.GetString("FonteTamanhoMedio", resourceCulture);
            }
        }

        public static string FonteTamanhoPadrao
        {
            get
            {
                return ResourceManager.GetString("FonteTamanhoPadrao", resourceCulture);
            }
        }

        public static string FonteTamanhoPequeno
        {
            get
            {
                return ResourceManager.GetString("FonteTamanhoPequeno", resourceCulture);
            }
        }

        public static string ImagemUltrapassouAlturaLargura
        {
            get
            {
                return ResourceManager.GetString("ImagemUltrapassouAlturaLargura", resourceCulture);
            }
        }

        public static string ImagemUltrapassouTamanho
        {
            get
            {
                return ResourceManager.GetString("ImagemUltrapassouTamanho", resourceCulture);
            }
        }

        public static string ImpressaoDesabilitada
        {
            get
            {
                return ResourceManager.GetString("ImpressaoDesabilitada", resourceCulture);
            }
        }

        public static string ImpressoraCaixa
        {
            get
            {
                return ResourceManager.GetString("ImpressoraCaixa", resourceCulture);
            }
        }

        public static string ImpressoraFuncionando
        {
            get
            {
                return ResourceManager.GetString("ImpressoraFuncionando", resourceCulture);
            }
        }

        public static string MesmaCaixa
        {
            get
            {
                return ResourceManager.GetString("MesmaCaixa", resourceCulture);
            }
        }

        public static string MesmaImpressoraCaixa
        {
            get
            {
                return ResourceManager.GetString("MesmaImpressoraCaixa", resourceCulture);
            }
        }

        public static string NaoUtilizo
        {
            get
            {
                return ResourceManager.GetString("NaoUtilizo", resourceCulture);
            }
        }

        public static string OcorreuErro
        {
            get
            {
                return ResourceManager.GetString("OcorreuErro", resourceCulture);
            }
        }

        public static string SelecioneFonte
        {
            get
            {
                return ResourceManager.GetString("SelecioneFonte", resourceCulture);
            }
        }

        public static string SelecioneImpressora
        {
            get
            {
                return ResourceManager.GetString("SelecioneImpressora", resourceCulture);
            }
        }
    }
}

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
    public class ImpressorasRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ImpressorasRes()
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.ImpressorasRes", typeof(ImpressorasRes).Assembly);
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

        public static string CaminhoValido
        {
            get
            {
                return ResourceManager.GetString("CaminhoValido", resourceCulture);
            }
        }

        public static string ConfiguracoesSalvas
        {
            get
            {
                return ResourceManager.GetString("ConfiguracoesSalvas", resourceCulture);
            }
        }

        public static string ImagemUltrapassouLarguraAltura
        {
            get
            {
                return ResourceManager.GetString("ImagemUltrapassouLarguraAltura", resourceCulture);
            }
        }

        public static string ImagemUltrapassouTamanho
        {
            get
            {
                return ResourceManager.GetString("ImagemUltrapassouTamanho", resourceCulture);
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

        public static string ImpressoraLocal
        {
            get
            {
                return ResourceManager.GetString("ImpressoraLocal", resourceCulture);
            }
        }

        public static string ImpressoraLocalArg
        {
            get
            {
                return ResourceManager.GetString("ImpressoraLocalArg", resourceCulture);
            }
        }

        public static string MesmaCaixa
        {
            get
            {
                return ResourceManager.GetString("MesmaCaixa", resourceCulture);
            }
        }

        public static string NaoUtilizo
        {
            get
            {
                return ResourceManager.GetString("NaoUtilizo", resourceCulture);
            }
        }

        public static string OcorreuErroAqui
        {
            get
            {
                return ResourceManager.GetString("OcorreuErroAqui", resourceCulture);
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

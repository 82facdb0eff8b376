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
    public class InstallCustomFirebirdRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal InstallCustomFirebirdRes()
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.InstallCustomFirebirdRes", typeof(InstallCustomFirebirdRes).Assembly);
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

        public static string BaixandoFirebird
        {
            get
            {
                return ResourceManager.GetString("BaixandoFirebird", resourceCulture);
            }
        }

        public static string BaixarFirebird
        {
            get
            {
                return ResourceManager.GetString("BaixarFirebird", resourceCulture);
            }
        }

        public static string ConfirmaDesinstalacao
        {
            get
            {
                return ResourceManager.GetString("ConfirmaDesinstalacao", resourceCulture);
            }
        }

        public static string DesinstalacaoConcluida
        {
            get
            {
                return ResourceManager.GetString("DesinstalacaoConcluida", resourceCulture);
            }
        }

        public static string DownloadInterrompido
        {
            get
            {
                return ResourceManager.GetString("DownloadInterrompido", resourceCulture);
            }
        }

        public static string EmExecucao
        {
            get
            {
                return ResourceManager.GetString("EmExecucao", resourceCulture);
            }
        }

        public static string ErroDesinstalar
        {
            get
            {
                return ResourceManager.GetString("ErroDesinstalar", resourceCulture);
            }
        }

        public static string ErroInstalar
        {
            get
            {
                return ResourceManager.GetString("ErroInstalar", resourceCulture);
            }
        }

        public static string InstalacaoSucesso
        {
            get
            {
                return ResourceManager.GetString("InstalacaoSucesso", resourceCulture);
            }
        }

        public static string NaoInstalado
        {
            get
            {
                return ResourceManager.GetString("NaoInstalado", resourceCulture);
            }
        }

        public static string ServicoParado
        {
            get
            {
                return ResourceManager.GetString("ServicoParado", resourceCulture);
            }
        }
    }
}

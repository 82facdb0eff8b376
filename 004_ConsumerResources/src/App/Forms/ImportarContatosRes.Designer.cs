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
    public class ImportarContatosRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ImportarContatosRes()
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.ImportarContatosRes", typeof(ImportarContatosRes).Assembly);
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

        public static string ImportacaoConcluidaErros
        {
            get
            {
                return ResourceManager.GetString("ImportacaoConcluidaErros", resourceCulture);
            }
        }

        public static string ImportacaoConcluidaSucesso
        {
            get
            {
                return ResourceManager.GetString("ImportacaoConcluidaSucesso", resourceCulture);
            }
        }

        public static string ImportacaoEmAndamento
        {
            get
            {
                return ResourceManager.GetString("ImportacaoEmAndamento", resourceCulture);
            }
        }

        public static string LinhaClienteDuplicado
        {
            get
            {
                return ResourceManager.GetString("LinhaClienteDuplicado", resourceCulture);
            }
        }

        public static string LinhaColuna
        {
            get
            {
                return ResourceManager.GetString("LinhaColuna", resourceCulture);
            }
        }

        public static string LinhaErro
        {
            get
            {
                return ResourceManager.GetString("LinhaErro", resourceCulture);
            }
        }

        public static string LinhaNomeNaoVazio
        {
            get
            {
                return ResourceManager.GetString("LinhaNomeNaoVazio", resourceCulture);
            }
        }

        public static string LinhaTelefonePrincipalNaoVazio
        {
            get
            {
                return ResourceManager.GetString("LinhaTelefonePrincipalNaoVazio", resourceCulture);
            }
        }

        public static string RegistrosParaImportar
        {
            get
            {
                return ResourceManager.GetString("RegistrosParaImportar", resourceCulture);
            }
        }

        public static string SelecioneColunaFonePrincipal
        {
            get
            {
                return ResourceManager.GetString("SelecioneColunaFonePrincipal", resourceCulture);
            }
        }

        public static string SelecioneColunaNome
        {
            get
            {
                return ResourceManager.GetString("SelecioneColunaNome", resourceCulture);
            }
        }

        public static string SelecioneUmaColuna
        {
            get
            {
                return ResourceManager.GetString("SelecioneUmaColuna", resourceCulture);
            }
        }

        public static string VerifiqueEstadosCadastrados
        {
            get
            {
                return ResourceManager.GetString("VerifiqueEstadosCadastrados", resourceCulture);
            }
        }
    }
}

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
    public class ImportarProdutosRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ImportarProdutosRes()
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.ImportarProdutosRes", typeof(ImportarProdutosRes).Assembly);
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

        public static string AguardeAntesFechar
        {
            get
            {
                return ResourceManager.GetString("AguardeAntesFechar", resourceCulture);
            }
        }

        public static string Coluna
        {
            get
            {
                return ResourceManager.GetString("Coluna", resourceCulture);
            }
        }

        public static string EntradaInicialPorImportacao
        {
            get
            {
                return ResourceManager.GetString("EntradaInicialPorImportacao", resourceCulture);
            }
        }

        public static string ImportacaoConcluidaErro
        {
            get
            {
                return ResourceManager.GetString("ImportacaoConcluidaErro", resourceCulture);
            }
        }

        public static string ImportacaoConcluidaSucesso
        {
            get
            {
                return ResourceManager.GetString("ImportacaoConcluidaSucesso", resourceCulture);
            }
        }

        public static string Linha
        {
            get
            {
                return ResourceManager.GetString("Linha", resourceCulture);
            }
        }

        public static string NenhumTipoSelecionado
        {
            get
            {
                return ResourceManager.GetString("NenhumTipoSelecionado", resourceCulture);
            }
        }

        public static string NomeDuplicado
        {
            get
            {
                return ResourceManager.GetString("NomeDuplicado", resourceCulture);
            }
        }

        public static string NomeVazio
        {
            get
            {
                return ResourceManager.GetString("NomeVazio", resourceCulture);
            }
        }

        public static string RegistrosParaImportar
        {
            get
            {
                return ResourceManager.GetString("RegistrosParaImportar", resourceCulture);
            }
        }

        public static string SelecioneCategoria
        {
            get
            {
                return ResourceManager.GetString("SelecioneCategoria", resourceCulture);
            }
        }

        public static string SelecioneTipo
        {
            get
            {
                return ResourceManager.GetString("SelecioneTipo", resourceCulture);
            }
        }

        public static string SelecioneUmaColuna
        {
            get
            {
                return ResourceManager.GetString("SelecioneUmaColuna", resourceCulture);
            }
        }

        public static string SelecioneUmaColunaNome
        {
            get
            {
                return ResourceManager.GetString("SelecioneUmaColunaNome", resourceCulture);
            }
        }

        public static string SelecioneUmaColunaPrecoVenda
        {
            get
            {
                return ResourceManager.GetString("SelecioneUmaColunaPrecoVenda", resourceCulture);
            }
        }

        public static string VisualizarRegistrosPlanilha
        {
            get
            {
                return ResourceManager.GetString("VisualizarRegistrosPlanilha", resourceCulture);
            }
        }
    }
}

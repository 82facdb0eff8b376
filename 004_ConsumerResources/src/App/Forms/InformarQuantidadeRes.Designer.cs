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
    public class InformarQuantidadeRes
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal InformarQuantidadeRes()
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.InformarQuantidadeRes", typeof(InformarQuantidadeRes).Assembly);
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

        public static string ConfirmaQuantidadeSuperior
        {
            get
            {
                return ResourceManager.GetString("ConfirmaQuantidadeSuperior", resourceCulture);
            }
        }

        public static string InformeQuantia
        {
            get
            {
                return ResourceManager.GetString("InformeQuantia", resourceCulture);
            }
        }

        public static string InformeQuantidadeGramas
        {
            get
            {
                return ResourceManager.GetString("InformeQuantidadeGramas", resourceCulture);
            }
        }

        public static string InformeQuantidadeMililitros
        {
            get
            {
                return ResourceManager.GetString("InformeQuantidadeMililitros", resourceCulture);
            }
        }

        public static string InformeValor
        {
            get
            {
                return ResourceManager.GetString("InformeValor", resourceCulture);
            }
        }

        public static string OuLitros
        {
            get
            {
                return ResourceManager.GetString("OuLitros", resourceCulture);
            }
        }

        public static string OuQuilos
        {
            get
            {
                return ResourceManager.GetString("OuQuilos", resourceCulture);
            }
        }

        public static string Quantidade
        {
            get
            {
                return ResourceManager.GetString("Quantidade", resourceCulture);
            }
        }

        public static string QuantidadeValor
        {
            get
            {
                return ResourceManager.GetString("QuantidadeValor", resourceCulture);
            }
        }

        public static string ValorMinimoUmCentavo
        {
            get
            {
                return ResourceManager.GetString("ValorMinimoUmCentavo", resourceCulture);
            }
        }

        public static string ValorUnitario
        {
            get
            {
                return ResourceManager.GetString("ValorUnitario", resourceCulture);
            }
        }
    }
}

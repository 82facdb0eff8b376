using System;

namespace Consumer.Common
{
    /// <summary>
    /// Informações do produto.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Nome do produto.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Versão do produto.
        /// </summary>
        public Version Version { get; set; }
    }
}

/*
 * Holds connection settings for the mobile database link, with pooling enabled unless set
 * otherwise.
 */
using System.IO;

namespace Consumer.Common.Mobile
{
    /// <summary>
    /// Configuração para conexão no mobile.
    /// </summary>
    public class FbConfigMobile
    {
        /// <summary>
        /// Fixed JSON file location, outside the per-user application data folder.
        /// </summary>
        public static string Path = @"C:\Sites\ComandaMobile\fbconfig.json";

        public string server { get; set; }
        public string database { get; set; }
        public string instance { get; set; }
        public bool usepool { get; set; } = true;
    }
}

/*
 * Exposes the fixed string tags for the three upload kinds: database backups, product photos and
 * NF XML files.
 */
namespace Consumer.Common.Backups
{
    public static class TiposArquivoUpload
    {
        public static string DbBackup
        {
            get { return "DBBackup"; }
        }

        public static string FotosProduto
        {
            get { return "FotoProduto"; }
        }

        public static string XmlNF
        {
            get { return "XmlNF"; }
        }        
    }
}

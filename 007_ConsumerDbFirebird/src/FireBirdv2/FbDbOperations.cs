/*
 * Builds backup and other file names from a program Version and a moment in time, all through
 * CriarNomeArquivoVersaoMomentoInternal. Backup names share the fbconsumer extension. The shorter
 * overloads add the Bkp prefix and, unless a moment is given, use the current local time.
 */
using CALVONO.Common.Extensions;
using System;
using System.Text;

namespace Consumer.Db.Firebird.FireBirdv2
{
    public class FbDbOperations
    {
        static string extensaoBackup = "fbconsumer";

        private static string CriarNomeArquivoVersaoMomentoInternal(Version versao, DateTime momento, string extensao, string prefixo)
        {
            StringBuilder sb = new StringBuilder();

            // A null or empty prefix adds nothing; otherwise the prefix is followed by an
            // underscore.
            if (!string.IsNullOrEmpty(prefixo))
            {
                sb.Append(prefixo + "_");
            }
            // The result has the form prefix_<SomenteNumeros of momento>_v<ObterVersaoResumida of
            // versao>.<extension>, and a null extension becomes "nd".
            sb.Append(momento.SomenteNumeros() + "_v" + versao.ObterVersaoResumida() + "." + (extensao ?? "nd"));

            return sb.ToString();
        }

        public static String RetornarNomeArquivoBackup(Version versao, String prefixo, DateTime momento)
        {
            return CriarNomeArquivoVersaoMomentoInternal(versao, momento, extensaoBackup, prefixo);
        }

        public static String RetornarNomeArquivoBackup(Version versao)
        {
            string prefixo = "Bkp";
            DateTime dataAtual = DateTime.Now;

            return CriarNomeArquivoVersaoMomentoInternal(versao, dataAtual, extensaoBackup, prefixo);
        }

        /// <summary>
        /// Método reutilizado para definir o nome do arquivo.
        /// </summary>
        /// <param name="momento">Momento ou data e hora para o arquivo.</param>
        /// <param name="versao">Versão do sistema</param>
        public static String RetornarNomeArquivoBackup(Version versao, DateTime momento)
        {
            string prefixo = "Bkp";

            return CriarNomeArquivoVersaoMomentoInternal(versao, momento, extensaoBackup, prefixo);
        }

        public static string CriarNomeArquivo(Version versao, string extensao)
        {
            var momento = DateTime.Now;

            // A null prefix leaves the name without a prefix, e.g. extension "log" gives
            // <moment>_v<version>.log.
            return CriarNomeArquivoVersaoMomentoInternal(versao, momento, extensao, null);
        }
    }
}

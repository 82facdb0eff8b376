/*
 * Turns request DTOs into what the HTTP calls send. RetornarConteudoForm yields form pairs for
 * POST bodies, and the GetQueryString overloads yield query strings that ServicoTSNFCe appends
 * after "?". Query strings pair each name with its value through Concatenar and join the pieces
 * with FormatacaoHelper.FormatarQueryString.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System.Collections.Generic;

namespace MelvoLix.NFCe
{
    public static class FormatadorNFCe
    {
        #region Form

        public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosEnvioNFCe dados)
        {
            // Both form builders use the same three keys, so a send and an XML import differ only
            // in what goes under Arquivo: the TX2 text or the file content.
            return new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("Grupo", dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("Arquivo", dados.ConteudoTx2)
            }.ToArray();
        }

        public static KeyValuePair<string, string>[] RetornarConteudoForm(this DadosImportacaoXMLNFCe dados)
        {
            return new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("Grupo", dados.Grupo),
                new KeyValuePair<string, string>("Cnpj", dados.Cnpj),
                new KeyValuePair<string, string>("Arquivo", dados.Arquivo)
            }.ToArray();
        }

        #endregion Form

        #region QueryString

        /// <summary>
        /// Monta a QueryString para o comando AtualizarConfig.
        /// </summary>
        public static string GetQueryString(this DadosAtualizacaoConfigNFCe self)
        {
            // ComandoOuCampo is added as given, not paired with a name, so it must already be a
            // complete query fragment.
            return FormatacaoHelper.FormatarQueryString(new List<string>() {
                "Grupo".Concatenar(self.Grupo),
                "Cnpj".Concatenar(self.Cnpj),
                self.ComandoOuCampo
            }.ToArray());
        }

        /// <summary>
        /// Monta a QueryString para o comando consulta.
        /// </summary>
        public static string GetQueryString(this DadosConsultaLocalNFCe self)
        {
            // Parametros become top-level entries. Filtro pairs are first built into their own
            // query string, which is then sent as the single value of Filtro. Campos is combined
            // into one value with "," as separator.
            string parametros = self.Parametros.ToArray().GetQueryString();
            string filtro = self.Filtro.ToArray().GetQueryString();
            string campos = FormatacaoHelper.Concatenar(self.Campos.ToArray(), ",");

            return FormatacaoHelper.FormatarQueryString(new List<string>() {
                parametros,
                "Filtro".Concatenar(filtro),
                "Campos".Concatenar(campos),
                "Ordem".Concatenar(self.Ordem)
            }.ToArray());
        }

        /// <summary>
        /// Unlike the local query, this one also carries Grupo and Cnpj and has no extra
        /// Parametros.
        /// </summary>
        public static string GetQueryString(this DadosConsultaOnlineNFCe self)
        {
            string filtro = self.Filtro.ToArray().GetQueryString();
            string campos = FormatacaoHelper.Concatenar(self.Campos.ToArray(), ",");

            return FormatacaoHelper.FormatarQueryString(new List<string>() {
                "Grupo".Concatenar(self.Grupo),
                "Cnpj".Concatenar(self.Cnpj),
                "Filtro".Concatenar(filtro),
                "Campos".Concatenar(campos),
                "Ordem".Concatenar(self.Ordem)
            }.ToArray());
        }

        #endregion QueryString
    }
}

/*
 * Parses the pipe-separated SAT status return into values matched by position against a fixed list
 * of 28 field names. Carregar checks and splits the text, ObterValor and ObterValores read fields
 * by name, and VersaoLayout maps the VER_LAYOUT field to a VersoesSat constant. Parse combines
 * creation and loading into one SingleResponse.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using System.Collections.Generic;

namespace MelvoLix.NFCe
{
    public class StatusSat
    {
        #region Propriedades

        /// <summary>
        /// Positions here must line up with the order of the pipe-separated values. For example,
        /// VER_LAYOUT is at index 19 and NSERIE at index 5.
        /// </summary>
        public List<string> Campos { get; private set; }

        /// <summary>
        /// Initialised inline so Carregar can clear it on the first call.
        /// </summary>
        public List<string> Valores { get; private set; } = new List<string>();

        public bool Sucesso { get; private set; }

        public string RetornoOriginal { get; private set; }

        public string VersaoLayout
        {
            get { return ObterVersaoSat(); }
        }
        #endregion

        #region Métodos

        public StatusSat()
        {
            Inicializar();
        }

        private void Inicializar()
        {
            Campos = new List<string>() {
                "numeroSessao",
                "EEEEE",
                "mensagem",
                "cod",
                "mensagemSEFAZ",
                "NSERIE",
                "TIPO_LAN",
                "LAN_IP",
                "LAN_MAC",
                "LAN_MASK",
                "LAN_GW",
                "LAN_DNS_1",
                "LAN_DNS_2",
                "STATUS_LAN",
                "NIVEL_BATERIA",
                "MT_TOTAL",
                "MT_USADA",
                "DH_ATUAL",
                "VER_SB",
                "VER_LAYOUT",
                "ULTIMO_CF-E-SAT",
                "LISTA_ INICIAL",
                "LISTA_ FINAL",
                "DH_CFe",
                "DH_ULTIMA",
                "CERT_EMISSAO",
                "CERT_VENCIMENTO",
                "ESTADO_OPERACAO"
            };
        }

        public ExecutionResponse Carregar(string retornoConsulta)
        {
            bool carregado = true;

            Sucesso = false;
            RetornoOriginal = retornoConsulta;
            // Clearing first keeps values from an earlier call from mixing with this one, and
            // leaves Valores empty if the checks below fail.
            Valores.Clear();

            // Three cases are rejected: null or empty text, text starting with EXCEPTION, or text
            // lacking "Resposta com Sucesso" in any letter case.
            if (string.IsNullOrEmpty(retornoConsulta))
            {
                carregado = false;
            }
            else if (retornoConsulta.StartsWith("EXCEPTION"))
            {
                carregado = false;
            }
            else if (retornoConsulta.IndexOf("Resposta com Sucesso", System.StringComparison.OrdinalIgnoreCase) < 0)
            {
                carregado = false;
            }

            if (!carregado)
            {
                return new ExecutionResponse(false, string.Concat("Não foi possível avaliar o retorno do status do SAT: '", (retornoConsulta ?? "nulo"), "'"));
            }

            string[] valores;

            // StringSplitOptions.None keeps empty pieces, so an empty field between two pipes
            // still occupies its slot and later fields keep their positions.
            valores = retornoConsulta.Split(new string[] { "|" }, System.StringSplitOptions.None);
            if ((null != valores) && (valores.Length > 0))
            {
                Valores.AddRange(valores);
            }

            Sucesso = true;

            return new ExecutionResponse();
        }

        public string ObterValor(string nomeCampo)
        {
            int i = 0;
            // Name lookup is exact and case-sensitive, including the space inside "LISTA_ INICIAL"
            // and "LISTA_ FINAL".
            i = Campos.IndexOf(nomeCampo);

            if (i < 0)
            {
                return null;
            }
            // A short return leaves later fields empty: with only five values,
            // ObterValor("NSERIE") at index 5 returns null.
            if (Valores.Count <= i)
            {
                return null;
            }

            return Valores[i];
        }

        public List<KeyValuePair<string, string>> ObterValores(bool incluirRetornoOriginal)
        {
            var itens = new List<KeyValuePair<string, string>>();
            KeyValuePair<string, string> kv;

            string campo = null;
            string valor = null;

            // Lists every field in Campos order, with null for any field the return did not reach.
            for (int i = 0; i < Campos.Count; ++i)
            {
                campo = Campos[i];
                valor = ObterValor(campo);

                kv = new KeyValuePair<string, string>(campo, valor);
                itens.Add(kv);
            }

            if (incluirRetornoOriginal)
            {
                kv = new KeyValuePair<string, string>("RetornoOriginal", RetornoOriginal);
                itens.Add(kv);
            }

            return itens;
        }

        private string ObterVersaoSat()
        {
            string retorno = null;

            // Known layout codes map to VersoesSat constants; any other value is returned as read.
            string vLayout = ObterValor("VER_LAYOUT");

            if (vLayout.In("00.06"))
            {
                retorno = VersoesSat.V006;
            }
            else if (vLayout.In("00.07"))
            {
                retorno = VersoesSat.V007;
            }
            else if (vLayout.In("00.08"))
            {
                retorno = VersoesSat.V008;
            }
            else
            {
                retorno = vLayout;
            }

            return retorno;
        }

        public static SingleResponse<StatusSat> Parse(string retornoConsulta)
        {
            SingleResponse<StatusSat> resposta = null;
            var statusSat = new StatusSat();
            // Model is set only on success, so a failed load returns no StatusSat instance.
            resposta = statusSat.Carregar(retornoConsulta).ToSingleResponse<StatusSat>();

            if (resposta.Success)
            {
                resposta.Model = statusSat;
            }

            return resposta;
        }

        #endregion
    }
}

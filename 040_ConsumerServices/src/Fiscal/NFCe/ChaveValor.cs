using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// Pares chave=valor guardados num texto (ex.: OBSERVACAO da solicitação de pagamento), separados por ';'.
    /// </summary>
    public class ChaveValor
    {
        private readonly List<KeyValuePair<string, string>> pares = new List<KeyValuePair<string, string>>();

        public ChaveValor()
        {
        }

        public ChaveValor(string texto)
        {
            foreach (var item in (texto ?? "").Split(';'))
            {
                int pos = item.IndexOf('=');
                if (pos > 0)
                    pares.Add(new KeyValuePair<string, string>(item.Substring(0, pos), item.Substring(pos + 1)));
            }
        }

        public void Adicionar(string chave, object valor)
        {
            pares.Add(new KeyValuePair<string, string>(chave, valor?.ToString()));
        }

        /// <summary>
        /// Valor da chave; null quando ela não existe.
        /// </summary>
        public string ObterValor(string chave)
        {
            return pares.Where(r => r.Key == chave).Select(r => r.Value).FirstOrDefault();
        }

        public override string ToString()
        {
            return string.Join(";", pares.Select(r => r.Key + "=" + r.Value));
        }
    }
}

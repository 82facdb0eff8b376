using System;
using System.Net;
using System.Text.Json;

namespace DeliveryIntegration.Service.Consumer
{
    // Exceção com o HttpStatusCode e o conteúdo da resposta da API do Consumer.
    public class ConsumerApiException : Exception
    {
        /// <summary>
        /// These statuses are excluded from RecusaDoProvider, so they count as temporary failures
        /// rather than provider refusals.
        /// </summary>
        private const int RequestTimeout = 408;
        private const int ExcecaoInternaOrderIntegrationHub = 418;
        private const int TooManyRequests = 429;

        // HttpStatusCode da resposta da API do Consumer.
        public int StatusCode { get; }

        // Conteúdo literal da resposta da API do Consumer — JSON ou texto cru, do jeito que veio.
        public string Conteudo { get; }

        // Rejeição do provider: resposta 4xx com corpo, exceto timeout, 418 e excesso de requisições.
        public bool RecusaDoProvider =>
            StatusCode >= 400 && StatusCode < 500 &&
            StatusCode != RequestTimeout && StatusCode != ExcecaoInternaOrderIntegrationHub && StatusCode != TooManyRequests &&
            !string.IsNullOrWhiteSpace(Conteudo);

        // O envelope problem+json da API do Consumer traz o código da falha no campo top-level
        // "error". Cai em null quando o corpo não é JSON ou o campo não veio.
        public string CodigoErro => LerCampo("error");

        // Mensagem curta do envelope problem+json.
        public string Titulo => LerCampo("title");

        // Mensagem descritiva da falha: o campo "description" do envelope problem+json,
        // caindo no "title" e, por fim, no conteúdo bruto, sem pontos e espaços finais.
        public string DescricaoErro => (LerCampo("description") ?? Titulo ?? Conteudo)?.TrimEnd('.', ' ');

        /// <summary>
        /// The message embeds "Status Code: N". TokenConsumer matches that exact text to spot 401
        /// and 403, so changing the format breaks that check.
        /// </summary>
        public ConsumerApiException(int statusCode, string conteudo)
            : base($"(Consumer) Falha na requisição. Status Code: {statusCode}. - {conteudo}")
        {
            StatusCode = statusCode;
            Conteudo = conteudo;
        }

        /// <summary>
        /// The body is parsed again on every property read. It returns null for an empty body,
        /// non-JSON, a non-object root or a missing field.
        /// </summary>
        string LerCampo(string nome)
        {
            if (string.IsNullOrWhiteSpace(Conteudo)) return null;
            try
            {
                using var documento = JsonDocument.Parse(Conteudo);
                if (documento.RootElement.ValueKind != JsonValueKind.Object) return null;
                if (!documento.RootElement.TryGetProperty(nome, out var valor)) return null;
                // Non-string values come back as raw JSON text, for example 42 gives "42" and
                // {"a":1} gives its literal text.
                return valor.ValueKind == JsonValueKind.String ? valor.GetString() : valor.GetRawText();
            }
            catch (JsonException)
            {
                // Corpo não é JSON.
                return null;
            }
        }
    }
}

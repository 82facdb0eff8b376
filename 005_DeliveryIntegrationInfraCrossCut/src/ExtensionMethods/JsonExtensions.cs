using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    /// <summary>
    /// Classe de extension methods para centralizar toda lógica de serialização e deserialização de objetos.
    /// </summary>
    public static class JsonExtensions
    {
        /// <summary>
        ///  <![CDATA[ Opções para aplicações WEB ]]> 
        /// </summary>
        static readonly JsonSerializerOptions _webReadOptions = CriarOpcoesWebTolerantes();

        /// <summary>
        ///  <![CDATA[ Opções default do System.Text.Json ]]>
        /// </summary>
        static readonly JsonSerializerOptions _defaultReadOptions = CriarOpcoesDefaultTolerantes();

        /// <summary>
        /// Retorna um novo JsonSerializerOptions para leitura com o PropertyNameCaseInsensitive ligado
        /// e transforma os nomes das chaves no formato CamelCase.
        /// </summary>
        /// <returns></returns>
        private static JsonSerializerOptions CriarOpcoesWebTolerantes()
        {
            // The Web defaults already set case-insensitive names, camelCase and reading numbers
            // from strings. Preserve expects $id/$ref metadata, and only reads cycles from text
            // written the same way.
            return new JsonSerializerOptions(JsonSerializerDefaults.Web)
            {
                PropertyNameCaseInsensitive = true,

                // serializar dados usando CamelCase
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,

                //Evita referências cíclicas da serialização formatada
                ReferenceHandler = ReferenceHandler.Preserve,

                //Converters
                Converters =
                {
                    new TolerantStringConverter(),
                    new TolerantBooleanConverter()
                }
            };
        }

        /// <summary>
        /// Retorna um <![CDATA[ JsonSerializerOptions para leitura utilizando os parâmetros do
        /// System.Text.Json sem opções extras para melhorar o desempenho]]>
        /// </summary>
        private static JsonSerializerOptions CriarOpcoesDefaultTolerantes()
        {
            // No naming policy is set, so property names must match exactly in case. Numbers are
            // also accepted when quoted.
            return new JsonSerializerOptions()
            {
                NumberHandling = JsonNumberHandling.AllowReadingFromString,

                //Converters
                Converters =
                {
                    new TolerantStringConverter(),
                    new TolerantBooleanConverter()
                }
            };
        }

        /// <summary>
        /// Serializa um objeto em json string 
        /// </summary>
        /// <param name="value">Objeto</param>
        /// <returns>Retorna o objeto serializado.</returns>
        public static string SerializeToString(this object value, bool withDefaultOptions = false)
        {
            // A null object gives null, not the JSON literal "null".
            if (value == null)
                return null;

            string resultado;

            if (withDefaultOptions)
            {
                // With default options, PascalCase names are kept and no tolerant converters or
                // reference handling are applied.
                resultado = JsonSerializer.Serialize(value);
            }
            else
            {
                // A new options instance is built on each call, so its type metadata cache is not
                // reused between calls. These options also have no tolerant converters. Preserve
                // adds $id and $values to the output.
                var opcoesDeLeitura
                    = new JsonSerializerOptions(JsonSerializerDefaults.Web)
                    {
                        PropertyNameCaseInsensitive = true,
                        // serializar dados usando CamelCase
                        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                        //Evita referências cíclicas da serialização formatada
                        ReferenceHandler = ReferenceHandler.Preserve,
                        //Indentação
                        WriteIndented = true
                    };

                resultado = JsonSerializer.Serialize(value, opcoesDeLeitura);
            }

            // Typographic quotes are swapped for ASCII quotes after serialising. A bare ASCII
            // quote inside a string value makes the JSON invalid.
            return resultado.ReplaceUnicodeQuotationsInJson();
        }

        /// <summary>
        /// Deserializa uma json string em um objeto
        /// </summary>
        /// <typeparam name="T">Qualquer objeto</typeparam>
        /// <param name="value">Json string</param>
        /// <returns></returns>
        public static T DeserializeToObject<T>(this string value, bool withDefaultOptions = false)
        {
            // An empty or null string gives default(T) instead of a parse error. Whitespace-only
            // text still throws.
            if (string.IsNullOrEmpty(value))
                return default(T);

            T result = default;

            if (withDefaultOptions)
            {
                result = JsonSerializer.Deserialize<T>(value, _defaultReadOptions);
            }
            else
            {
                // Web options need $ref/$id metadata only when the payload carries it. Read the
                // same way it was written.
                result = JsonSerializer.Deserialize<T>(value, _webReadOptions);
            }

            return result;

        }
    }
}

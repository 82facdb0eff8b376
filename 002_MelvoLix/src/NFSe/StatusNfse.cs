/*
 * Groups the uppercase status strings for service notes as constants on a struct that holds no
 * data. Most of them match Description texts in the situation enum, and the exception text equals
 * the prefix the parser treats as an error.
 */
namespace MelvoLix.NFSe
{
    public struct StatusNfse
    {
        public const string NaoEmitida = "NÃO EMITIDA";

        public const string Pendente = "PENDENTE";

        public const string Enviada = "ENVIADA";

        public const string Registrada = "REGISTRADA";

        public const string Autorizada = "AUTORIZADA";

        public const string Rejeitada = "REJEITADA";

        public const string Cancelada = "CANCELADA";

        public const string Exception = "EXCEPTION";
    }
}

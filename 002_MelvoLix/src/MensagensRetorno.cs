/*
 * Shared text for a no-records reply; it begins with the word the parser tests for.
 */
namespace MelvoLix
{
    public static class MensagensRetorno
    {
        public const string NenhumRegistroEncontrado = "Nenhum registro encontrado";
    }
}

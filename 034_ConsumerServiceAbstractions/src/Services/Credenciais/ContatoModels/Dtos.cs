/*
 * Two code-and-name pairs, one for contacts and one for collaborators, with identical shapes but
 * distinct types.
 */
namespace Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels
{
    public class ContatoDto
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }

    public class ColaboradorInfoDto
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}

/*
 * Holds the shared TEF settings: environment, CNPJ, passwords, host address and port, acquirer,
 * store number and admin user.
 */
namespace Consumer.TefAbstractions
{
    public class TefConfigGeral
    {
        /// <summary>
        ///     (0) Desenvolvimento
        ///     (1) Homologação
        ///     (2) Produção
        /// </summary>
        public TiposAmbienteTef Ambiente { get; set; }

        public string Cnpj { get; set; }

        public string SenhaTecnica { get; set; }

        public string SenhaLojista { get; set; }

        public string Endereco { get; set; }

        public int Porta { get; set; }

        public string EnderecoPorta
        {
            // Concatenates with no checks: Endereco "host" and Porta 4096 give "host:4096", an
            // unset Porta gives "host:0", and a null Endereco gives ":4096".
            get { return Endereco + ":" + Porta; }
        }

        public string Adquirente { get; set; }

        /// <summary>
        ///     Numero do PDV
        /// </summary>
        public string Loja { get; set; }
        
        /// <summary>
        ///     Senha do menu Administrativo
        /// </summary>
        public string UsuarioAdm { get; set; }
    }
}

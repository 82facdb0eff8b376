/*
 * Carries the PayGo connection settings as a property bag with no logic of its own: environment
 * type, acquirer, technical and merchant passwords, server address and port, store and admin user.
 * Ambiente is nullable, so an unset environment stays distinct from every enum member. Porta is a
 * plain int and reads 0 when never assigned.
 */
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.TefAbstractions;
using Consumer.Utils;

namespace Consumer.Services.Tef
{
    public class ConfigTefPayGoViewModel
    {
        /// <summary>Tipo de Ambiente</summary>
        [System.ComponentModel.Description("Tipo de Ambiente")]
        public TiposAmbienteTef? Ambiente { get; set; }

        /// <summary> Adquirente (ou Provedor)</summary>
        [System.ComponentModel.Description("Adquirente (ou Provedor)")]
        public string Adquirente { get; set; }

        /// <summary>Senha Técnica</summary>
        [System.ComponentModel.Description("Senha Técnica")]
        public string SenhaTecnica { get; set; }

        /// <summary>Senha do Lojista</summary>
        [System.ComponentModel.Description("Senha do Lojista")]
        public string SenhaLojista { get; set; }

        /// <summary>Endereço (URL) do Servidor</summary>
        [System.ComponentModel.Description("Endereço (URL) do Servidor")]
        public string Endereco { get; set; }

        /// <summary>Porta do Servidor</summary>
        [System.ComponentModel.Description("Porta do Servidor")]
        public int Porta { get; set; }

        /// <summary>Loja</summary>
        [System.ComponentModel.Description("Loja")]
        public string Loja { get; set; }

        /// <summary>Usuário ADM</summary>
        [System.ComponentModel.Description("Usuário ADM")]
        public string UsuarioAdm { get; set; }




    }
}

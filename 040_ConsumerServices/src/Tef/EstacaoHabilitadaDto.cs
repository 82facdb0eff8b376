using Consumer.TefAbstractions;

namespace Consumer.Services.Tef
{
    /// <summary>
    /// One workstation row showing whether TEF is enabled on it, with its capture point and
    /// partner.
    /// </summary>
    public class EstacaoHabilitadaDto
    {
        /// <summary>Habilitado para uso do TEF</summary>
        public bool Habilitada { get; set; }

        /// <summary>Código</summary>
        public int Codigo { get; set; }

        /// <summary>Nome</summary>
        public string Nome { get; set; }

        /// <summary>Ponto de Captura (PayGo)</summary>
        public string PontoCaptura { get; set; }

        /// <summary>Parceiro de integração (TEF)</summary>
        public TefParceiros? Parceiro { get; set; }

    }
}

using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.Impressao
{
    /// <summary>
    /// Settings of one receipt. Largura is the printable width in millimetres; the content
    /// converts it to columns.
    /// </summary>
    public class CupomSettings
    {
        public string MaquinaID { get; set; }
        public bool ResumirTotal { get; set; }
        public int MaxColunasTabela { get; set; }
        public int Largura { get; set; }
        public ImpressaoLocalConfig ImpressaoLocal { get; set; }
    }
}

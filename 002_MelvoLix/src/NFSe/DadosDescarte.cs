namespace MelvoLix.NFSe
{
    /// <summary>
    /// a Tabela 18 contem os códigos e os erros que impossibilitam a emissão definitiva da NFS-e. O serviço de descarte deve ser utilizado nos casos onde pode ocorrer a regularização dessas inconsistências de emissão em uma nova emissão atribuindo o mesmo RPS.
    /// </summary>
    public abstract class DadosDescarte
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
    }

    /// <summary>
    /// Identifies the emission to discard by its gateway handle.
    /// </summary>
    public class DadosDescarteFormato1 : DadosDescarte
    {
        public int Handle { get; set; }
    }

    /// <summary>
    /// Identifies the emission to discard by RPS type, series and number.
    /// </summary>
    public class DadosDescarteFormato2 : DadosDescarte
    {
        public TiposRps TipoRps { get; set; }
        public string SerieRps { get; set; }
        public int NumRps { get; set; }
    }
}

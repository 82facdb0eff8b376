namespace Consumer.Common.Idiomas
{
    /// <summary>
    /// Culturas da região: a de formatação (datas, números, moeda) e a da interface (textos).
    /// </summary>
    public class IdiomaModel
    {
        public string Formato { get; set; }

        public string Interface { get; set; }
    }
}

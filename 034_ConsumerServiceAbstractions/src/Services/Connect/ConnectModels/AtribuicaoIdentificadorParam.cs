/*
 * Carries an identifier assignment request: origin text and current and new manager codes. The
 * three constructors fill none of the fields, the origin only, or all three.
 */
namespace Consumer.ServiceAbstractions.Services.Connect.ConnectModels
{
    public class AtribuicaoIdentificadorParam
    {
        public string Origem { get; set; }
        public int? CodigoGestorAtual { get; set; }
        public int? CodigoGestorNovo { get; set; }

        public AtribuicaoIdentificadorParam()
        {
        }

        /// <summary>
        /// Leaves both codes null.
        /// </summary>
        public AtribuicaoIdentificadorParam(string origem)
        {
            Origem = origem;
        }

        /// <summary>
        /// The new code is a non-nullable int, so this overload always sets CodigoGestorNovo, while
        /// the current code may be null.
        /// </summary>
        public AtribuicaoIdentificadorParam(string origem, int? codigoGestorAtual, int codigoGestorNovo)
        {
            Origem = origem;
            CodigoGestorAtual = codigoGestorAtual;
            CodigoGestorNovo = codigoGestorNovo;
        }
    }
}

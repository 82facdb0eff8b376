/*
 * Carries a base update request: an optional version and a flag to act only on nulls.
 */
namespace Consumer.ServiceAbstractions.Services.Connect.ConnectModels
{
    public class AtualizacaoBaseParam
    {
        public short? Versao { get; set; }
        public bool SomenteNulo { get; set; }

        public AtualizacaoBaseParam()
        {
        }

        /// <summary>
        /// Sets both fields; a null version is accepted.
        /// </summary>
        public AtualizacaoBaseParam(short? versao, bool somenteNulo)
        {
            Versao = versao;
            SomenteNulo = somenteNulo;
        }
    }
}

/*
 * Caches the first CONFIG row in Inicializar and serves it whole, as identification and receipt
 * message models, or updates its coordinates. Inicializar must run first, since every other method
 * reads the cached entity.
 */
using Consumer.CommonObjects.Logging;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Config
{
    public class ConfigService : ServiceContext
    {
        private CALVONO.Consumer.Data.Entities.CONFIG config;

        public ConfigService(CommonObjects.Logging.ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public ConfigService(CommonObjects.Logging.ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            config = Db.CONFIG.FirstOrDefault();
        }

        public void AtualizarLatLonEstabelecimento(double lat, double lng)
        {
            // The chained assignment sets the static clsParametros value first and then the
            // entity, so the in-memory value changes even if SaveChanges below throws.
            config.LAT = CALVONO.Common.clsParametros.Lat = lat;
            config.LON = CALVONO.Common.clsParametros.Lon = lng;
            Db.SaveChanges();
        }

        public CONFIG Selecionar()
        {
            return config;
        }

        public ConfigIdentificacaoEmpresaModel RetornarIdentificacao()
        {
            // CpfCnpj is CONFIG.CNPJ passed through Helper.SelecionarDigitosNumericos; the two
            // names come over unchanged.
            var retorno = new ConfigIdentificacaoEmpresaModel()
            {
                RazaoSocial = config.RAZAOSOCIAL,
                NomeFantasia = config.NOMEESTABELECIMENTO,
                CpfCnpj = Helper.SelecionarDigitosNumericos(config.CNPJ)
            };
            return retorno;
        }

        public ConfigMensagensCupom RetornarMensagensCupom()
        {
            var retorno = new ConfigMensagensCupom()
            {
                Mensagem2 = config.MENSAGEMCUPOM2,
            };
            return retorno;
        }
    }
}

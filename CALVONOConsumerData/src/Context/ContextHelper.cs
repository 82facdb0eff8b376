using System;
using System.IO;
using Consumer.Common.Mobile;
using Consumer.Db.Firebird;
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;

namespace CALVONO.Consumer.Data.Context
{
    public static class ContextHelper
    {
        /// <summary>
        /// Monta a string de conexão a partir do arquivo de configuração do mobile
        /// (<see cref="FbConfigMobile.Path"/>); sem o arquivo retorna null.
        /// </summary>
        public static string GetConnString()
        {
            if (!File.Exists(FbConfigMobile.Path))
                return null;

            var config = JsonConvert.DeserializeObject<FbConfigMobile>(File.ReadAllText(FbConfigMobile.Path));

            var builder = new FbConnectionStringBuilder
            {
                DataSource = config.server,
                Database = config.database,
                UserID = FbConstantes.FbUser,
                // ISC_PASSWORD (the Firebird tools' setting) names another SYSDBA password; without it the product's own.
                Password = Environment.GetEnvironmentVariable("ISC_PASSWORD") ?? FbConstantes.FbPass,
                Charset = "ISO8859_1",
                Pooling = config.usepool,
                Port = config.instance == "FirebirdConsumer" ? FbConstantes.PortaFirebirdConsumer : FbConstantes.PortaFirebirdDefault
            };

            return builder.ToString();
        }
    }
}

/*
 * Builds Firebird connection strings from an FbInstance/FbSettings pair or from loose parameters.
 * Every result passes through BuildConnectionInternal, so each string ends with the PT_BR
 * collation. The instance-based overloads choose the server type, password and port from the build
 * type and the Firebird instance. Every public method catches any exception and returns null
 * instead of throwing, so callers must check for null.
 */
using FirebirdSql.Data.FirebirdClient;
using Consumer.Common;
using System;
using System.IO;

namespace Consumer.Db.Firebird.FireBirdv2
{
    /// <summary>
    /// Classe para criar a string de conexão com o Firebird
    /// </summary>
    public class FbConnectionBuilder
    {
        /// <summary>
        /// Método para criar string de conexão com padrões do consumer
        /// </summary>
        private static FbConnectionStringBuilder CreateConnectionStringBuilderInternal(FbServerType serverType, FbSettings settings)
        {
            // Charset is fixed to ISO and the connection timeout to 30 seconds.
            FbConnectionStringBuilder connstring = new FbConnectionStringBuilder();
            connstring.ServerType = serverType;
            connstring.DataSource = settings.NomeServer;
            connstring.UserID = settings.UserName;
            connstring.Password = settings.Password;
            connstring.Charset = FbCharSets.Iso;
            connstring.Pooling = true;
            connstring.ConnectionTimeout = 30;
            connstring.Port = settings.Port;
            // This later assignment replaces the Pooling value set above, so pooling follows
            // settings.UsePool.
            connstring.Pooling = settings.UsePool;

            // Path.Combine joins folder and file name; if DatabaseName is a rooted path,
            // Path.Combine returns it alone.
            connstring.Database = Path.Combine(settings.PathServer, settings.DatabaseName);

            return connstring;
        }

        private static FbConnectionStringBuilder CreateConnectionStringBuilderInternal(
            bool defaultSrv,
            string senha, string caminho, int? porta, bool? usarPool
            )
        {
            // true selects a standalone server (Default), false the in-process Embedded engine.
            FbServerType serverType = defaultSrv ? FbServerType.Default : FbServerType.Embedded;

            // DataSource is always the local machine name and the user is always
            // FbConstantes.FbUser; a null usarPool turns pooling on.
            FbConnectionStringBuilder connstring = new FbConnectionStringBuilder()
            {
                ServerType = serverType, // Se a máquina for o servidor, usar o default, senão usar embedded
                DataSource = Environment.MachineName,
                UserID = FbConstantes.FbUser,
                Password = senha,
                Charset = FbCharSets.Iso,
                Pooling = usarPool ?? true,
                ConnectionTimeout = 30
            };

            // With no port given, the builder keeps its own default port.
            if (porta.HasValue)
                connstring.Port = porta.Value;

            connstring.Database = caminho;

            return connstring;
        }

        /// <summary>
        /// Método para montar e finalizar a string
        /// </summary>
        private static String BuildConnectionInternal(FbConnectionStringBuilder builder)
        {
            // Ensures a separator before the extra keyword, so "a=1" becomes "a=1;collate=PT_BR;"
            // while "a=1;" only gets the suffix.
            String str = builder.ToString();

            if (!str.EndsWith(";"))
                str += ";";

            str += "collate=PT_BR;";

            return str;
        }

        public static String GetConnectionString(FbEnvironment env)
        {
            return GetConnectionString(env.Instance, env.Settings);
        }

        public static String GetConnectionString(FbInstance instance, FbSettings settings)
        {
            try
            {
                // Usar embedded se a build for Local
                FbServerType serverType = FbServerType.Default;
                if (instance.TipoBuild == TipoBuildEnum.BuildLocalCliente)
                    serverType = FbServerType.Embedded;

                // Writes into the caller's settings object, replacing any password and port
                // already there with the default instance's values, which the FirebirdConsumer
                // instance then overrides.
                settings.Password = FbConstantes.FbPass;
                settings.Port = FbConstantes.PortaFirebirdDefault;

                if (instance.InstanciaFirebird == InstanciasFirebird.FirebirdConsumer)
                {
                    settings.Password = FbConstantes.FbPassFirebirdConsumer;
                    settings.Port = FbConstantes.PortaFirebirdConsumer;
                }

                return BuildConnectionInternal(CreateConnectionStringBuilderInternal(serverType, settings));
            }
            catch (Exception)
            {
                // Any failure, including a null instance or settings, yields null rather than an
                // exception.
                return null;
            }
        }

        public static String GetConnectionString(bool defaultSrv, string senha, string caminho, int? porta, bool? usarPool)
        {
            try
            {
                return BuildConnectionInternal(CreateConnectionStringBuilderInternal(
                    defaultSrv,
                    senha, caminho, porta, usarPool
                ));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Always targets a server on the local machine with pooling on; only the password and port
        /// depend on the instance.
        /// </summary>
        public static String GetConnectionString(InstanciasFirebird instancia, String caminho)
        {
            try
            {
                String pass = FbConstantes.FbPass;
                int porta = FbConstantes.PortaFirebirdDefault;

                if (instancia == InstanciasFirebird.FirebirdConsumer)
                {
                    pass = FbConstantes.FbPassFirebirdConsumer;
                    porta = FbConstantes.PortaFirebirdConsumer;
                }

                return BuildConnectionInternal(CreateConnectionStringBuilderInternal(
                    true,
                    pass, caminho, porta, true
                ));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses an existing connection string, replaces only its charset and re-adds the
        /// collation suffix; an unparsable source returns null.
        /// </summary>
        public static String ChangeConnectionString(String sourceConnection, String charSet)
        {
            try
            {
                return BuildConnectionInternal(
                    new FbConnectionStringBuilder(sourceConnection) { Charset = charSet }
                );
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

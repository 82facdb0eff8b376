/*
 * Writes and reads LOGGERAL rows. The detailed Salvar overload builds an entry stamped with the
 * database server's time through srvDb and hands it to the entity overload, which adds and saves
 * it. That overload therefore needs Inicializar to have created srvDb first. Pesquisar returns the
 * entries in a period, oldest first, projected into LogGeralDto. Errors come back as unsuccessful
 * responses rather than exceptions.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Geral
{
    public class LogGeralService : ServiceContext
    {
        private DbService srvDb;
        public LogGeralService(ILogger logger, string connectionString) : base(logger, connectionString)
        { }

        public LogGeralService(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        public override void Inicializar()
        {
            srvDb = new DbService(Logger, this.Db);
        }

        public IExecutionResponse Salvar(LOGGERAL modelo)
        {
            IExecutionResponse response = null;
            try
            {
                this.Db.LOGGERAL.Add(modelo);
                Db.SaveChanges();
                response = new ExecutionResponse()
                {
                    Message = LogGeralServiceRes.LogSalvoComSucesso
                };
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
            return response;
        }

        /// <summary>
        /// Takes the timestamp from the database server rather than the local clock; the
        /// description passes through LadoEsquerdo(300) before it is stored.
        /// </summary>
        public IExecutionResponse Salvar(string origem, long codigoOrigem, string descricao, int? codigoUsuario)
        {
            var item = new LOGGERAL
            {
                DATAHORAOPERACAO = srvDb.ObterDataHoraServidor(),
                ORIGEM = origem,
                CODIGOORIGEM = codigoOrigem,
                DESCRICAO = descricao.LadoEsquerdo(300),
                CODIGOUSUARIOLOGIN = codigoUsuario
            };
            return Salvar(item);
        }

        /// <summary>
        /// Both ends of the period are inclusive, so an entry at exactly Termino is returned. Any
        /// exception while the query is built or run comes back as an error ListResponse.
        /// </summary>
        public ListResponse<LogGeralDto> Pesquisar(LogGeralPesquisaParam param)
        {
            try
            {
                // Login falls back to the user code as text when no USUARIOS row is linked to the
                // entry.
                var query = this.Db.LOGGERAL
                    .Where(r => r.DATAHORAOPERACAO >= param.Periodo.Inicio && r.DATAHORAOPERACAO <= param.Periodo.Termino)
                    .OrderBy(r => r.DATAHORAOPERACAO)
                    .Select(r => new LogGeralDto()
                    {
                        DataHoraOperacao = r.DATAHORAOPERACAO,
                        Origem = r.ORIGEM,
                        CodigoUsuarioLogin = r.CODIGOUSUARIOLOGIN,
                        Descricao = r.DESCRICAO,
                        Login = r.USUARIOS != null ? r.USUARIOS.LOGIN : r.CODIGOUSUARIOLOGIN.ToString()
                    })
                ;
                return new ListResponse<LogGeralDto>(query.ToList());
            }
            catch (Exception ex)
            {
                return new ListResponse<LogGeralDto>(ex);
            }
        }
    }
}

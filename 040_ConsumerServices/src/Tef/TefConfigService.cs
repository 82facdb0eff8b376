/*
 * Reads and writes TEF settings, which are stored as group, parameter and value rows in TEFCONFIG,
 * and uses them to decide whether a station may take TEF payments. The typed Salvar overloads turn
 * a view model into key/value pairs, which SalvarConfig stages row by row and commits with one
 * SaveChanges. RetornarConfig and its generic form read single values back, and
 * RetornarConfigGeral and RetornarConfigPayGo rebuild view models from them. The partner in the
 * Geral group also names the group that holds PayGo values and the key for per-station values, so
 * the general settings drive every partner read and write.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services;
using Consumer.Services.Financeiro;
using Consumer.TefAbstractions;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Tef
{
    public class TefConfigService : ServiceContext
    {
        /// <summary>
        /// Set only by Inicializar and used by SalvarConfigItem to get the server's date and time,
        /// so Inicializar must run before any save.
        /// </summary>
        private DbService srvDb;

        public List<KeyValuePair<string, string>> RetornarParceiros()
        {
            return EnumHelper.GetEnumNamesAndDescriptions<TefParceirosLista>();
        }

        public List<KeyValuePair<string, string>> RetornarOpcoesPagamento()
        {
            return EnumHelper.GetEnumNamesAndDescriptions<TefOpcoesPagamento>();
        }

        public List<KeyValuePair<string, string>> RetornarAmbientes()
        {
            List<KeyValuePair<string, string>> result = null;

            // Em modo debug, libera a opcao de ambiente sandbox para facilitar testes.
            if (Debugger.IsAttached)
            {
                result = EnumHelper.GetEnumNamesAndDescriptions<TiposAmbienteTef>();
            }
            else
            {
                // Para cliente somente permite ambiente real de pagamento
                result = EnumHelper.GetEnumNamesAndDescriptions<TiposAmbienteTefCliente>();
            }

            return result;
        }

        public List<KeyValuePair<string, string>> RetornarMeiosPagamento()
        {
            return EnumHelper.GetEnumNamesAndDescriptions<MeiosPagamento>();
        }

        /// <summary>
        /// Station-level PayGo values do not go into TEFCONFIG. They go through the station config
        /// service, keyed by the station code and the partner currently stored in the general
        /// settings.
        /// </summary>
        public IExecutionResponse Salvar(ConfigTefPayGoEstacaoViewModel config)
        {
            var valores = new List<KeyValuePair<string, string>>() 
            {
                new KeyValuePair<string, string>("PontoCaptura", config.PontoCaptura),
                new KeyValuePair<string, string>("Diretorio", config.Diretorio)
            };

            var configGeral = RetornarConfigGeral();
            var srvConfigEstacao = SrvFactory.CriarConfigEstacaoService();

            return srvConfigEstacao.Salvar(config.CodigoEstacao, configGeral.Model.Parceiro.ToString(), valores);
        }

        /// <summary>
        /// Reads back the two values that the station-level Salvar writes, using the same station
        /// and partner keys. Each field takes whatever Model the Selecionar call returns.
        /// </summary>
        public SingleResponse<ConfigTefPayGoEstacaoViewModel> RetornarConfigPayGoEstacao(short codigoEstacao)
        {
            var defaultRetorno = new ConfigTefPayGoEstacaoViewModel();
            var parceiro = RetornarConfigGeral().Model.Parceiro.ToString();

            var srv = SrvFactory.CriarConfigEstacaoService();

            defaultRetorno.CodigoEstacao = codigoEstacao;
            defaultRetorno.PontoCaptura = srv.Selecionar(codigoEstacao, parceiro, "PontoCaptura").Model;
            defaultRetorno.Diretorio = srv.Selecionar(codigoEstacao, parceiro, "Diretorio").Model;

            return new SingleResponse<ConfigTefPayGoEstacaoViewModel>(defaultRetorno);
        }

        public TefConfigService()
        {
        }

        public override void Inicializar()
        {
            // Shares this service's logger and context, so timestamps come from the same database
            // that the config rows are saved to.
            srvDb = new DbService(base.Logger, base.Db);
        }

        #region Classe interna e privada

        #region "Métodos para salvar e retornar as configurações de forma genérica"

        /// <summary>
        /// Returns the first row that matches both group and parameter, or null. Because the query
        /// is tracked, SalvarConfigItem can change the returned row and have it saved later.
        /// </summary>
        private TEFCONFIG SelecionarConfig(string grupo, string parametro)
        {
            var conf = (from r in base.Db.TEFCONFIG
                        where r.GRUPO == grupo && r.PARAMETRO == parametro
                        select r).FirstOrDefault();

            return conf;
        }

        /// <summary>
        /// Stages one value but does not save it. A missing row is created with DATAINSERT, and an
        /// existing row gets DATAUPDATE; both use the server time. A new entity still has CODIGO 0
        /// and is marked Added, while a loaded one is marked Modified.
        /// </summary>
        private void SalvarConfigItem(string grupo, string parametro, string valor)
        {
            var conf = SelecionarConfig(grupo, parametro);
            var dataHora = srvDb.ObterDataHoraServidor();

            if (conf == null)
            {
                conf = new TEFCONFIG
                {
                    GRUPO = grupo,
                    PARAMETRO = parametro,
                    DATAINSERT = dataHora
                };
            }
            else
            {
                conf.DATAUPDATE = dataHora;
            }

            conf.VALOR = valor;
            // incluimos o registro
            base.Db.Entry(conf).State = conf.CODIGO == 0 ? EntityState.Added : EntityState.Modified;
        }

        /// <summary>
        /// An empty list fails before the database is touched. Otherwise every pair is staged under
        /// the same group and committed with one SaveChanges. Any exception becomes a failed
        /// response that carries the innermost exception message.
        /// </summary>
        private ExecutionResponse SalvarConfig(string grupo, List<KeyValuePair<string, string>> valores)
        {
            ExecutionResponse result;

            if (valores.Count == 0)
            {
                result = new ExecutionResponse(false, TefConfigServiceRes.NaoExistemValoresParaSalvar);
                return result;
            }

            try
            {
                foreach (var item in valores)
                {
                    SalvarConfigItem(grupo, item.Key, item.Value);
                }


                base.Db.SaveChanges();
                result = new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                result = new ExecutionResponse(false, PadraoRes.ErroAoSalvar + Environment.NewLine + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        #endregion

        #endregion

        /// <summary>
        /// Writes the three general settings as text under the Geral group;
        /// RetornarConfigGeralInternal parses them back.
        /// </summary>
        public ExecutionResponse Salvar(ConfigTefGeralViewModel config)
        {
            var valores = new List<KeyValuePair<string, string>>() 
            {
                new KeyValuePair<string, string>("UtilizaTef", config.UtilizaTef.ToString()),
                new KeyValuePair<string, string>("Parceiro", config.Parceiro.ToString()),
                new KeyValuePair<string, string>("OpcaoPagamento", config.OpcaoPagamento.ToString())
            };

            return SalvarConfig(TefConfigGrupos.Geral.ToString(), valores);
        }

        /// <summary>
        /// Stores these values under a group named after the current partner. If the partner
        /// changes, RetornarConfigPayGo reads a different group until these values are saved again.
        /// </summary>
        public ExecutionResponse Salvar(ConfigTefPayGoViewModel config)
        {
            var valores = new List<KeyValuePair<string, string>>() 
            {
                new KeyValuePair<string, string>("Ambiente", config.Ambiente.ToString()),
                new KeyValuePair<string, string>("Adquirente", config.Adquirente.ToString()),
                new KeyValuePair<string, string>("SenhaTecnica", config.SenhaTecnica),
                new KeyValuePair<string, string>("SenhaLojista", config.SenhaLojista),
                new KeyValuePair<string, string>("Endereco", config.Endereco),
                new KeyValuePair<string, string>("Porta", config.Porta.ToString()),
                new KeyValuePair<string, string>("Loja", config.Loja.ToString()),
                new KeyValuePair<string, string>("UsuarioAdm", config.UsuarioAdm.ToString())
            };

            var configGeral = RetornarConfigGeral();
            return SalvarConfig(configGeral.Model.Parceiro.ToString(), valores);
        }

        /// <summary>
        /// Saves one parameter in the given group; for example, Salvar(TefConfigGrupos.Geral,
        /// "UtilizaTef", "True") turns the integration on.
        /// </summary>
        public ExecutionResponse Salvar(TefConfigGrupos grupo, string parametro, string valor)
        {
            var valores = new List<KeyValuePair<string, string>>() 
            { 
                new KeyValuePair<string, string>(parametro, valor) 
            };
         
            return SalvarConfig(grupo.ToString(), valores);
        }

        /// <summary>
        /// A missing row is reported as a failure with a null Model, and exceptions are returned as
        /// failures instead of being thrown. A row that is found returns VALOR exactly as stored,
        /// even when it is empty.
        /// </summary>
        public SingleResponse<string> RetornarConfig(string grupo, string parametro)
        {
            SingleResponse<string> result = null;

            try
            {
                var item = SelecionarConfig(grupo, parametro);

                if (item == null)
                {
                    result = new SingleResponse<string>(false, string.Format(TefConfigServiceRes.ParametroDoGrupoNaoEncontrado, parametro, grupo)) { Model = null };
                    return result;
                }

                result = new SingleResponse<string> { Model = item.VALOR };
            }
            catch (Exception ex)
            {
                // Caso ocorra exceção retorna como resposta nao bem-sucedida com o model null.
                result = new SingleResponse<string>(false, string.Format(TefConfigServiceRes.ErroAoRetornarParametroGrupo, parametro, grupo) + " " + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        /// <summary>
        /// A failed read keeps its failure and gets default(T) as Model. For types other than
        /// string, an empty value skips conversion and also gives default(T): an empty Porta reads
        /// as 0 and an empty UtilizaTef as false. An exception during conversion becomes a failed
        /// response.
        /// </summary>
        public SingleResponse<T> RetornarConfig<T>(string grupo, string parametro)
        {
            SingleResponse<T> result;
            var res = default(T);

            // Converte resultado para o tipo informado
            try
            {
                var readResult = this.RetornarConfig(grupo, parametro);

                if ((!readResult.Success))
                {
                    result = readResult.ToSingleResponse<T>();
                    result.Model = res;
                    return result;
                }

                if (typeof(T) == typeof(string) || !string.IsNullOrEmpty(readResult.Model))
                {
                    res = readResult.Model.ChangeType<T>();
                }

                result = new SingleResponse<T> { Model = res };
            }
            catch (Exception ex)
            {
                result = new SingleResponse<T>(false, string.Format(TefConfigServiceRes.ErroAoRetornarValorDoParametroGrupo, parametro, grupo) + " " + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        /// <summary>
        /// Does not catch exceptions, so the callers in this class wrap it. Enum.TryParse fails on
        /// missing or unknown text, which leaves Parceiro and OpcaoPagamento as the new view model
        /// had them; an unset UtilizaTef reads as false.
        /// </summary>
        private ConfigTefGeralViewModel RetornarConfigGeralInternal()
        {
            var ret = new ConfigTefGeralViewModel();
            var grupo = TefConfigGrupos.Geral.ToString();
            
            ret.UtilizaTef = RetornarConfig<bool>(grupo, "UtilizaTef").Model;

            TefParceiros parceir;

            if (Enum.TryParse(RetornarConfig(grupo, "Parceiro").Model, out parceir))
                ret.Parceiro = parceir;

            TefOpcoesPagamento opcao;

            if (Enum.TryParse(RetornarConfig(grupo, "OpcaoPagamento").Model, out opcao))
                ret.OpcaoPagamento = opcao;

            return ret;
        }

        /// <summary>
        /// Turns any exception from the internal read into a failed response instead of letting it
        /// propagate.
        /// </summary>
        public SingleResponse<ConfigTefGeralViewModel> RetornarConfigGeral()
        {
            try
            {
                return new SingleResponse<ConfigTefGeralViewModel>(RetornarConfigGeralInternal());
            }
            catch (Exception ex)
            {
                return new SingleResponse<ConfigTefGeralViewModel>(ex);
            }
        }

        /// <summary>
        /// Reads from the group named after the current partner. Ambiente and Adquirente keep their
        /// view model defaults when the stored value is missing or cannot be parsed. Porta is 0
        /// when its value is empty or unreadable, and the other strings are copied as read, which
        /// is null when their row is absent.
        /// </summary>
        public SingleResponse<ConfigTefPayGoViewModel> RetornarConfigPayGo()
        {
            var ret = new ConfigTefPayGoViewModel();
            string value;

            var parceiro = RetornarConfigGeral().Model.Parceiro.ToString();

            value = RetornarConfig(parceiro, "Ambiente").Model;
            TiposAmbienteTef ambiente;

            if (Enum.TryParse(value, out ambiente))
                ret.Ambiente = ambiente;

            value = RetornarConfig(parceiro, "Adquirente").Model;

            if (!string.IsNullOrEmpty(value))
                ret.Adquirente = value;

            ret.SenhaTecnica = RetornarConfig(parceiro, "SenhaTecnica").Model;
            ret.SenhaLojista = RetornarConfig(parceiro, "SenhaLojista").Model;
            ret.Endereco = RetornarConfig(parceiro, "Endereco").Model;
            ret.Porta = RetornarConfig<int>(parceiro, "Porta").Model;
            ret.Loja = RetornarConfig(parceiro, "Loja").Model;
            ret.UsuarioAdm = RetornarConfig(parceiro, "UsuarioAdm").Model;

            return new SingleResponse<ConfigTefPayGoViewModel>(ret);
        }

        /// <summary>
        /// Lists acquirers that are not soft-deleted, ordered by SIGLA and untracked; an exception
        /// becomes a failed list response.
        /// </summary>
        public ListResponse<TEFADQUIRENTE> RetornarAdquirentes()
        {
            try
            {
                var data =
                    base.Db.TEFADQUIRENTE.Where(r => r.DATADELETE == null)
                    .AsNoTracking()
                    .OrderBy(r => r.SIGLA)
                    .ToList();

                return new ListResponse<TEFADQUIRENTE>(data);
            }
            catch (Exception ex)
            {
                return new ListResponse<TEFADQUIRENTE>(ex);
            }
        }

        /// <summary>
        /// Uses the stored payment option when one is set and SemprePerguntar otherwise; only an
        /// exception produces a failed response.
        /// </summary>
        public SingleResponse<TefOpcoesPagamento> EscolherMeioPagamento()
        {
            SingleResponse<TefOpcoesPagamento> result;
            var defaultValue = TefOpcoesPagamento.SemprePerguntar;

            try
            {
                var configGeral = this.RetornarConfigGeralInternal();
                if (configGeral.OpcaoPagamento.HasValue) defaultValue = configGeral.OpcaoPagamento.Value;
                result = new SingleResponse<TefOpcoesPagamento>(defaultValue);
            }
            catch (Exception ex)
            {
                // Caso ocorra exceção retorna como resposta nao bem-sucedida.
                result = new SingleResponse<TefOpcoesPagamento>(false, TefOrchestratorServiceRes.ErroAoVerificarMeioPagamento + " " + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }

        /// <summary>
        /// A disabled integration and an unknown station name both still give a successful
        /// response, with Habilitada false and a message that explains why. Otherwise the station
        /// counts as enabled when it has a capture point. With no capture point, it is enabled only
        /// when the partner is Pdv. RetornarConfigPayGoEstacao copies the requested code into
        /// CodigoEstacao, so the code comparison matches here.
        /// </summary>
        public SingleResponse<EstacaoHabilitadaDto> VerificarEstacaoHabilitada(string nomeEstacao)
        {
            SingleResponse<EstacaoHabilitadaDto> result;

            try
            {
                var resultMessage = string.Empty;
                var estacaoHabilitada = new EstacaoHabilitadaDto { Habilitada = false };
                var configGeral = this.RetornarConfigGeralInternal();

                // Verifica se estação esta habilitada
                if (!configGeral.UtilizaTef)
                {
                    result = new SingleResponse<EstacaoHabilitadaDto>(true, TefOrchestratorServiceRes.IntegracaomTefDesabilitada, estacaoHabilitada);
                    return result;
                }

                // valida estacao corrente
                var estacao = this.SrvCreator.CriarEstacaoService().Selecionar(nomeEstacao);

                if (estacao == null)
                {
                    result = new SingleResponse<EstacaoHabilitadaDto>(true, string.Format(TefOrchestratorServiceRes.EstacaoNaoLocalizada, nomeEstacao), estacaoHabilitada);
                    return result;
                }

                estacaoHabilitada.Codigo = estacao.CODIGO;
                estacaoHabilitada.Nome = estacao.NOME;

                var configPayGo = this.RetornarConfigPayGoEstacao(estacao.CODIGO);

                if (!configPayGo.Success)
                {
                    // Rethrown so that the ResponseException handler below returns this failed
                    // read as the method's response.
                    throw new ResponseException(configPayGo);
                }

                var estacaoUsandoTef = false;

                if (string.IsNullOrEmpty(configPayGo.Model.PontoCaptura))
                {
                    if (configGeral.Parceiro == TefParceiros.Pdv && configPayGo.Model.CodigoEstacao == estacao.CODIGO)
                    {
                        estacaoUsandoTef = true;
                    }
                }
                else
                {
                    estacaoUsandoTef = true;
                }

                if (estacaoUsandoTef)
                {
                    estacaoHabilitada.Habilitada = true;
                    estacaoHabilitada.PontoCaptura = configPayGo.Model.PontoCaptura;
                    estacaoHabilitada.Parceiro = configGeral.Parceiro;

                    // For an enabled Pdv station without a capture point, the message shows an
                    // empty capture point.
                    resultMessage = string.Format(TefOrchestratorServiceRes.EstacaoHabilitadaPontoCaptura, nomeEstacao, configPayGo.Model.PontoCaptura);
                }
                else
                {
                    resultMessage = string.Format(TefOrchestratorServiceRes.EstacaoNaoHabilitada, nomeEstacao);
                }

                result = new SingleResponse<EstacaoHabilitadaDto>(true, resultMessage, estacaoHabilitada);
            }
            catch (ResponseException ex)
            {
                result = ex.Response.ToSingleResponse<EstacaoHabilitadaDto>();
            }
            catch (Exception ex)
            {
                result = new SingleResponse<EstacaoHabilitadaDto>(false, string.Format(TefOrchestratorServiceRes.ErroAoVerificarEstacao, nomeEstacao) + " " + ex.GetInnerMostExceptionMessage());
            }

            return result;
        }
    }
}

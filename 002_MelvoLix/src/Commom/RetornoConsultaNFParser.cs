namespace MelvoLix.Commom
{
    using System;
    using System.Collections.Generic;
    using Consumer.CommonObjects.Logging;
    using Consumer.CommonObjects.Responses;
    using Consumer.Utils.Extensions.Logging;
    using CALVONO.Common;
    using CALVONO.Common.Extensions;
    using CALVONO.Common.Fiscal;

    public class RetornoConsultaNFParser
    {
        private ILogger logger;
        private ModelosDocumentoFiscal modeloDocFiscal;

        public RetornoConsultaNFParser(ILogger logger, ModelosDocumentoFiscal modelo)
        {
            this.logger = logger;
            this.modeloDocFiscal = modelo;
        }

        /// <summary>
        /// Parses one comma-separated line into a record by position against campos. A count
        /// mismatch returns failure with Model null.
        /// </summary>
        private SingleResponse<DadosNFViewModel> ParseItem(string conteudo, string[] campos)
        {
            DadosNFViewModel item = null;

            string dataEmissao = string.Empty;
            string horaEmissao = string.Empty;
            string chaveCancelamento = string.Empty;
            // Commas inside a value would shift every later column and trigger the count mismatch.
            string[] valores = conteudo.Split(new string[] { "," }, StringSplitOptions.None);
            if (campos.Length != valores.Length)
            {
                // Entra neste trecho quando a quantidade de itens do arquivo recebido é diferente da quantidade de campos que foi enviada.
                // Mesmo retornado sucesso = false, é necessário preencher a mensagem original para o chamador, pois nela contém o retorno que deve ser salvo na base.
                string message = string.Format("A quantidade de valores ({0}) não corresponde à quantidade de campos ({1}) ({2}).", valores.Length, campos.Length, conteudo);
                SingleResponse<DadosNFViewModel> erroValoresIncompativeis = new SingleResponse<DadosNFViewModel>(false, message);
                return erroValoresIncompativeis;
            }
            else
            {
                item = new DadosNFViewModel(conteudo);
                for (int i = 0; i < campos.Length; i++)
                {
                    // This break is never reached, because the earlier check already guarantees
                    // equal lengths.
                    if (valores.Length < i)
                    {
                        // Se entrar neste trecho significa que o array de valores recebido não contém a mesma quantidade de itens do array de campos (informação que comunica qual o campo de cada posição de valor).
                        break;
                    }

                    KeyValuePair<string, string> item1 = new KeyValuePair<string, string>(campos[i], valores[i]);

                    // Adiciona todos os valores encontrados na sub-classe Valores
                    item.Valores.Add(item1);

                    // Unknown keys are kept only in Valores. Some keys take aliases, such as
                    // cnf/codnf, ncfe/nnf and xmotivo/motivo.
                    if (item1.Key == "nlote")
                    {
                        item.Lote = item1.Value.ToInt32OrNull();
                    }
                    else if (item1.Key == "chave")
                    {
                        item.Chave = item1.Value;
                    }
                    else if (item1.Key == "codnf" || item1.Key == "cnf")
                    {
                        item.CodNF = item1.Value.ToInt32OrNull();
                    }
                    else if (item1.Key == "serie")
                    {
                        item.Serie = item1.Value.ToInt32OrNull();
                    }
                    else if (item1.Key == "nnf" || item1.Key == "ncfe")
                    {
                        item.NumNF = item1.Value.ToInt32OrNull();
                    }
                    else if (item1.Key == "cstat")
                    {
                        item.CodStat = item1.Value.ToInt16OrNull();
                    }
                    else if (item1.Key == "situacao")
                    {
                        item.Situacao = item1.Value;
                    }
                    else if (item1.Key == "situacaoedoc")
                    {
                        item.SituacaoEdoc = item1.Value;
                    }
                    else if (item1.Key == "motivo" || item1.Key == "xmotivo")
                    {
                        item.Motivo = item1.Value;
                    }
                    else if (item1.Key == "dtemissao")
                    {
                        // Date and time come as separate columns and are combined after the loop,
                        // so their order in campos does not matter.
                        dataEmissao = item1.Value;
                    }
                    else if (item1.Key == "hemi")
                    {
                        horaEmissao = item1.Value;
                    }
                    else if (item1.Key == "valortotal")
                    {
                        // Parsed with en-US number formatting to 2 decimals, so "12.50" gives
                        // 12.50.
                        item.ValorTotal = item1.Value.ToDecimalOrNullFromEnUs(2);
                    }
                    else if (item1.Key == "nprotcanc")
                    {
                        item.NumProtCancelamento = item1.Value.ToInt64OrNull();
                    }
                    else if (item1.Key == "chavecanc")
                    {
                        chaveCancelamento = item1.Value;
                    }
                    else if (item1.Key == "modoentrada")
                    {
                        item.ModoEntrada = item1.Value;
                    }
                    else if (item1.Key == "numerocaixa")
                    {
                        item.NumeroCaixa = item1.Value.ToInt32OrNull();
                    }
                    else if (item1.Key == "docdestinatario")
                    {
                        item.DocumentoDestinatario = item1.Value;
                    }
                }

                // Runs even when dtemissao or hemi were not requested, leaving both parts empty.
                item.DataEmissao = dataEmissao.ConvertToDateTimeFromParts(horaEmissao);

                // A chave somente não será retornada quando o usuário solicitar somente os campos de cancelamento (chave de cancelamento e protocolo de cancelamento).
                // Neste caso o sistema cliente que deverá identificar se houve sucesso ou não cruzando este retorno com o sistema cliente (pelo campo chave de cancelamento).
                // Como não há passagem da chave de acesso (por não ter sido solicitada) deve-se utilizar a chave de acesso de cancelamento.
                if (!item.Serie.HasValue)
                {
                    // Utiliza-se a chave de cancelamento, pois nesta situação o layout foi parametrizado para receber os campos de cancelamento e por estes campos terem sido solicitados, significa que desejado o retorno do cancelamento (por este motivo nao é utilizado o if).
                    string chaveParse = string.IsNullOrEmpty(item.Chave) ? chaveCancelamento : item.Chave;
                    ChaveAcessoNota chaveAcesso = ChaveAcessoNF.Parse(this.logger, chaveParse, modeloDocFiscal);
                    item.Serie = chaveAcesso.Serie;
                }
            }

            var ret = new SingleResponse<DadosNFViewModel>
            {
                Message = "Análise dos valores realizada com sucesso.",
                Model = item
            };

            return ret;
        }

        /// <summary>
        /// Splits the reply by caractereQuebra and parses each line. This succeeds if at least one
        /// line parses, while failed lines are only logged.
        /// </summary>
        public SingleResponse<RetornoConsultaNF> Parse(string conteudo, string[] campos, string caractereQuebra = "\n")
        {
            SingleResponse<RetornoConsultaNF> retorno = null;
            RetornoConsultaNF retConsulta = null;
            List<DadosNFViewModel> itens = new List<DadosNFViewModel>();
            SingleResponse<DadosNFViewModel> retornoParse = null;
            string msgErro = null;

            // Created before validation so the original text reaches the caller on every path,
            // including exceptions.
            retConsulta = new RetornoConsultaNF(conteudo);
            try
            {
                if (string.IsNullOrEmpty(conteudo))
                {
                    throw new ResponseException("Conteúdo nulo ou vazio.");
                }

                // Error and "not found" replies are recognised by their prefix and end as a failed
                // response.
                if (conteudo.StartsWith("EXCEPTION"))
                {
                    throw new ResponseException("Ocorreu um erro ao consultar a nota (" + conteudo + ").");
                }

                // NenhumItemEncontrado lets callers tell "no data" apart from a real error, since
                // both return failure.
                if (conteudo.StartsWith("Nenhum", StringComparison.InvariantCultureIgnoreCase))
                {
                    retConsulta.NenhumItemEncontrado = true;
                    throw new ResponseException("Nenhum conteúdo encontrado para a solicitação (" + conteudo + ").");
                }

                // Default message for when no line parses. It is replaced by the last line's error
                // whenever any line fails.
                msgErro = "Não foi possível analisar o retorno de todas as notas: (retorno original: " + conteudo + ").";

                // A trailing break character produces an empty last line, which fails the count
                // check and is skipped.
                string[] arrConteudo = conteudo.Split(new string[] { caractereQuebra }, StringSplitOptions.None);
                foreach (string conteudoNota in arrConteudo)
                {
                    retornoParse = this.ParseItem(conteudoNota, campos);

                    if (!retornoParse.Success)
                    {
                        logger?.WriteResponse(retornoParse);
                        msgErro = retornoParse.ErrorMessage;
                        continue;
                    }
                    else
                    {
                        itens.Add(retornoParse.Model);
                    }
                }

                // Define a lista de documentos.
                if (itens.Count > 0)
                {
                    retConsulta.Itens = itens;

                    // A mensagem desta response nao é visualizada em lugar algum, então não tem problema de ser uma leitura dos itens.
                    retorno = new SingleResponse<RetornoConsultaNF>(true, "Análise de valores da lista realizada com sucesso.");
                }
                else
                {
                    logger?.WriteInfo(conteudo);

                    // A mensagem desta response nao é visualizada em lugar algum, então não tem problema de ser uma leitura dos itens.
                    retorno = new SingleResponse<RetornoConsultaNF>(false, msgErro);
                }
            }
            catch (ResponseException ex)
            {
                logger?.WriteInfo(ex.Message);
                retorno = new SingleResponse<RetornoConsultaNF>(false, ex.Message);
            }
            catch (ArgumentNullException ex)
            {
                logger?.WriteError(ex, "ArgumentNull");
                retorno = new SingleResponse<RetornoConsultaNF>(false, ex.Message);
            }
            catch (Exception ex)
            {
                logger?.WriteError(ex, "General");
                retorno = new SingleResponse<RetornoConsultaNF>(false, ex.GetInnerMostExceptionMessage());
            }

            // Assigned after the try so the raw-content holder is attached on every outcome.
            retorno.Model = retConsulta;

            return retorno;
        }

        /// <summary>
        /// The field list is comma-separated, for example "chave,serie,nnf" gives three fields.
        /// </summary>
        public SingleResponse<RetornoConsultaNF> Parse(string conteudo, string listaCampos)
        {
            string[] campos = listaCampos.Split(new string[] { "," }, StringSplitOptions.None);
            return this.Parse(conteudo, campos);
        }
    }
}

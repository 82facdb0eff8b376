using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// Dados fiscais da credenciadora
    /// </summary>
    public class DadosFiscaisCredenciadoraDto
    {
        /// <summary>
        /// CodigoFiscal is read from the row as stored and is not checked against 999 here, so a
        /// caller can receive the placeholder value that RetornaCredenciadora writes for new rows.
        /// </summary>
        public Int16 CodigoFiscal { get; set; }
        /// <summary>
        /// Trimmed on read because the column may hold padding; the listing method copies CNPJ
        /// untrimmed, so the two outputs can differ for the same row.
        /// </summary>
        public String Cnpj { get; set; }
    }

    /// <summary>
    /// Parâmetros usados para listar a(as) credenciadora(as)
    /// </summary>
    public class ListarCredenciadorasParam
    {
        /// <summary>
        /// Indica se deseja remover o registro desconhecido "OUTROS" na listagem
        /// </summary>
        public Boolean RemoverOutros { get; set; } = true;

        /// <summary>
        /// Indica se deseja que retorne registros com código do estabelecimento preenchido
        /// </summary>
        public Boolean ComCodigoEstabelecimento { get; set; } = false;

        /// <summary>
        /// Indica se deseja que retorne registros com chave da requisição preenchida
        /// </summary>
        public Boolean ComChaveRequisicao { get; set; } = false;
    }

    /// <summary>
    /// Representa uma credenciadora de cartão
    /// </summary>
    public class CredenciadoraCartaoDto
    {
        /// <summary>
        /// Código interno da credenciadora
        /// </summary>
        public Int16 Codigo { get; set; }

        /// <summary>
        /// Código fiscal adotado pela própria SEFAZ
        /// </summary>
        public Int16 CodigoFiscal { get; set; }

        /// <summary>
        /// CNPJ da empresa
        /// </summary>
        public String Cnpj { get; set; }

        /// <summary>
        /// Nome da empresa
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Código do estabelecimento (usado em alguns casos pela integração)
        /// </summary>
        public String CodigoEstabelecimento { get; set; }

        /// <summary>
        /// Chave da requisição (usado em alguns casos pela integração)
        /// </summary>
        public String ChaveRequisicao { get; set; }

        /// <summary>
        /// Identifica se é um registro do sistema, utilizado para verificar se um registro
        /// pode ser alterado/excluído pelo usuário
        /// </summary>
        public Boolean Sistema { get; set; }
    }

    /// <summary>
    /// Serviço de dados auxiliares para pesquisar credenciadora do cartão
    /// </summary>
    public class CredenciadoraCartaoService : ServiceContext
    {
        /// <summary>
        /// Both constructors defer to ServiceContext, which supplies Db and Logger used by every
        /// method below.
        /// </summary>
        public CredenciadoraCartaoService(ILogger logger, String connectionString)
            : base(logger, connectionString)
        {
        }

        public CredenciadoraCartaoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Seleciona os dados fiscais da credenciadora 
        /// </summary>
        /// <param name="codigo">Código da credenciadora</param>
        /// <returns>Dados fiscais da credenciadora</returns>
        public SingleResponse<DadosFiscaisCredenciadoraDto> SelecionarDadosFiscais(Int16 codigo)
        {
            try
            {
                // Only the first row with the code is used; a missing row becomes a
                // RuleValidationException, which the catch turns into a failed response instead of
                // throwing.
                var registro = Db.CREDENCIADORACARTAO
                    .Where(r => r.CODIGO == codigo)
                    .FirstOrDefault();
                if (registro == null)
                    throw new CommonObjects.RuleValidationException(
                        String.Format(PadraoRes.NaoLocalizado, codigo)
                    );

                // Retorna o resultado
                return new SingleResponse<DadosFiscaisCredenciadoraDto>(
                    new DadosFiscaisCredenciadoraDto()
                    {
                        CodigoFiscal = registro.CODIGOFISCAL,
                        Cnpj =  registro.CNPJ?.Trim()
                    }
                );
            }
            catch (Exception ex)
            {
                // Every failure, including "not found", reaches the caller as an unsuccessful
                // SingleResponse; nothing escapes this method.
                return new SingleResponse<DadosFiscaisCredenciadoraDto>(
                    ex,
                    "Seleção de credenciadora do cartão"
                );
            }
        }

        /// <summary>
        /// Lista as credenciadoras disponíveis que podem ser utilizadas.
        /// As credenciadoras estão atreladas ao código fiscal utilizado na SEFAZ
        /// </summary>
        /// <param name="param">Parâmetros com opções de listagem</param>
        /// <returns>Lista de credenciadoras</returns>
        public ListResponse<CredenciadoraCartaoDto> ListarCredenciadoras(ListarCredenciadorasParam param)
        {
            try
            {
                // Define as condições para selecionar 
                Expression<Func<CALVONO.Consumer.Data.Entities.CREDENCIADORACARTAO, Boolean>> condicao;
                // Code 999 is the "OUTROS" row; when it is not removed, the filter keeps only
                // codes above zero, so zero and negative codes are always excluded in that branch
                // but kept when RemoverOutros is true.
                if (param.RemoverOutros)
                    condicao = r => r.CODIGO != 999;
                else
                    condicao = r => r.CODIGO > 0;
                // The And extension combines predicates into one expression so the whole filter
                // still runs in the database; both flags can be set together and then both columns
                // must be filled.
                if (param.ComCodigoEstabelecimento)
                    condicao = condicao.And(r => String.IsNullOrEmpty(r.CODIGOESTABELECIMENTO) == false);
                if (param.ComChaveRequisicao)
                    condicao = condicao.And(r => String.IsNullOrEmpty(r.CHAVEREQUISICAO) == false);

                // Carrega as credenciadoras
                var listaRegistros = Db.CREDENCIADORACARTAO
                                       .Where(condicao)
                                       .ToList();
                var listaRetorno = new List<CredenciadoraCartaoDto>();

                // Monta os dados de retorno
                foreach (var registro in listaRegistros)
                {
                    // Sistema is true only when the column holds exactly "1"; null or any other
                    // text means the row is not a system record.
                    var credenciadora = new CredenciadoraCartaoDto()
                    {
                        Codigo = registro.CODIGO,
                        CodigoFiscal = registro.CODIGOFISCAL,
                        Nome = registro.NOME,
                        Cnpj = registro.CNPJ,
                        CodigoEstabelecimento = registro.CODIGOESTABELECIMENTO,
                        ChaveRequisicao = registro.CHAVEREQUISICAO,
                        Sistema = registro.SISTEMA == "1"
                    };
                    listaRetorno.Add(credenciadora);
                }

                // Retorna o resultado
                return new ListResponse<CredenciadoraCartaoDto>(listaRetorno);
            }
            catch (Exception ex)
            {
                return new ListResponse<CredenciadoraCartaoDto>(ex);
            }
        }

        /// <summary>
        /// Lista as credenciadoras de todos os registros diferentes do OUTRAS 
        /// </summary>
        /// <returns>Lista de credenciadoras do cartão ordenadas por NOME</returns>
        public ListResponse<KeyValuePair<Int32, String>> ListarCredenciadorasCartao2()
        {
            try
            {
                // ToList runs the filtered, name-ordered query first; the projection to
                // KeyValuePair then happens in memory, keeping the order from the database.
                return new ListResponse<KeyValuePair<Int32, String>>(Db.CREDENCIADORACARTAO
                    .Where(r => r.CODIGO != 999)
                    .OrderBy(r => r.NOME)
                    .ToList()
                    .Select(r => new KeyValuePair<Int32, String>(r.CODIGO, r.NOME)));
            }
            catch (Exception ex)
            {
                return new ListResponse<KeyValuePair<Int32, String>>(ex);
            }
        }

        /// <summary>
        /// Retorna a credenciadora pelo seu CNPJ. Caso ele não exista irá cadastrar
        /// </summary>
        /// <param name="cnpj">Cnpj da empresa que deseja pesquisar os dados</param>
        /// <returns>Código interno da credenciadora do cartão</returns>
        public SingleResponse<Int16?> RetornaCredenciadora(String cnpj)
        {
            try
            {
                // Null or empty CNPJ is reported as a plain failure, never by an exception, and
                // nothing is written.
                if (String.IsNullOrEmpty(cnpj))
                    return new SingleResponse<Int16?>(false, "CNPJ não informado", null);

                // ifood aleatoriamente envia o cnpj com máscara então removemos a máscara aqui
                if (Regex.IsMatch(cnpj, @"^\d{2}\.\d{3}\.\d{3}/\d{4}-\d{2}$"))
                    cnpj = Regex.Replace(cnpj, "[./-]", "");

                // The match is exact text equality, so a CNPJ stored with a mask or padding will
                // not be found and a second row will be created.
                var responseCredenciado = Db.CREDENCIADORACARTAO.FirstOrDefault(x => x.CNPJ == cnpj);
                // An existing row is returned as is, whatever its fiscal code or name.
                if (responseCredenciado != null)
                {
                    // Retorna a credenciadora
                    return new SingleResponse<Int16?>(responseCredenciado.CODIGO);
                }
                else
                {
                    // Cadastra a credenciadora
                    var novaCredenciadora = new CALVONO.Consumer.Data.Entities.CREDENCIADORACARTAO
                    {
                        CODIGOFISCAL = 999,     // aqui fica como outros, definimos na resolução do log
                        CNPJ = cnpj,
                        SISTEMA = null,
                        NOME = "IFOOD (" + cnpj + ")"
                    };
                    // Add and SaveChanges are both needed before reading CODIGO, because the code
                    // is only filled in after the insert is saved.
                    Db.CREDENCIADORACARTAO.Add(novaCredenciadora);
                    // Two concurrent calls with the same new CNPJ can both miss the lookup and
                    // each insert a row, since nothing here locks or checks for duplicates.
                    Db.SaveChanges();

                    // Retorna a credenciadora
                    return new SingleResponse<Int16?>(true, "Credenciadora cadastrada com sucesso")
                    {
                        Model = novaCredenciadora.CODIGO
                    };
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one during SaveChanges, becomes a failed response and no
                // code is returned.
                return new SingleResponse<Int16?>(ex);
            }
        }
    }
}

using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Consumer.Services.Financeiro
{
    public class FormaPagamentoService : ServiceContext
    {
        public FormaPagamentoService()
        {
        }

        public FormaPagamentoService(ILogger logger, String connectionString)
            : base(logger, connectionString)
        {
        }

        public FormaPagamentoService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Listar as formas de pagamento ativas, exceto as informadas
        /// </summary>
        /// <param name="codigosIgnorar">Formas de pagto que não desejam que sejam listadas</param>
        /// <returns>Lista de formas de pagamento</returns>
        ListResponse<FORMASPAGAMENTO> ListarInterno(Int32[] codigosIgnorar)
        {
            try
            {
                // Only rows with no DATADELETE are returned, ordered by code; codigosIgnorar is
                // used inside the query, so it must not be null.
                return new ListResponse<FORMASPAGAMENTO>(Db.FORMASPAGAMENTO
                                                   .Where(s => s.DATADELETE == null &&
                                                               codigosIgnorar.Contains(s.CODIGO) == false)
                                                   .OrderBy(s => s.CODIGO)
                                                   .ToList());
            }
            catch (Exception ex)
            {
                return new ListResponse<FORMASPAGAMENTO>(ex);
            }
        }

        /// <summary>
        /// Lista as formas de pagamento disponíveis na venda
        /// </summary>
        /// <returns>Lista as formas de pagamento</returns>
        new public ListResponse<FORMASPAGAMENTO> Listar()
        {
            // Hides the base Listar with new, so a call through a ServiceContext reference does
            // not reach this overload.
            return ListarInterno(OpcoesFormasPagamento.IgnorarListagem);
        }

        /// <summary>
        /// Lista todas as formas de pagamento
        /// </summary>
        /// <param name="codigosIgnorar">Códigos que deseja ignorar</param>
        /// <returns>Lista de todas as formas de pagamento</returns>
        public ListResponse<FORMASPAGAMENTO> Listar(Int32[] codigosIgnorar)
        {
            // This overload shows pix as well when the array omits it, since only the given codes
            // are removed.
            return ListarInterno(codigosIgnorar);
        }

        /// <summary>
        /// Lista os meios de pagamento fiscais utilizados na NFe/NFCe
        /// </summary>
        /// <param name="ignorar">Meios de pagamento que serão ignorados</param>
        /// <returns>Dicionário contendo a descrição de cada meio a ser pago</returns>
        public BindingList<KeyValuePair<Int32, String>> ListarMeioPagamentoFiscal(Int16[] ignorar)
        {
            try
            {
                // Keys are the enum's numeric values and values its descriptions; duplicate enum
                // values would throw in ToDictionary and yield null.
                var lista = Enum.GetValues(typeof(MeioPagamentoFiscal))
                                .Cast<MeioPagamentoFiscal>()
                                .ToDictionary(k => (Int32)k, v => EnumHelper.GetDescription(v));
                if (ignorar != null)
                {
                    foreach (var codigo in ignorar)
                    {
                        // Codes absent from the enum are ignored, since Dictionary.Remove only
                        // returns false.
                        lista.Remove(codigo);
                    }
                }
                // Before this date, codes 16 to 19 are always withheld, regardless of the ignorar
                // list.
                if (DateTime.Today < new DateTime(2021, 4, 5))
                {
                    lista.Remove(16);
                    lista.Remove(17);
                    lista.Remove(18);
                    lista.Remove(19);
                }
                var retorno = new BindingList<KeyValuePair<Int32, String>>();
                foreach (KeyValuePair<Int32, String> i in lista)
                {
                    retorno.Add(new KeyValuePair<Int32, String>(i.Key, i.Value));
                }
                return retorno;
            }
            catch (Exception)
            {
                // Any failure returns null rather than a response object, unlike the other methods
                // here.
                return null;
            }
        }

        public SingleResponse<Int32> RetornarCodigoFiscal(Int32 codigoFormaPgto)
        {
            try
            {
                // Soft-deleted forms are still found here, since DATADELETE is not checked.
                var response =  Db.FORMASPAGAMENTO.Where(r => r.CODIGO == codigoFormaPgto).FirstOrDefault();
                if (response == null)
                    throw new CommonObjects.RuleValidationException(
                        String.Format(FormaPagamentoServiceRes.FormaPagamentoNaoEncontrada, codigoFormaPgto)
                    );

                return new SingleResponse<Int32>(response.CODIGOFISCAL);
            }
            catch (CommonObjects.RuleValidationException ex)
            {
                return new SingleResponse<Int32>(ex);
            }
            catch (Exception ex)
            {
                return new SingleResponse<Int32>(ex);
            }
        }
    }
}

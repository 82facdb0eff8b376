/*
 * Reads and checks ICMS configuration rows through the Db context inherited from ServiceContext.
 * Listar and Pesquisar return only rows whose CODIGOPRODUTO is null. VerificarNomeDisponivel and
 * SelecionarConfiguracao catch exceptions into the response object, while Listar and Pesquisar let
 * them propagate to the caller.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Fiscal
{
    public class ConfigIcmsService : ServiceContext
    {
        public ConfigIcmsService()
        {

        }

        public ConfigIcmsService(ILogger logger, string connectionString) : base(logger, connectionString)
        {

        }

        public ConfigIcmsService(ILogger logger, ConsumerContext context) : base(logger, context)
        {
        }

        public override void Inicializar()
        {
            
        }

        /// <summary>
        /// The row being edited is excluded by its own code: if only row 5 is named X, checking X
        /// with code 5 returns true.
        /// </summary>
        public SingleResponse<bool> VerificarNomeDisponivel(string nome, short codigo)
        {
            SingleResponse<bool> retorno;
            try
            {
                var quantidade = this.Db.CONFIGICMS.Where(r => r.NOME.Equals(nome) && r.CODIGO != codigo).Count();
                var tmpRetorno = false;

                if (quantidade == 0)
                    tmpRetorno = true;

                retorno = new SingleResponse<bool>() { Model = tmpRetorno };
            }
            catch(Exception ex)
            {
                retorno = new SingleResponse<bool>(ex);
            }

            return retorno;
        }

        public List<CONFIGICMS> Listar()
        {
            Expression<Func<CONFIGICMS, bool>> filtro = r => r.CODIGOPRODUTO == null;
            // AsNoTracking returns detached rows, so changes made to them are not saved through
            // this context.
            var lst = this.Db.CONFIGICMS.Where(filtro).AsNoTracking().OrderBy(r => r.NOME).ToList();

            return lst;
        }

        public ListResponse<ResultadoPesquisaConfigIcms> Pesquisar(string criterio)
        {
            Expression<Func<CONFIGICMS, bool>> filtro = r => r.CODIGOPRODUTO == null;
            // A null or empty criterio keeps only the null-product filter; otherwise names match
            // case-insensitively by upper-casing both sides.
            if (!string.IsNullOrEmpty(criterio))
                filtro = filtro.And(r => r.NOME.ToUpper().Contains(criterio.ToUpper()));

            var lst = this.Db.CONFIGICMS.Where(filtro);
            // Descriptions come through the CFOP1, ORIGEMMERCADORIA1 and SITUACAOTRIBUTARIA1
            // navigations, read within the same query.
            var listaRetorno = lst.Select(r => new ResultadoPesquisaConfigIcms()
            {
                Codigo = r.CODIGO,
                Nome = r.NOME,
                SituacaoTributaria = r.SITUACAOTRIBUTARIA,
                AliquotaIcms = r.ALIQUOTAICMS,
                PercentualReducaoBCIcms = r.PERCENTUALREDUCAOBCICMS,
                CfopDescricao = r.CFOP1.CODIGODESCRICAO,
                OrigemMercadoriaDescricao = r.ORIGEMMERCADORIA1.CODIGODESCRICAO,
                SituacaoTributariaDescricao = r.SITUACAOTRIBUTARIA1.CODIGODESCRICAO
            }).ToList();

            return new ListResponse<ResultadoPesquisaConfigIcms>()
            {
                Model = listaRetorno
            };
        }

        public SingleResponse<CONFIGICMS>SelecionarConfiguracao(Int16 codigo)
        {
            SingleResponse<CONFIGICMS> retorno = null;

            try
            {
                // When no row has the code, null is passed to the response constructor.
                var configIcms = this.Db.CONFIGICMS.Where(r => r.CODIGO == codigo).FirstOrDefault();
                retorno = new SingleResponse<CONFIGICMS>(configIcms);

            }
            catch(Exception ex)
            {
                retorno = new SingleResponse<CONFIGICMS>(ex);
            }

            return retorno;
        }
    }
}

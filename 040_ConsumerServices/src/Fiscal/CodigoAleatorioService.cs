/*
 * Draws a random numeric code that no stored note and no pending emission request already uses.
 * Gerar loops over GerarCodigo and VerificarExistencia, reporting each clash through Progress and
 * sleeping a second before it retries. After two clashes, GerarSemente seeds the draws from the
 * order code and the clock.
 */
using Consumer.CommonObjects.Logging;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Threading;

namespace Consumer.Services.Fiscal
{
    public class CodigoAleatorioService : ServiceContext
    {
        /// <summary>
        /// Set by Inicializar to the first row of each table, or null when that table is empty.
        /// </summary>
        private CONFIG config;
        private CONFIGNFCE configNfce;
        private DbService dbService;

        public IProgress<string> Progress { get; set; }
        public CodigoAleatorioService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public CodigoAleatorioService(ILogger logger, ConsumerContext context) : base(logger, context) { }
        public override void Inicializar()
        {
            config = this.Db.CONFIG.FirstOrDefault();
            configNfce = this.Db.CONFIGNFCE.FirstOrDefault();
            dbService = new DbService(Logger, Db);
        }

        private void Report(string valor)
        {
            if (Progress != null)
                Progress.Report(valor);
        }

        /// <summary>
        /// tamanho is the digit count; ten or more overflows Int32 in GerarCodigo. The method
        /// returns only once a free code is drawn.
        /// </summary>
        public Int32 Gerar(Int32 tamanho, Int32 codigoPedido, bool notaConsumidor)
        {
            int codigo = 0;
            Int32? semente = null;

            int qtdIteracoes = 0;
            do
            {
                semente = null;
                // Only after two clashes in a row does a seed come into play; earlier draws use an
                // unseeded Random.
                if (qtdIteracoes >= 2)
                    semente = GerarSemente(codigoPedido);

                codigo = GerarCodigo(tamanho, semente);

                var existe = VerificarExistencia(codigo, notaConsumidor);
                // VerificarExistencia returns true for a free code, and the reset to 0 then ends
                // the loop.
                if (existe)
                {
                    qtdIteracoes = 0;
                }
                else
                {
                    qtdIteracoes++;
                    Report(codigo.ToString());
                    // A second later DateTime.Now.Second differs, so the next seed changes.
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            } while (qtdIteracoes > 0);

            return codigo;
        }

        /// <summary>
        /// Adds the order code's last digit to the current second: order 1234 at second 37 gives 4
        /// + 37 = 41.
        /// </summary>
        private Int32? GerarSemente(Int32 codigoPedido)
        {
            Int32? semente = null;
            DateTime dataHoraAtual = DateTime.Now;
            string sementeTmp = codigoPedido.ToString();
            Int32 segundosAtuais = dataHoraAtual.Second;

            try
            {
                sementeTmp = sementeTmp.Substring(sementeTmp.Length - 1);
                semente = Convert.ToInt32(sementeTmp) + segundosAtuais;
            }
            catch (Exception)
            {
                semente = null;
            }

            return semente;
        }

        private Int32 GerarCodigo(Int32 tamanho, Int32? semente)
        {
            Random rnd = semente == null ? new Random() : new Random((Int32)semente);

            // A tamanho of 6 gives 999999; Next excludes that bound, so codes run from 1 to
            // 999998.
            Int32 maxValue = Convert.ToInt32(new String('9', tamanho));
            return rnd.Next(1, maxValue);
        }

        private bool VerificarExistencia(Int32 codigo, bool nfce)
        {
            bool retorno = false;
            int quantidade = 0;

            // Model 65 for consumer notes, 55 otherwise.
            Int16 modelo = nfce ? (Int16)65 : (Int16)55;
            Expression<Func<NFINFO, bool>> filtro = r => r.B03_CNF == codigo && r.B06_MOD == modelo;
            quantidade = this.Db.NFINFO.Where(filtro).Count();

            // Request rows are counted only when no note row matched; true needs both counts to be
            // zero.
            if(quantidade == 0)
            {
                if (nfce)
                    quantidade = this.Db.SOLICEMICUPOMFISCAL.Where(r => r.CODIGONUMERICOALEATORIO == codigo).Count();
                else
                    quantidade = this.Db.NFESOLICITACAO.Where(r => r.CODIGONF == codigo).Count();

                if (quantidade == 0)
                    retorno = true;
            }

            return retorno;
        }
    }
}

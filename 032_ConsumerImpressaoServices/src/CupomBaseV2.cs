/*
 * Receipt builder that defers output. Each protected Add method builds its print item at once and
 * stores a closure. Renderizar then runs the closures in insertion order against whatever
 * IConteudoImpressao it is given. The list survives rendering, so one receipt can be replayed into
 * several contents. Without an Iniciar before rebuilding, new items are appended after the old
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Consumer.Impressao.Itens;
using Consumer.ServiceAbstractions.Services;

namespace Consumer.Impressao.Services
{
    /// <summary>
    /// Base of the receipts: the Add methods record the items in order, and Renderizar replays
    /// them into a content.
    /// </summary>
    public abstract class CupomBaseV2 : ICupom
    {
        protected readonly IServiceFactory factory;
        /// <summary>
        /// Recorded rendering steps. Only Iniciar empties this list.
        /// </summary>
        readonly List<Action<IConteudoImpressao>> itens = new List<Action<IConteudoImpressao>>();

        public CupomSettings Settings { get; private set; }

        protected CupomBaseV2(IServiceFactory factory, CupomSettings settings)
        {
            this.factory = factory;
            this.Settings = settings;
        }

        /// <summary>
        /// Starts an empty receipt.
        /// </summary>
        public void Iniciar()
        {
            itens.Clear();
        }

        public void Renderizar(IConteudoImpressao conteudo)
        {
            foreach (var item in itens)
                item(conteudo);
        }

        protected void AddItem(string texto, StringAlignment alinhamento = StringAlignment.Near, EstilosFonte estilo = EstilosFonte.Regular)
        {
            // The print item is created once, here, and the same instance is handed to every later
            // Renderizar call.
            var impressao = ImpressaoCreator.CriarTexto(texto, alinhamento, estilo);
            itens.Add(c => c.AddItem(impressao));
        }

        protected void AddItem(string texto, EstilosFonte estilo)
        {
            AddItem(texto, StringAlignment.Near, estilo);
        }

        protected void AddItems(IList<TextoImpressao> impressoes)
        {
            // The closure captures the list reference, so entries the caller adds to or removes
            // from it before rendering show up in the output.
            itens.Add(c => c.AddItems(impressoes));
        }

        protected void AddItems(IList<string> textos)
        {
            // Each string goes through CriarTexto with its defaults. ToList takes a snapshot, so
            // later changes to textos do not affect the receipt.
            AddItems(textos.Select(t => ImpressaoCreator.CriarTexto(t)).ToList());
        }

        protected void AddLinhaPontilhada()
        {
            itens.Add(c => c.AddLinhaPontilhada());
        }

        protected void AddLogo()
        {
            itens.Add(c => c.AddLogo());
        }

        protected void AddQrCode(string texto)
        {
            // The QR item is built at add time from the text and reused on every render.
            var qr = new QrCodeImpressao { Texto = texto };
            itens.Add(c => c.AddQrCode(qr));
        }
    }
}

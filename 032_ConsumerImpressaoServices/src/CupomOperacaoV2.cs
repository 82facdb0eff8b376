/*
 * Builds the printed receipt for a single cash operation identified by codOperacao. It loads the
 * operation summary through the service factory, aborts if the response failed, and then appends
 * lines in print order. The header carries the logo, establishment name, optional address, phone
 * and optional tax identifiers. The body lists the document, payment form, cash register, movement
 * date, optional paid-account details, the observation and the value. The footer holds a signature
 * line, the operator and the system version. Every line goes through the base class AddItem or
 * AddLinhaPontilhada, so the call order here is the printed order.
 */
using System;
using System.Drawing;
using Consumer.Resources.App.Forms;
using Consumer.Resources;
using CALVONO.Common.Extensions;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;


namespace Consumer.Impressao.Services
{
    public class CupomOperacaoV2 : CupomBaseV2
    {
        ResumoOperacaoInfo resumo;

        public CupomOperacaoV2(IServiceFactory factory, CupomSettings settings) : base(factory, settings)
        {
        }

        public void MontarCupom(int codOperacao, ResumoOperacaoCaixaParam param)
        {
            
            var resumoResp = factory.CriarResumoCupomService().CriarResumoOperacao(codOperacao, param);
            // Throws before anything is added, so a failed lookup leaves the coupon empty.
            resumoResp.ThrowWhenFalse();

            resumo = resumoResp.Model;

            //adiciona logo marca
            AddLogo();

            //adiciona nome do estabelecimento
            AddItem(resumo.Estabelecimento.Nome, StringAlignment.Center, EstilosFonte.Bold);

            // adiciona endereco do estabelecimento
            if (resumo.Estabelecimento.ExibeEndereco)
            {
                string endereco = resumo.Estabelecimento.Endereco.Logradouro;

                if (!String.IsNullOrEmpty(resumo.Estabelecimento.Endereco.Numero))
                {
                    // The street number is appended only when present, so "Rua A" and "10" give
                    // "Rua A, 10". With no number the street stands alone.
                    endereco += $", {resumo.Estabelecimento.Endereco.Numero}";
                }
                AddItem(endereco, StringAlignment.Center);
            }

            // telefone do estabelecimento
            AddItem(resumo.Estabelecimento.Telefone, StringAlignment.Center);

            if (resumo.Estabelecimento.ExibeCnpj)
            {
                var cnpj = "";

                if (!String.IsNullOrEmpty(resumo.Estabelecimento.Cnpj))
                {
                    cnpj = $"{FormatoRes.CnpjSigla}: {resumo.Estabelecimento.Cnpj}";
                }

                // The IE part is appended to whatever the CNPJ part holds. With both present the
                // line shows the CNPJ label and number, then the IE label and number. With only
                // the IE the line starts with a space, and with neither an empty string is still
                // added.
                if (!String.IsNullOrEmpty(resumo.Estabelecimento.Ie))
                {
                    cnpj = cnpj + $" {CupomContaRes.IE}: {resumo.Estabelecimento.Ie}";
                }

                //adiciona cnpj do estabelecimento
                AddItem(cnpj, StringAlignment.Center);
            }

            AddLinhaPontilhada();

            // titulo
            AddItem($"{CupomContaRes.ImpressoEm} {resumo.CriadaEm}", StringAlignment.Center);

            AddLinhaPontilhada();

            AddItem($"*** COMPROVANTE DE {resumoResp.Model.Tipo} ***", StringAlignment.Center);

            AddLinhaPontilhada();

            AddItem($"Doc: {resumoResp.Model.Codigo}");

            AddItem($"Tipo: {resumoResp.Model.FormaPagamento}");

            AddItem($"Caixa: {resumoResp.Model.CodigoCaixa}");

            AddItem($"Movimento: {resumoResp.Model.DataOperacao}");

            // Category and supplier lines appear only when the operation carries a paid account.
            if (resumoResp.Model.ContaPaga != null)
            {
                AddItem($"Categoria: {resumoResp.Model.ContaPaga.Categoria}");
                AddItem($"Fornecedor: {resumoResp.Model.ContaPaga.Fornecedor}");
            }

            
            AddItem($"Observação:\r\n{resumoResp.Model.Observacao}\r\n");

            // "n2" formats with two decimals and the current culture's group separators, so 1234.5
            // becomes "1,234.50" under an English culture.
            AddItem($"Valor: R$ {resumoResp.Model.Valor.ToString("n2")} \r\n\r\n", StringAlignment.Center, EstilosFonte.Bold);

            AddItem("___________________________", StringAlignment.Center);

            AddItem("(Assinatura do Responável)\r\n", StringAlignment.Center);

            AddItem($"Operador: {resumoResp.Model.Usuario} \r\n\r\n");


            AddItem("www.sistema-pdv.example", StringAlignment.Center);

            AddLinhaPontilhada();

            // The version is shortened by ObterVersaoResumida and then inserted into the
            // CupomContaRes.ConsumerVersao format string.
            var versaoResumida = resumoResp.Model.VersaoSistema.ObterVersaoResumida();

            var versao = string.Format(CupomContaRes.ConsumerVersao, versaoResumida);

            AddItem($"{versao}\r\n", StringAlignment.Center);

            this.resumo = resumoResp.Model;
        }
    }
}

/*
 * Client search row that joins contact and address fields and derives digit-based search keys and
 * a display text with markup. The derived values are recomputed on every read, and ClienteInfo
 * uses DocumentoID to decide whether to show the document.
 */
using System;
using CALVONO.Common;
using CALVONO.Common.Extensions;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

public class ClienteSearchView
{
    public int Codigo { get; set; }
    public int? CodigoEndereco { get; set; }
    public string Nome { get; set; }
    public string FonePrincipal { get; set; }
    public string FoneRecados { get; set; }
    public string FoneCelular { get; set; }
    public string CPFouCNPJ { get; set; }
    public string Email { get; set; }
    public string DescricaoEndereco { get; set; }
    public string Endereco { get; set; }
    public string Numero { get; set; }
    public bool EnderecoPrincipal { get; set; }
    public DateTime? DataDeleteEndereco { get; set; }
    public DateTime? DataDeleteContato { get; set; }

    /// <summary>
    /// Concatenates the three processed phones in a fixed order: principal, then celular, then
    /// recados.
    /// </summary>
    public string TelefoneID =>
        Helper.ToStringOrEmptyString(FonePrincipal).ExtrairNumerosStringPesquisa() +
        Helper.ToStringOrEmptyString(FoneCelular).ExtrairNumerosStringPesquisa() +
        Helper.ToStringOrEmptyString(FoneRecados).ExtrairNumerosStringPesquisa();

    public string DocumentoID => Helper.ToStringOrEmptyString(CPFouCNPJ).ExtrairNumerosStringPesquisa();

    public string ClienteInfo
    {
        get
        {
            // The document appears in parentheses only when DocumentoID is not empty, but the text
            // shown is the raw CPFouCNPJ.
            var cpf = (DocumentoID != "" ? $" ({CPFouCNPJ})" : "");
            var info = $"<b>{Nome}</b>" + cpf;

            // Each phone line needs non-blank text, and every line is separated by \r\n.
            if (Helper.ToStringOrEmptyString(FonePrincipal).Trim() != "")
            {
                info += $"\r\nFone Principal: <b>{FonePrincipal}</b>";
            }

            if (Helper.ToStringOrEmptyString(FoneCelular).Trim() != "")
            {
                info += $"\r\nCelular: {FoneCelular} ";
            }

            if (Helper.ToStringOrEmptyString(FoneRecados).Trim() != "")
            {
                info += $"\r\nRecados: {FoneRecados} ";
            }

            // Numero is appended only when it is not null, and DescricaoEndereco always follows
            // the address in gray.
            if (Endereco != "")
            {
                info += $"\r\n{Endereco}";

                if (Numero != null)
                {
                    info += $", {Numero}";
                }

                info += $" <color='Gray'>({DescricaoEndereco})</color>";
            }

            if (Email != "")
            {
                info += $"\r\n<color='DodgerBlue'>{Email}</color>";
            }

            // Example: Nome Ana, FonePrincipal 1234, the other phones blank, Endereco and Email
            // empty and DocumentoID empty give <b>Ana</b>, then \r\nFone Principal: <b>1234</b>,
            // then a final newline.
            info += Environment.NewLine;

            return info;
        }
    }
}

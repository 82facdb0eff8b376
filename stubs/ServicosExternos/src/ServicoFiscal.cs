// Stand-in for the TecnoSpeed fiscal web service that 002 calls under /ManagerAPIWeb/ (ManagerSaaS at the
// MANAGERSAAS_ADDRESS environment variable, and the local NeverStop service, same routes, at the address the fiscal
// configuration names): nfce/ and nfe/ envia (a TX2 file: the access key is computed from its fields, the document
// authorised with a numbered protocol and kept; a key already kept is refused as a duplicate), consulta (the fields
// asked of the kept documents that match the filter), cancela (the cancellation event, numbered) and nfe/resolve
// (the situation of a kept document). A test's own call (RecusarProximo) makes it refuse the next document it gets.
// Answers are the delimited texts the 002/040 parsers read; errors are "EXCEPTION,type,message".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ServicosExternos
{
    public class ServicoFiscal : ServicoLocal
    {
        public class Documento
        {
            public string Modelo, Chave, Tx2, Situacao, Motivo, Justificativa;
            public Dictionary<string, string> Campos;
            public long Lote, Protocolo;
            public long? ProtocoloCancelamento;
            public short Status;
        }

        private readonly Dictionary<string, Documento> _documentos = new Dictionary<string, Documento>();
        private long _ultimoLote, _ultimoProtocolo;
        private Tuple<short, string> _recusa;

        public ServicoFiscal(int porta) : base(porta)
        {
        }

        /// <summary>O próximo documento enviado ou cancelado é recusado com este status e motivo (só um teste chama).</summary>
        public void RecusarProximo(short status, string motivo)
        {
            lock (this)
                _recusa = Tuple.Create(status, motivo);
        }

        /// <summary>O documento autorizado com esta chave (null se não há).</summary>
        public Documento Consultar(string chave)
        {
            lock (this)
                return _documentos.TryGetValue(chave ?? "", out var documento) ? documento : null;
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var rota = Regex.Match(pedido.Url.AbsolutePath, "/ManagerAPIWeb/(nfce|nfe)/([a-z]+)$");
            if (!rota.Success)
                return null;
            var modelo = rota.Groups[1].Value;
            var parametros = Ler(pedido.HttpMethod == "POST" ? corpo : pedido.Url.Query.TrimStart('?'));
            string Parametro(string nome) => parametros.FirstOrDefault(p => string.Equals(p.Key, nome, StringComparison.OrdinalIgnoreCase)).Value;

            string texto;
            switch (rota.Groups[2].Value)
            {
                case "envia":
                    texto = Enviar(modelo, Parametro("Arquivo"));
                    break;
                case "consulta":
                    texto = Consultar(modelo, parametros);
                    break;
                case "cancela":
                    texto = Cancelar(modelo, Parametro("ChaveNota"), Parametro("Justificativa"));
                    break;
                case "resolve":
                    var documento = Guardado(modelo, Parametro("ChaveNota"));
                    texto = documento == null ? Excecao("Nota não encontrada.") : $"{documento.Lote},{documento.Chave},{documento.Status},{documento.Motivo}";
                    break;
                default:
                    return null;
            }
            return new Resposta(200, texto, "text/plain; charset=utf-8");
        }

        private string Enviar(string modelo, string tx2)
        {
            if (string.IsNullOrEmpty(tx2))
                return Excecao("Arquivo não informado.");

            var campos = new Dictionary<string, string>();
            foreach (var linha in tx2.Split('\n'))
            {
                var i = linha.IndexOf('=');
                if (i > 0 && !campos.ContainsKey(linha.Substring(0, i)))
                    campos[linha.Substring(0, i)] = linha.Substring(i + 1).TrimEnd('\r');
            }
            string Campo(string nome) => campos.TryGetValue(nome, out var valor) ? valor : "";
            var faltando = new[] { "cUF_B02", "mod_B06", "serie_B07", "nNF_B08", "dhEmi_B09", "CNPJ_C02" }.FirstOrDefault(c => Campo(c) == "");
            if (faltando != null)
                return Excecao($"Campo {faltando} não informado.");

            // Chave de acesso: cUF, AAMM da emissão, CNPJ, modelo, série, número, tipo de emissão, código numérico e o DV.
            var emissao = DateTimeOffset.Parse(Campo("dhEmi_B09"), CultureInfo.InvariantCulture);
            var codigo = Campo("cNF_B03") != "" ? long.Parse(Campo("cNF_B03")) : long.Parse(Campo("nNF_B08")) % 100000000;
            var chave = int.Parse(Campo("cUF_B02")).ToString("00") + emissao.ToString("yyMM") + Regex.Replace(Campo("CNPJ_C02"), "[^0-9]", "").PadLeft(14, '0')
                + int.Parse(Campo("mod_B06")).ToString("00") + int.Parse(Campo("serie_B07")).ToString("000") + long.Parse(Campo("nNF_B08")).ToString("000000000")
                + (Campo("tpEmis_B22") == "" ? "1" : Campo("tpEmis_B22")) + codigo.ToString("00000000");
            chave += DigitoVerificador(chave);

            var documento = new Documento { Modelo = modelo, Chave = chave, Tx2 = tx2, Campos = campos, Lote = ++_ultimoLote };
            if (_recusa != null)
            {
                documento.Status = _recusa.Item1;
                documento.Motivo = _recusa.Item2;
                _recusa = null;
            }
            else if (_documentos.ContainsKey(chave))
            {
                documento.Status = 204;
                documento.Motivo = "Rejeição: Duplicidade de NF-e";
            }
            else
            {
                documento.Status = 100;
                documento.Motivo = "Autorizado o uso da NF-e";
                documento.Situacao = "AUTORIZADA";
                documento.Protocolo = NovoProtocolo(campos["cUF_B02"]);
                _documentos[chave] = documento;
            }

            // NFC-e: código numérico, chave, status e motivo separados por tabulação; NF-e: lote, chave, status e motivo.
            return modelo == "nfce"
                ? $"{codigo}\t{chave}\t{documento.Status}\t{documento.Motivo}"
                : $"{documento.Lote},{chave},{documento.Status},{documento.Motivo}";
        }

        private string Consultar(string modelo, List<KeyValuePair<string, string>> parametros)
        {
            var conhecidos = new[] { "grupo", "cnpj", "campos", "ordem", "origem", "visao", "consulta" };
            var campos = (parametros.FirstOrDefault(p => p.Key.Equals("Campos", StringComparison.OrdinalIgnoreCase)).Value ?? "").Split(',');
            // Filtro=a=1&b=2: o primeiro par vem no valor de Filtro, os outros como parâmetros próprios.
            var filtros = parametros.Where(p => !conhecidos.Contains(p.Key.ToLowerInvariant()))
                .Select(p => p.Key.Equals("Filtro", StringComparison.OrdinalIgnoreCase) ? Par(p.Value) : p)
                .Where(p => !string.IsNullOrEmpty(p.Key)).ToList();
            var cnpj = Regex.Replace(parametros.FirstOrDefault(p => p.Key.Equals("Cnpj", StringComparison.OrdinalIgnoreCase)).Value ?? "", "[^0-9]", "");

            var linhas = _documentos.Values
                .Where(d => d.Modelo == modelo && (cnpj == "" || d.Chave.Substring(6, 14) == cnpj.PadLeft(14, '0')))
                .Where(d => filtros.All(f => Igual(Valor(d, f.Key), f.Value)))
                .Select(d => string.Join(",", campos.Select(c => Valor(d, c))))
                .ToList();
            if (linhas.Count == 0)
                return "Nenhum registro encontrado";
            // As linhas da NF-e o 040 separa por "|", as da NFC-e por linha.
            return string.Join(modelo == "nfe" ? "|" : "\n", linhas);
        }

        private string Cancelar(string modelo, string chave, string justificativa)
        {
            var documento = Guardado(modelo, chave);
            if (documento == null)
                return Excecao("Nota não encontrada.");
            if (documento.Situacao == "CANCELADA")
                return Excecao("Nota já cancelada.");
            if ((justificativa ?? "").Trim().Length < 15)
                return Excecao("A justificativa deve ter no mínimo 15 caracteres.");
            if (_recusa != null)
            {
                var recusa = _recusa;
                _recusa = null;
                return $"0,{recusa.Item1},{recusa.Item2}";
            }

            documento.Situacao = "CANCELADA";
            documento.Status = 135;
            documento.Motivo = "Evento registrado e vinculado a NF-e";
            documento.Justificativa = justificativa.Trim();
            documento.ProtocoloCancelamento = NovoProtocolo(documento.Campos["cUF_B02"]);
            return $"{documento.ProtocoloCancelamento},{documento.Status},{documento.Motivo}";
        }

        private Documento Guardado(string modelo, string chave) =>
            _documentos.TryGetValue(chave ?? "", out var documento) && documento.Modelo == modelo ? documento : null;

        /// <summary>Protocolo de 15 dígitos: 1, a UF, o ano e um número seguido.</summary>
        private long NovoProtocolo(string uf) =>
            long.Parse("1" + int.Parse(uf).ToString("00") + DateTime.Now.ToString("yy") + (++_ultimoProtocolo).ToString("0000000000"));

        /// <summary>O valor de um campo de consulta (os nomes da consulta TecnoSpeed) do documento.</summary>
        private static string Valor(Documento d, string campo)
        {
            string Tx2(string nome) => d.Campos.TryGetValue(nome, out var valor) ? valor : "";
            switch (campo.ToLowerInvariant())
            {
                case "nlote": return d.Lote.ToString();
                case "chave": return d.Chave;
                case "codnf":
                case "cnf": return d.Chave.Substring(35, 8);
                case "serie": return Tx2("serie_B07");
                case "nnf":
                case "ncfe": return Tx2("nNF_B08");
                case "cstat": return d.Status.ToString();
                case "situacao": return d.Situacao;
                case "motivo":
                case "xmotivo": return d.Motivo;
                case "dtemissao": return Tx2("dhEmi_B09");
                case "hemi": return Tx2("dhEmi_B09").Length >= 19 ? Tx2("dhEmi_B09").Substring(11, 8) : "";
                case "valortotal": return Tx2("vNF_W16");
                case "nprotenvio": return d.Protocolo.ToString();
                case "nprotcanc": return d.ProtocoloCancelamento?.ToString() ?? "";
                case "justificativa": return d.Justificativa ?? "";
                case "docdestinatario": return Tx2("CNPJ_E02") != "" ? Tx2("CNPJ_E02") : Tx2("CPF_E03");
                case "ambiente": return Tx2("tpAmb_B24");
                case "modoentrada": return "ONLINE";
                default: return "";
            }
        }

        /// <summary>Números se comparam pelo valor (0007001 = 7001), o resto pelo texto.</summary>
        private static bool Igual(string valor, string filtro) =>
            long.TryParse(valor, out var a) && long.TryParse(filtro, out var b) ? a == b : string.Equals(valor, filtro, StringComparison.OrdinalIgnoreCase);

        /// <summary>Módulo 11 com pesos de 2 a 9 da direita para a esquerda; resto 0 ou 1 dá 0.</summary>
        private static int DigitoVerificador(string chave)
        {
            int soma = 0, peso = 2;
            for (int i = chave.Length - 1; i >= 0; i--)
            {
                soma += (chave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        private static List<KeyValuePair<string, string>> Ler(string texto) =>
            texto.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => Par(p)).ToList();

        private static KeyValuePair<string, string> Par(string texto)
        {
            var i = (texto ?? "").IndexOf('=');
            return i < 0 ? new KeyValuePair<string, string>(WebUtility.UrlDecode(texto ?? ""), "")
                : new KeyValuePair<string, string>(WebUtility.UrlDecode(texto.Substring(0, i)), WebUtility.UrlDecode(texto.Substring(i + 1)));
        }

        private static string Excecao(string mensagem) => "EXCEPTION,EspdManagerSaaSException," + mensagem;
    }
}

/*
 * Data shape returned by FilaMensagemService.SelecionarMensagem: id, insert time, queue name, text
 * and a withdrawal count.
 */
using System;

namespace Consumer.Services.FilaMensagem
{
    public class MensagemRetorno
    {
        public string ID { get; set; }
        public DateTime InseridaEm { get; set; }
        public string Nome { get; set; }
        public string Mensagem { get; set; }
        public int Retiradas { get; set; }
    }
}

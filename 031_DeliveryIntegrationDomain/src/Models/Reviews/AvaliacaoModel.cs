/*
 * Holds one AvaliacaoModel record with nested pedido, perguntas and replicas, and adds three
 * get-only properties computed on each read.
 */
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class AvaliacaoModel
    {
        public string id { get; set; }
        public string comentario { get; set; }
        public DateTime dataCriacao { get; set; }
        public string nomeCliente { get; set; }
        public PedidoAvaliacaoModel pedido { get; set; }
        public List<PerguntaAvaliacaoModel> perguntas { get; set; }
        public List<ReplicaAvaliacaoModel> replicas { get; set; }
        public double pontuacao { get; set; }
        public double pontuacaoAnterior { get; set; }
        /// <summary>
        /// Stored as given; nothing here derives it from pontuacao and pontuacaoAnterior.
        /// </summary>
        public bool teveMudancaNaPontuacao { get; set; }
        /// <summary>
        /// [CREATED, NOT_REPLIED, REPLIED, PUBLISHED, INVALID, DISCARDED, UNKNOWN]
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Maps each listed status code to display text by exact, case-sensitive match. Any other
        /// value, including null or a lowercase "published", gives an empty string.
        /// </summary>
        public string getTextoStatus
        {
            get
            {
                switch (status)
                {
                    case "CREATED": return "Criado";
                    case "NOT_REPLIED": return "Não respondido";
                    case "REPLIED": return "Respondido";
                    case "PUBLISHED": return "Publicado";
                    case "INVALID": return "Inválido";
                    case "DISCARDED": return "Descartado";
                    case "UNKNOWN": return "Desconhecido";
                    default: return "";
                }
            }
        }

        public string versao { get; set; }
        public string visibilidade { get; set; }
        public string idPesquisa { get; set; }

        /// <summary>
        /// True only when status is exactly "PUBLISHED".
        /// </summary>
        public bool publicado
        {
            get
            {
                return status == "PUBLISHED";
            }
        }

        /// <summary>
        /// Returns true for every instance and reads no other member.
        /// </summary>
        public bool moderado
        {
            get
            {
                return true;
            }
        }

    }
}

/*
 * Translates review data in both directions between the service's review types and the domain
 * review models. Every type pair has a ToModel and a ToDto extension method that returns null for
 * a null source and otherwise copies the fields under their other names. Nested data is mapped by
 * calling the other methods here: a page of reviews maps each review, a review maps its order,
 * questions and replies, and a question maps its answers. Reply's creation time is the one field
 * converted by an explicit call, parsed from text into a DateTime on the way in and formatted back
 * to text on the way out.
 */
using DeliveryIntegration.Domain.Models.Reviews;
using DeliveryIntegration.Service.Ifood.Models.Reviews;
using System;
using System.Linq;

namespace DeliveryIntegration.Service.Ifood.Mappers
{
    public static class ReviewsMapper
    {
        /// <summary>
        /// Only id and title are carried, with title renamed to titulo.
        /// </summary>
        public static RespostaAvaliacaoModel ToModel(this Answer src)
        {
            if (src == null)
                return null;

            return new RespostaAvaliacaoModel
            {
                id = src.id,
                titulo = src.title
            };
        }

        public static Answer ToDto(this RespostaAvaliacaoModel src)
        {
            if (src == null)
                return null;

            return new Answer
            {
                id = src.id,
                title = src.titulo
            };
        }

        /// <summary>
        /// The request body holds just the answer text.
        /// </summary>
        public static RespostaAvaliacaoRequestModel ToModel(this AnswerRequest src)
        {
            if (src == null)
                return null;

            return new RespostaAvaliacaoRequestModel
            {
                texto = src.text
            };
        }

        public static AnswerRequest ToDto(this RespostaAvaliacaoRequestModel src)
        {
            if (src == null)
                return null;

            return new AnswerRequest
            {
                text = src.texto
            };
        }

        public static RespostaAvaliacaoResponseModel ToModel(this AnswerResponse src)
        {
            if (src == null)
                return null;

            // createdAt and reviewId are assigned directly with no parsing, unlike Reply's
            // createdAt below, which arrives as text.
            return new RespostaAvaliacaoResponseModel
            {
                texto = src.text,
                dataCriacao = src.createdAt,
                idAvaliacao = src.reviewId
            };
        }

        public static AnswerResponse ToDto(this RespostaAvaliacaoResponseModel src)
        {
            if (src == null)
                return null;

            return new AnswerResponse
            {
                text = src.texto,
                createdAt = src.dataCriacao,
                reviewId = src.idAvaliacao
            };
        }

        public static ReplicaAvaliacaoModel ToModel(this Reply src)
        {
            if (src == null)
                return null;

            // The boolean result of TryParse is not checked, so when createdAt is null or not a
            // readable date, dataCriacao keeps default(DateTime), DateTime.MinValue, and no
            // exception is raised. Parsing follows the current culture.
            DateTime.TryParse(src.createdAt, out DateTime dataCriacao);
            return new ReplicaAvaliacaoModel()
            {
                texto = src.text,
                dataCriacao = dataCriacao,
                de = src.@from
            };
        }

        public static Reply ToDto(this ReplicaAvaliacaoModel src)
        {
            if (src == null)
                return null;

            return new Reply
            {
                text = src.texto,
                createdAt = src.dataCriacao.ToString("o"),
                from = src.de
            };
        }

        public static PedidoAvaliacaoModel ToModel(this Order src)
        {
            if (src == null)
                return null;

            return new PedidoAvaliacaoModel
            {
                id = src.id,
                dataCriacao = src.createdAt
            };
        }

        public static Order ToDto(this PedidoAvaliacaoModel src)
        {
            if (src == null)
                return null;

            // Inverse of the Order mapping above: id and createdAt are copied back unchanged.
            return new Order
            {
                id = src.id,
                createdAt = src.dataCriacao
            };
        }

        public static PerguntaAvaliacaoModel ToModel(this Question src)
        {
            if (src == null)
                return null;

            return new PerguntaAvaliacaoModel
            {
                id = src.id,
                tipo = src.type,
                titulo = src.title,
                respostas = src.answers?.Select(a => a.ToModel()).ToList()
            };
        }

        public static Question ToDto(this PerguntaAvaliacaoModel src)
        {
            if (src == null)
                return null;

            return new Question
            {
                id = src.id,
                type = src.tipo,
                title = src.titulo,
                answers = src.respostas?.Select(r => r.ToDto()).ToList()
            };
        }

        public static AvaliacaoModel ToModel(this Review src)
        {
            if (src == null)
                return null;

            // Order, questions and replies are mapped through their own extensions with
            // null-conditional calls, so a missing order or list becomes null instead of throwing.
            // Score, previousScore and hasScoreChanged are copied as given and never checked
            // against each other.
            return new AvaliacaoModel
            {
                id = src.id,
                comentario = src.comment,
                dataCriacao = src.createdAt,
                nomeCliente = src.customerName,
                pedido = src.order?.ToModel(),
                perguntas = src.questions?.Select(q => q.ToModel()).ToList(),
                replicas = src.replies?.Select(r => r.ToModel()).ToList(),
                pontuacao = src.score,
                pontuacaoAnterior = src.previousScore,
                teveMudancaNaPontuacao = src.hasScoreChanged,
                status = src.status,
                versao = src.version,
                visibilidade = src.visibility,
                idPesquisa = src.surveyId
            };
        }

        public static Review ToDto(this AvaliacaoModel src)
        {
            if (src == null)
                return null;

            return new Review
            {
                id = src.id,
                comment = src.comentario,
                createdAt = src.dataCriacao,
                customerName = src.nomeCliente,
                order = src.pedido?.ToDto(),
                questions = src.perguntas?.Select(p => p.ToDto()).ToList(),
                replies = src.replicas?.Select(r => r.ToDto()).ToList(),
                score = src.pontuacao,
                previousScore = src.pontuacaoAnterior,
                hasScoreChanged = src.teveMudancaNaPontuacao,
                status = src.status,
                version = src.versao,
                visibility = src.visibilidade,
                surveyId = src.idPesquisa
            };
        }

        public static AvaliacoesModel ToModel(this Reviews src)
        {
            if (src == null)
                return null;

            // Paging values are only renamed: page becomes paginaAtual, size becomes
            // itensPorPagina, total becomes totalAvaliacoes and pageCount becomes totalPaginas.
            // Nothing is recomputed from the reviews list, so a page holding 3 reviews can still
            // report a total of 40.
            return new AvaliacoesModel
            {
                paginaAtual = src.page,
                itensPorPagina = src.size,
                avaliacoes = src.reviews?.Select(r => r.ToModel()).ToList(),
                totalAvaliacoes = src.total,
                totalPaginas = src.pageCount
            };
        }

        public static Reviews ToDto(this AvaliacoesModel src)
        {
            if (src == null)
                return null;

            return new Reviews
            {
                page = src.paginaAtual,
                size = src.itensPorPagina,
                reviews = src.avaliacoes?.Select(a => a.ToDto()).ToList(),
                total = src.totalAvaliacoes,
                pageCount = src.totalPaginas
            };
        }

        public static ResumoAvaliacoesModel ToModel(this Summary src)
        {
            if (src == null)
                return null;

            // The two counts stay separate, and score is copied without being derived from either
            // of them.
            return new ResumoAvaliacoesModel
            {
                totalAvaliacoes = src.totalReviewsCount,
                avaliacoesValidas = src.validReviewsCount,
                pontuacao = src.score
            };
        }

        public static Summary ToDto(this ResumoAvaliacoesModel src)
        {
            if (src == null)
                return null;

            // Inverse of the Summary ToModel above, so the three values make the round trip
            // unchanged.
            return new Summary
            {
                totalReviewsCount = src.totalAvaliacoes,
                validReviewsCount = src.avaliacoesValidas,
                score = src.pontuacao
            };
        }
    }
}

/*
 * Builds AutoMapper profile rules that convert review data (answers, replies, orders, questions,
 * reviews, paged review lists and score summaries) into Portuguese-named models and back, since
 * every map ends with ReverseMap. The maps nest: a Reviews page maps its reviews through the
 * Review rule, which uses the Order, Question and Reply rules, and Question in turn uses the
 * Answer rule. Members not named in a ForMember pair are left to AutoMapper's same-name matching.
 */
using AutoMapper;
using DeliveryIntegration.Domain.Models.Reviews;
using DeliveryIntegration.Service.Ifood.Models.Reviews;

namespace DeliveryIntegration.Service.Ifood.Models.Mappings
{
    public class ReviewsMap : Profile
    {
        /// <summary>
        /// All rules are registered in the constructor, so they only take effect once a mapper
        /// configuration adds this profile.
        /// </summary>
        public ReviewsMap()
        {
            #region Answer
            // Used directly and also for each element of Question.answers when a question is
            // mapped, so a change here changes nested answers too.
            CreateMap<Answer, RespostaAvaliacaoModel>()
                .ForMember(dest => dest.id, opts => opts.MapFrom(src => src.id))
                .ForMember(dest => dest.titulo, opts => opts.MapFrom(src => src.title))
                .ReverseMap();
            #endregion

            #region AnswerRequest
            // Only the text pair is configured, and ReverseMap applies the same pair in the other
            // direction, so texto maps back to text.
            CreateMap<AnswerRequest, RespostaAvaliacaoRequestModel>()
                .ForMember(dest => dest.texto, opts => opts.MapFrom(src => src.text))
                .ReverseMap();
            #endregion

            #region AnswerResponse
            CreateMap<AnswerResponse, RespostaAvaliacaoResponseModel>()
                .ForMember(dest => dest.texto, opts => opts.MapFrom(src => src.text))
                .ForMember(dest => dest.dataCriacao, opts => opts.MapFrom(src => src.createdAt))
                .ForMember(dest => dest.idAvaliacao, opts => opts.MapFrom(src => src.reviewId))
                .ReverseMap();
            #endregion

            #region Reply
            // Used for every element of Review.replies; from is copied to de unchanged, so both
            // sides need compatible types.
            CreateMap<Reply, ReplicaAvaliacaoModel>()
                .ForMember(dest => dest.texto, opts => opts.MapFrom(src => src.text))
                .ForMember(dest => dest.dataCriacao, opts => opts.MapFrom(src => src.createdAt))
                .ForMember(dest => dest.de, opts => opts.MapFrom(src => src.from))
                .ReverseMap();
            #endregion

            #region Order
            // Serves the single nested order of a review, not a collection.
            CreateMap<Order, PedidoAvaliacaoModel>()
                .ForMember(dest => dest.id, opts => opts.MapFrom(src => src.id))
                .ForMember(dest => dest.dataCriacao, opts => opts.MapFrom(src => src.createdAt))
                .ReverseMap();
            #endregion

            #region Question
            // The answers collection goes through the Answer rule above, one element at a time.
            CreateMap<Question, PerguntaAvaliacaoModel>()
                .ForMember(dest => dest.id, opts => opts.MapFrom(src => src.id))
                .ForMember(dest => dest.tipo, opts => opts.MapFrom(src => src.type))
                .ForMember(dest => dest.titulo, opts => opts.MapFrom(src => src.title))
                .ForMember(dest => dest.respostas, opts => opts.MapFrom(src => src.answers))
                .ReverseMap();
            #endregion

            #region Review
            // order, questions and replies go through the Order, Question and Reply rules, while
            // score, previousScore, status, version and visibility are copied member to member, so
            // both sides need compatible types or conversions.
            CreateMap<Review, AvaliacaoModel>()
                .ForMember(dest => dest.id, opts => opts.MapFrom(src => src.id))
                .ForMember(dest => dest.comentario, opts => opts.MapFrom(src => src.comment))
                .ForMember(dest => dest.dataCriacao, opts => opts.MapFrom(src => src.createdAt))
                .ForMember(dest => dest.nomeCliente, opts => opts.MapFrom(src => src.customerName))
                .ForMember(dest => dest.pedido, opts => opts.MapFrom(src => src.order))
                .ForMember(dest => dest.perguntas, opts => opts.MapFrom(src => src.questions))
                .ForMember(dest => dest.replicas, opts => opts.MapFrom(src => src.replies))
                .ForMember(dest => dest.pontuacao, opts => opts.MapFrom(src => src.score))
                .ForMember(dest => dest.pontuacaoAnterior, opts => opts.MapFrom(src => src.previousScore))
                .ForMember(dest => dest.teveMudancaNaPontuacao, opts => opts.MapFrom(src => src.hasScoreChanged))
                .ForMember(dest => dest.status, opts => opts.MapFrom(src => src.status))
                .ForMember(dest => dest.versao, opts => opts.MapFrom(src => src.version))
                .ForMember(dest => dest.visibilidade, opts => opts.MapFrom(src => src.visibility))
                .ForMember(dest => dest.idPesquisa, opts => opts.MapFrom(src => src.surveyId))
                .ReverseMap();
            #endregion

            #region Reviews
            // Written as Reviews.Reviews because the bare name Reviews resolves to a namespace
            // inside this namespace; each item in reviews goes through the Review rule.
            CreateMap<Reviews.Reviews, AvaliacoesModel>()
                .ForMember(dest => dest.paginaAtual, opts => opts.MapFrom(src => src.page))
                .ForMember(dest => dest.itensPorPagina, opts => opts.MapFrom(src => src.size))
                .ForMember(dest => dest.avaliacoes, opts => opts.MapFrom(src => src.reviews))
                .ForMember(dest => dest.totalAvaliacoes, opts => opts.MapFrom(src => src.total))
                .ForMember(dest => dest.totalPaginas, opts => opts.MapFrom(src => src.pageCount))
                .ReverseMap();
            #endregion

            #region Summary
            // Stands alone: no other rule here maps a Summary, so it is used only when a summary
            // is mapped directly.
            CreateMap<Summary, ResumoAvaliacoesModel>()
                .ForMember(dest => dest.totalAvaliacoes, opts => opts.MapFrom(src => src.totalReviewsCount))
                .ForMember(dest => dest.avaliacoesValidas, opts => opts.MapFrom(src => src.validReviewsCount))
                .ForMember(dest => dest.pontuacao, opts => opts.MapFrom(src => src.score))
                .ReverseMap();
            #endregion
        }
    }
}

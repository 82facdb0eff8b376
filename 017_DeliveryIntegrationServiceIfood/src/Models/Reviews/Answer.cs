/*
 * Answer is a titled choice within a question; AnswerRequest carries reply text, and
 * AnswerResponse returns that text with its creation time and review id.
 */
using System;

namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{

    public class Answer
    {
        public string id { get; set; }
        public string title { get; set; }
    }
    public class AnswerRequest
    {
        public string text { get; set; }
    }
    public class AnswerResponse
    {
        public string text { get; set; }
        public DateTime createdAt { get; set; }
        public string reviewId { get; set; }
    }
}

/*
 * Holds one customer review: current and previous score with a changed flag, status, comment,
 * replies, creation time, customer name, the reviewed order, survey id, version, visibility and
 * the questions asked. Unlike Reply, its createdAt is a DateTime.
 */
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Review
    {
        public string id { get; set; }
        public double score { get; set; }
        public double previousScore { get; set; }
        public bool hasScoreChanged { get; set; }
        public string status { get; set; }
        public string comment { get; set; }
        public List<Reply> replies { get; set; }
        public DateTime createdAt { get; set; }
        public string customerName { get; set; }
        public Order order { get; set; }
        public string surveyId { get; set; }
        public string version { get; set; }
        public string visibility { get; set; }
        public List<Question> questions { get; set; }
    }
}

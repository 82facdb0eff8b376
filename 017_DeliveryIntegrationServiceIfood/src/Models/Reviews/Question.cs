/*
 * Holds a review question with its id, type, title and possible answers.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Question
    {
        public string id { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public List<Answer> answers { get; set; }
    }
}

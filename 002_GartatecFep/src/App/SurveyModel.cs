/*
 * Holds a survey's answers and converts them into the DTO used for upload. SurveyContentsModel
 * describes one question and its choices. SurveyResultsModel stores the answers chosen for it
 * under the same Field and Question.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class SurveyModel
    {
        public List<SurveyResultsModel> Results { get; set; }

        public SurveyModel()
        {
        }

        public Licenses.UserSurveysDTO ToDTO()
        {
            var dto = new Licenses.UserSurveysDTO();
            // Results is null after the constructor, so it must be filled, as SurveyManager does,
            // before ToDTO is called.
            foreach (var item in Results)
            {
                // Only the question text and the answers go into the DTO; Field is dropped, and
                // ToArray copies the answer list.
                var surveyDto = new Licenses.UserSurveyDTO(item.Question, item.SelectAnswers.ToArray());
                dto.Surveys.Add(surveyDto);
            }
            return dto;
        }
    }

    public class SurveyResultsModel
    {
        public string Field { get; set; }
        public string Question { get; set; }
        public List<string> SelectAnswers { get; set; }
    }

    public class SurveyContentsModel
    {
        public string Question { get; set; }
        public string Field { get; set; }
        public string[] Answers { get; set; }
        public bool CanMultipleSelect { get; set; } = false;
        public bool CanInputOtherAnswer { get; set; } = true;

        /// <summary>
        /// Note the parameter order: field comes after answers, and the two flags are optional.
        /// </summary>
        public SurveyContentsModel(string question, string[] answers, string field, bool canMultipleSelect = false, bool canInputOtherAnswer = true)
        {
            Question = question;
            Answers = answers;
            CanMultipleSelect = canMultipleSelect;
            Field = field;
            CanInputOtherAnswer = canInputOtherAnswer;
        }
    }
}

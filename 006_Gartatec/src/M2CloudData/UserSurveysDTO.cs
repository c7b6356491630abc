/*
 * Data shapes for user surveys: a container listing entries, each a question with its answer
 * strings, built empty or from a question plus answers.
 */
using System.Collections.Generic;

namespace Gartatec.M2CloudData
{
    public class UserSurveysDTO
    {
        public List<UserSurveyDTO> Surveys { get; set; } = new List<UserSurveyDTO>();
    }

    public class UserSurveyDTO
    {
        public UserSurveyDTO()
        {
        }

        public UserSurveyDTO(string question, params string[] answers)
        {
            Question = question;
            // The params array is stored as passed, so a call with only a question yields an empty
            // array, not null.
            Answers = answers;
        }

        public string Question { get; set; }

        public string[] Answers { get; set; }
    }
}

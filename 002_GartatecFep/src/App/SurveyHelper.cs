/*
 * Keeps one survey waiting for upload in the Setting.Survey string, as JSON that maps each
 * question to its answers. SaveSurveyToLocal flattens the DTO into that map, and
 * GetSurveyFromLocal rebuilds a DTO from it. UploadToCloud clears the stored value only after a
 * successful upload, so a failed survey stays stored for a later UploadToCloudFromLocal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Gartatec.Fep.App
{
    public static class SurveyHelper
    {
        public static void SaveSurveyToLocal(Licenses.UserSurveysDTO surveyDto)
        {
            var surveys = new Dictionary<string, string[]>();
            foreach (var item in surveyDto.Surveys)
            {
                // Dictionary.Add throws on a duplicate or null question, so each question text
                // must be unique.
                surveys.Add(item.Question, item.Answers);
            }
            var json = JsonConvert.SerializeObject(surveys);
            if (json == null) return;
            Gartatec.ValvoLio.Setting.Setting.Survey = json;
        }

        public static Licenses.UserSurveysDTO GetSurveyFromLocal()
        {
            var json = Gartatec.ValvoLio.Setting.Setting.Survey;
            // An empty string means nothing is pending, which is also the state left after a
            // successful upload.
            if (string.IsNullOrEmpty(json)) return null;
            var surveys = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(json);
            if (surveys == null) return null;
            var dto = new Licenses.UserSurveysDTO();
            foreach (var item in surveys)
            {
                var surveyDto = new Licenses.UserSurveyDTO(item.Key, item.Value);
                dto.Surveys.Add(surveyDto);
            }
            return dto;
        }

        /// <summary>
        /// This is async void with every exception swallowed, so callers cannot await it or learn
        /// whether it worked.
        /// </summary>
        public static async void UploadToCloudFromLocal()
        {
            try
            {
                var dto = GetSurveyFromLocal();
                if (dto == null) return;
                await UploadToCloud(dto);
            }
            catch (Exception)
            {
            }
        }

        public static async Task<bool> UploadToCloud(Licenses.UserSurveysDTO surveyDto)
        {
            var isSuccess = false;
            try
            {
                // Any exception is treated as a failed upload, so the method returns false instead
                // of throwing.
                isSuccess = await Licenses.M2ClientHelper.UploadUserServey(surveyDto);
            }
            catch (Exception)
            {
            }
            if (isSuccess)
            {
                // The stored copy is cleared only on success, so a failure keeps it for a retry.
                Gartatec.ValvoLio.Setting.Setting.Survey = string.Empty;
            }
            return isSuccess;
        }
    }
}

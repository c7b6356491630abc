/*
 * Bridges SurveyManager events to LiveData and handles uploading finished surveys. Assigning
 * SurveyManager subscribes to its index and finish events, and OnCleared detaches them. On finish,
 * the results model is posted to Finish and then uploaded; a failed upload is stored through
 * SurveyHelper for a later retry. The remaining methods answer page questions by position for
 * SurveyPagerFragment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using AndroidX.Lifecycle;
using Gartatec.Droid.Lifecycle;
using Resource = M2.Resource;

namespace Gartatec.Fep.App
{
    public class SurveyViewModel : ViewModel
    {
        public CustomDataMutableLiveData<int> IndexChanged { get; private set; } = new CustomDataMutableLiveData<int>();
        public CustomDataMutableLiveData<SurveyModel> Finish { get; private set; } = new CustomDataMutableLiveData<SurveyModel>();

        private SurveyManager _surveyManager;
        public SurveyManager SurveyManager
        {
            get => _surveyManager;
            // Every assignment subscribes to the assigned manager, and the handlers attached here
            // are detached in OnCleared.
            set
            {
                _surveyManager = value;
                _surveyManager.IndexChanged += SurveyIndexChanged;
                SurveyManager.ChooseFinish += SurveyFinish;
            }
        }

        public SurveyViewModel()
        {
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            // Assumes SurveyManager was assigned; otherwise this throws NullReferenceException.
            SurveyManager.IndexChanged -= SurveyIndexChanged;
            SurveyManager.ChooseFinish -= SurveyFinish;
        }

        void SurveyFinish(object s, SurveyModel model)
        {
            // The result is posted before the upload starts, so observers do not wait on the
            // network.
            Finish.PostValue(model);
            Upload(model);
        }

        /// <summary>
        /// An async void wrapper, so the finish handler returns without waiting for the upload.
        /// </summary>
        async void Upload(SurveyModel model)
        {
            await Upload(model.ToDTO());
        }

        async System.Threading.Tasks.Task Upload(Licenses.UserSurveysDTO dto)
        {
            try
            {
                var res = await SurveyHelper.UploadToCloud(dto);
                // A false result covers both a refused upload and one that threw inside
                // UploadToCloud, and either way the survey is kept locally.
                if (!res)
                {
                    SurveyHelper.SaveSurveyToLocal(dto);
                }
            }
            catch (System.Exception)
            {
            }
        }

        void SurveyIndexChanged(object s, int e)
        {
            IndexChanged.PostValue(e);
        }

        public bool IsFirst(int position)
        {
            return position == 0;
        }

        public bool IsLast(int position)
        {
            return position == SurveyManager.TotalPages - 1;
        }

        public bool CanInputOther(int position)
        {
            // GetContentByPosition returns null for an out-of-range position, so this throws; the
            // position must be valid.
            return SurveyManager.GetContentByPosition(position).CanInputOtherAnswer;
        }

        public bool CanMultipleSelect(int position)
        {
            return SurveyManager.GetContentByPosition(position).CanMultipleSelect;
        }

        public string GetTitle(int position)
        {
            // For example, position 0 out of 4 pages gives "1/4".
            return $"{position + 1}/{SurveyManager.TotalPages}";
        }

        public string GetHeader(int position)
        {
            // The null-conditional means an out-of-range position gives just ":".
            return SurveyManager.GetContentByPosition(position)?.Question + ":";
        }

        public string[] GetFiled(int position)
        {
            return SurveyManager.GetContentByPosition(position).Answers;
        }

        public void SaveData(int position, IList<string> data)
        {
            var result = SurveyManager.GetResultByPosition(position);
            // The list is cleared and refilled in place, so repeated saves replace earlier answers
            // rather than adding to them.
            result.SelectAnswers.Clear();
            result.SelectAnswers.AddRange(data);
        }

    }

}

/*
 * Steps through a fixed array of survey questions and keeps one result per question in the same
 * order, so index i of SurveyContentLists and of Results refer to the same question. The
 * constructor fills in empty results before any page is shown. GoBack and GoNext move a clamped
 * index and always raise IndexChanged, even when the index stays the same. ChooseAnswer replaces
 * the result at the current index. Finish raises ChooseFinish with the whole results model.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class SurveyManager
    {
        /// <summary>
        /// Valid range is 0 to SurveyContentLists.Length - 1, kept by GoBack and GoNext.
        /// </summary>
        private int _currentContentIndex;

        public SurveyContentsModel[] SurveyContentLists { get; }
        public SurveyModel ResultsModel { get; set; }

        public bool IsFirst => _currentContentIndex == 0;
        /// <summary>
        /// With an empty array, IsLast compares 0 with -1 and is false, and GetCurrentContent would
        /// throw.
        /// </summary>
        public bool IsLast => _currentContentIndex == SurveyContentLists.Length - 1;
        public int TotalPages => SurveyContentLists.Length;
        public int CurrentPage => _currentContentIndex;
        public string FootNote { get; set; }

        public event EventHandler<int> IndexChanged;
        public event EventHandler<SurveyModel> ChooseFinish;

        public SurveyManager(SurveyContentsModel[] qaModels)
        {
            _currentContentIndex = 0;
            SurveyContentLists = qaModels;
            ResultsModel = new SurveyModel();
            CreateDefaultResults();
        }

        /// <summary>
        /// There are four pages; the second and third allow several answers, and all four keep the
        /// default that allows a typed other answer.
        /// </summary>
        public static SurveyManager CreateM2SurveyManager()
        {
            return new SurveyManager(new[]
            {
                new SurveyContentsModel("I am a", new string[]
                {
                    "Flooring dealer, estimator, installer",
                    "Contractor",
                    "Flipper or real estate agent",
                    "Interior designer, architect",
                    "DIYers / homeowner"
                }, "occupation"),

                new SurveyContentsModel("I am interested in", new string[]
                {
                    "Creating floor plan by measure or sketching",
                    "Estimating project cost",
                    "Generate quote, PO, WO, site report",
                    "Capture site conditions with photos, text, & annotations"
                }, "intention", true),

                new SurveyContentsModel("My trades", new string[]
                {
                    "Flooring",
                    "Interior design",
                    "Landscaping",
                    "Energy modeling",
                    "Painting",
                    "Renovation / remodeling",
                    "Insurance work",
                    "Site survey / exterior work"
                }, "trades", true),

                new SurveyContentsModel("How did you find us", new string[]
                {
                    "Google Or Other",
                    "Trade Magazines",
                    "Trade Shows",
                    "StarNet",
                    "FUSE",
                    "Manufactures",
                    "SoftwarePartners",
                    "Referrals"
                }, "Source")
            });
        }

        public void GoBack()
        {
            // At the first page the index stays at 0, but the event is still raised so listeners
            // re-show page 0.
            if (_currentContentIndex == 0)
            {
                _currentContentIndex = 0;
            }
            else
            {
                _currentContentIndex--;
            }
            IndexChanged?.Invoke(this, _currentContentIndex);
        }

        public void GoNext()
        {
            // On the last page the index does not move, and finishing is left to Finish.
            if (!IsLast)
            {
                _currentContentIndex++;
            }
            IndexChanged?.Invoke(this, _currentContentIndex);
        }

        public void ChooseAnswer(SurveyResultsModel content)
        {
            // This replaces the default result object, so its Field and Question are whatever the
            // caller set.
            ResultsModel.Results[_currentContentIndex] = content;
        }

        public SurveyContentsModel GetContentByPosition(int position)
        {
            // An out-of-range position gives null instead of throwing, and callers must check for
            // it.
            if (position < 0 || position >= TotalPages) return null;
            return SurveyContentLists[position];
        }

        public SurveyResultsModel GetResultByPosition(int position)
        {
            if (position < 0 || position >= TotalPages) return null;
            return ResultsModel.Results[position];
        }

        public SurveyContentsModel GetCurrentContent()
        {
            return SurveyContentLists[_currentContentIndex];
        }

        public SurveyResultsModel GetCurrentResult()
        {
            return ResultsModel.Results[_currentContentIndex];
        }

        /// <summary>
        /// Field and Question are copied from each question, and the empty answer list lets
        /// SaveData clear and fill it in place.
        /// </summary>
        private void CreateDefaultResults()
        {
            var results = new List<SurveyResultsModel>();
            foreach (var item in SurveyContentLists)
            {
                var result = new SurveyResultsModel();
                result.Field = item.Field;
                result.Question = item.Question;
                result.SelectAnswers = new List<string>();
                results.Add(result);
            }
            ResultsModel.Results = results;
        }

        public void Finish()
        {
            ChooseFinish?.Invoke(this, ResultsModel);
        }
    }
}

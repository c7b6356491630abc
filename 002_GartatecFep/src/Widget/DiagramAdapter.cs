/*
 * Shared base for the project-list adapters. It diffs ProjectInfoHolder items through ListAdapter
 * and exposes project, more and dashboard click events that subclasses raise with the item
 * position. It also fills a title view and a thumbnail for a ProjectInfo, with thumbnails taken
 * from the app-wide loader's cache keyed by project id and revision.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Projects;
using Gartatec.ValvoLio.Models;
using System;
using System.Text;

namespace Gartatec.Fep.Widget
{
    public class MoreEventArgs
    {
        public View View { get; set; }

        public int Postion { get; set; }
    }

    public abstract class DiagramAdapter : ListAdapter
    {
        public event EventHandler<int> ProjectClicked;

        public event EventHandler<MoreEventArgs> MoreClicked;

        public event EventHandler<int> DashboardClicked;

        private DiagramThumbnailLoader ThumbnailLoader => AppContext.Default.DiagramThumbnailLoader;

        private class ProjectInfoDiffUtilCallback : DiffUtil.ItemCallback
        {
            /// <summary>
            /// Both checks defer to ProjectInfoHolder. A null or non-holder first item yields
            /// false, so such entries are always treated as different.
            /// </summary>
            public override bool AreContentsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                return (p0 as ProjectInfoHolder)?.AreContentsTheSame(p1 as ProjectInfoHolder) ?? false;
            }

            public override bool AreItemsTheSame(Java.Lang.Object p0, Java.Lang.Object p1)
            {
                return (p0 as ProjectInfoHolder)?.AreItemsTheSame(p1 as ProjectInfoHolder) ?? false;
            }
        }

        protected DiagramAdapter()
            : base(new ProjectInfoDiffUtilCallback())
        {
        }

        /// <summary>
        /// Hides the base GetItem and casts the result to ProjectInfoHolder, which gives null for
        /// any other type.
        /// </summary>
        public new ProjectInfoHolder GetItem(int position)
        {
            return base.GetItem(position) as ProjectInfoHolder;
        }

        protected void NotifyProjectClicked(int position)
        {
            ProjectClicked?.Invoke(this, position);
        }

        protected void NotifyMoreClicked(View view, int position)
        {
            MoreClicked?.Invoke(this, new MoreEventArgs { View = view, Postion = position });
        }

        protected void NotifyDashboardClicked(int position)
        {
            DashboardClicked?.Invoke(this, position);
        }

        protected void ShowTitle(TextView captionTextView, ProjectInfo projectInfo)
        {
            // A ConflictIndex above zero marks a conflict copy, shown in red as index, name and
            // conflict kind. The kind is the local label when ConflictCloundId is empty; for
            // example, index 2, name Plan and no cloud id give "2 Plan (local label)".
            var isConflict = projectInfo.ConflictIndex > 0;
            var color = isConflict ? Color.Red : Color.Black;
            var name = isConflict ? GetConflictProjectTitle(projectInfo) : projectInfo.Name;
            captionTextView.Text = name;
            captionTextView.SetTextColor(color);
        }

        private string GetConflictProjectTitle(ProjectInfo projectInfo)
        {
            var conflictTypeStr = string.IsNullOrEmpty(projectInfo.ConflictCloundId) ? StringUtils.GetString(Resource.String.local_string) : StringUtils.GetString(Resource.String.conflict_project_types_fixed);
            return string.Format("{0} {1} ({2})", projectInfo.ConflictIndex, projectInfo.Name, conflictTypeStr);
        }

        protected void ShowImage(ImageView imageView, ProjectInfo projectInfo)
        {
            var revision = projectInfo.GetRevision();
            var thumbnailData = new DiagramThumbnailData { Id = projectInfo.Id, Revision = revision };
            var bitmap = ThumbnailLoader.GetImage(thumbnailData);
            // On a cache miss, a transparent placeholder is shown and a load for this id and
            // revision is started. Nothing here updates the view when that load finishes.
            if (bitmap == null)
            {
                Glide.With(imageView)
                    .Load(Resource.Drawable.transparent_background)
                    .Into(imageView);
                ThumbnailLoader.StartLoadImage(projectInfo.Id, revision, false);
            }
            else
            {
                Glide.With(imageView).Load(bitmap).Into(imageView);
            }
        }
    }
}

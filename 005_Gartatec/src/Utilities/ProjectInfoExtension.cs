/*
 * Builds cache file paths for a project; every path starts from the project directory, formed as
 * app cache path, then Id, then Name.
 */
using Android.Content;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Projects;
using System;

namespace Gartatec.Utilities
{
    public static class ProjectInfoExtension
    {
        public static string GetPdfImageCacheFilePath(this ProjectInfo projectInfo, Context context)
        {
            return projectInfo.GetImageCacheFilePath(context, "pdfimage");
        }

        public static string GetImageCacheFilePath(this ProjectInfo projectInfo, Context context, string subDir = null)
        {
            if (string.IsNullOrEmpty(subDir))
            {
                // A new GUID per call gives a fresh file name each time; cache "/c", Id 7, Name
                // "A" and subDir "pdfimage" give "/c/7/A/pdfimage/<guid>.png".
                return string.Format("{0}/{1}.png", projectInfo.GetProjectCacheDirPath(context), Guid.NewGuid());
            }
            return string.Format("{0}/{1}/{2}.png", projectInfo.GetProjectCacheDirPath(context), subDir, Guid.NewGuid());
        }

        public static string GetPdfReportFilePath(this ProjectInfo projectInfo, Context context)
        {
            // The extension is appended to the directory path itself, so "/c/7/A" yields
            // "/c/7/A.pdf", a sibling of that directory.
            return projectInfo.GetProjectCacheDirPath(context) + ".pdf";
        }

        public static string GetDxfFilePath(this ProjectInfo projectInfo, Context context)
        {
            return projectInfo.GetProjectCacheDirPath(context) + ".dxf";
        }

        public static string GetDiagramFilePath(this ProjectInfo projectInfo, Context context)
        {
            return projectInfo.GetProjectCacheDirPath(context) + ".fez";
        }

        public static string GetProjectCacheDirPath(this ProjectInfo projectInfo, Context context)
        {
            return PathUtil.GetAppCacheDirPath(context) + "/" + projectInfo.Id + "/" + projectInfo.Name;
        }
    }
}

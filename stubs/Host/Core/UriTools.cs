// Stand-in for the host tool's file path helpers (written from how this project calls them).
using System;
using System.IO;

namespace torneTec.SystemDesk.Core
{
    public static class EnvironmentManager
    {
        /// <summary>Folder of the open project file.</summary>
        public static string ProjectRoot { get; set; } = Environment.CurrentDirectory;
    }

    public static class UriTools
    {
        public static string ProjectRoot
        {
            get { return EnvironmentManager.ProjectRoot; }
        }

        /// <summary>The stored form of a file path: relative to the project root where it lies below it.</summary>
        public static Uri GetFileUri(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            Uri uri;
            if (Path.IsPathRooted(fileName))
            {
                uri = new Uri(Path.GetFullPath(fileName));
            }
            else if (!Uri.TryCreate(fileName, UriKind.Absolute, out uri))
            {
                return new Uri(fileName, UriKind.Relative);
            }
            Uri root = new Uri(GetDirectoryWithBackSlashEnding(Path.GetFullPath(ProjectRoot)));
            return root.IsBaseOf(uri) ? root.MakeRelativeUri(uri) : uri;
        }

        public static string GetAbsoluteFileName(string root, Uri fileUri)
        {
            if (fileUri == null)
            {
                return null;
            }
            return fileUri.IsAbsoluteUri ? fileUri.LocalPath : Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(fileUri.OriginalString)));
        }

        public static string GetDirectoryWithBackSlashEnding(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            string directory = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            return directory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? directory : directory + Path.DirectorySeparatorChar;
        }
    }
}

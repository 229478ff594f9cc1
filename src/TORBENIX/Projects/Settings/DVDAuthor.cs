/*
 * Settings of the DVD authoring step.
 */
using System;
using System.IO;

namespace TORBENIX.Projects.Settings
{
    public static class DVDAuthor
    {
        /// <summary>Where authored discs are written; renaming a project renames its part of this path.</summary>
        public static string OutputDir { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORBENIX", "Output");
    }
}

using System;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Fenlalio.CommonLibrary.Interop;

namespace Fenlalio.Practices.MSBuild
{
    /// <summary>
    /// IsDirectory selects between a directory link and a file link for the whole run.
    /// </summary>
    public class CreateSymbolicLinkTask : Task
    {
        // Summary:
        //     Gets or sets the path of the link to create.
        //
        // Returns:
        //     The path of the link to create.
        [Required]
        public string LinkPath { get; set; }
        //
        // Summary:
        //     Gets or sets the target path of the link to create.
        //
        // Returns:
        //     The target path of the link to create.
        [Required]
        public string TargetPath { get; set; }
        //
        // Summary:
        //     Specifies whether to create a directory symbolic link. If false it creates a
        //     symbolic link to a file.
        //
        // Returns:
        //     Whether to create a directory symbolic link.
        public bool IsDirectory { get; set; }

        public override bool Execute()
        {
            bool result = true;
            try
            {
                // A link is created only when Junctions reports one is needed. Otherwise nothing
                // is logged and the task returns true.
                if (Junctions.ShouldCreateSymbolicLink(LinkPath, TargetPath, IsDirectory))
                {
                    if (!IsDirectory)
                    {
                        Log.LogMessage("Creating symlink from file {0} on {1}...", TargetPath, LinkPath);
                    }
                    else
                    {
                        Log.LogMessage("Creating symlink from dir {0} on {1}...", TargetPath, LinkPath);
                    }
                    // The task's result comes from the link creation call only when creation is
                    // attempted.
                    result = Junctions.CreateSymbolicLink(LinkPath, TargetPath, IsDirectory);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are written to the build log as errors instead of escaping Execute.
                Log.LogErrorFromException(ex);
                result = false;
            }
            return result;
        }
    }
    public class DeleteSymbolicLink : Task
    {
        // Summary:
        //     Gets or sets the path of the link to delete.
        //
        // Returns:
        //     The path of the link to delete.
        [Required]
        public string LinkPath { get; set; }

        public override bool Execute()
        {
            // File.Exists is false for directories, so only file links are removed here. A missing
            // path or a plain file is left alone and the task still succeeds.
            if (File.Exists(LinkPath) && Junctions.IsReparsePoint(LinkPath))
            {
                Log.LogMessage("Deleting symbolic link \"{0}\"...", LinkPath);
                File.Delete(LinkPath);
            }
            return true;
        }
    }
}

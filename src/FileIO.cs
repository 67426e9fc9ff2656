/*
 * Recursively copies a folder tree, overwriting files of the same name and creating missing
 * folders. The string overload wraps both paths and calls the DirectoryInfo overload, which calls
 * itself for each subfolder.
 */
using System;
using System.IO;

namespace MameCompiler64
{
	public class FileIO
	{
		public static void CopyAll(string sourceFolder, string destinationFolder)
		{
			DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceFolder);
			DirectoryInfo destinationDirectoryInfo = new DirectoryInfo(destinationFolder);
		
			CopyAll(sourceDirectoryInfo, destinationDirectoryInfo);
		}

		public static void CopyAll(DirectoryInfo sourceDirectoryInfo, DirectoryInfo destinationDirectoryInfo)
		{
			// Paths that are equal ignoring case would mean copying onto itself, so nothing is
			// done.
			if (sourceDirectoryInfo.FullName.ToLower() == destinationDirectoryInfo.FullName.ToLower()) {
				return;
			}

			if (!Directory.Exists(destinationDirectoryInfo.FullName)) {
				Directory.CreateDirectory(destinationDirectoryInfo.FullName);
			}

			//Copy all the files & Replaces any files with the same name
			foreach (FileInfo file in sourceDirectoryInfo.GetFiles()) {
				file.CopyTo(Path.Combine(destinationDirectoryInfo.ToString(), file.Name), true);
			}

			//Now Create all of the directories
			foreach (DirectoryInfo subDirectoryInfo in sourceDirectoryInfo.GetDirectories()) {
				// Creates or reuses the matching destination subfolder before recursing into it.
				DirectoryInfo nextDirectoryInfo = destinationDirectoryInfo.CreateSubdirectory(subDirectoryInfo.Name);
				CopyAll(subDirectoryInfo, nextDirectoryInfo);
			}
		}
	}
}

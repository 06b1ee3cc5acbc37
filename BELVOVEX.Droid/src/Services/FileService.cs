/*
 * Keeps one text file in the app's private files folder, named by the constructor argument, and
 * creates it with a single empty line when it is missing. WriteTextFile writes each argument on
 * its own line, ReadTextFile returns only the first line, and IsFileContentExist reports whether
 * the file holds more than that lone newline. Every exception is swallowed.
 */
using System;
using System.IO;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BELVOVEX.Droid.WSJsonES;
using BELVOVEX.Services;

namespace BELVOVEX.Droid.Services
{
    public class FileService : IFileService
    {
        string folderPath;
        string filePath;

        public FileService(string fileType)
        {
            try
            {
                folderPath = Android.App.Application.Context.FilesDir.AbsolutePath;
                filePath = Path.Combine(folderPath, fileType);
                
                // AppendLine("") writes just "\n", the value the check in IsFileContentExist
                // compares against.
                if (!File.Exists(filePath))
                    WriteTextFile("");
            }
            catch (Exception ex)
            { }
        }


        public bool IsFileContentExist()
        {
            try
            {
                if (File.ReadAllText(filePath) != "\n")
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public string ReadTextFile()
        {
            try
            {
                // For "abc\ndef\n" this gives "abc"; an unreadable file gives "".
                return File.ReadAllText(filePath).Split(new char[] { '\n' })[0];
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public void WriteTextFile(params string[] content)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                foreach (string data in content) {
                    // A null entry throws here, before the write, so the file stays unchanged.
                    strBuilder.AppendLine(data.ToString());
                }
                File.WriteAllText(filePath, strBuilder.ToString());
            }
            catch (Exception ex)
            { }
        }
    }
}

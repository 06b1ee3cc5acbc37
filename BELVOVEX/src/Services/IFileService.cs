/*
 * Contract for one text file: write the content, read it back and test whether it holds content.
 */
namespace BELVOVEX.Services
{
    public interface IFileService
    {
        void WriteTextFile(params string[] content);
        string ReadTextFile();
        bool IsFileContentExist();
    }
}

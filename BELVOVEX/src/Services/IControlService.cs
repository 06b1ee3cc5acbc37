/*
 * Device features the shared code reaches through one contract: toast messages, image picking and
 * streaming, clipboard copy, link sharing and scheduled notifications.
 */
using System.IO;
using System.Threading.Tasks;

namespace BELVOVEX.Services
{
    public interface IControlService
    {
        void CallToastMessage(string message, string time);
        Task<Stream> GetImageStreamAsync();
        void SelectPhoto();
        void CopyText(string text);
        void ShareLink(string message);
        void CallNotification(System.DateTime triggerTime, string title, string message, int newsID, string productItemID);
    }
}

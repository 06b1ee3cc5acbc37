/*
 * Contract for switching the detail page by name and closing the master menu.
 */
namespace BELVOVEX.Services
{
    public interface IDetailService
    {
        void ChangeDetail(string PageName);
        void closeMasterMenu();
    }
}

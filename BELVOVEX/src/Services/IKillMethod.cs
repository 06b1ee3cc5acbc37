/*
 * Contract with a single method that closes the running app.
 */
namespace BELVOVEX.Services
{
    public interface IKillMethod
    {
        void CloseApp();
    }    
}

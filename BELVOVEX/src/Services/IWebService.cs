/*
 * Contract for the backend calls: login, member lookup, password reset, sign-up, member and
 * Facebook checks, category lists, news, product paging and product descriptions. Several names
 * end in Async, but no method returns a Task; callers get plain values back.
 */
using BELVOVEX.Model;
using System.Collections.Generic;

namespace BELVOVEX.Services
{
    public interface IWebService
    {
        bool RequestLoginServiceAsync(string email, string password);
        void RequestGetMemberAsync(string email);
        bool RequestNewPasswordAsync(string email);
        bool CreateNewUserAsync(string email, string password, string firstName, string lastName, bool isFBUser, 
            int ageID, string gender, int locationID);
        bool RequestCheckIsMemberExists(string email);
        bool RequestCheckIsFbUser(string email);
        List<Category> GetCategory(string type);
        void GetNews(int currentID);
        void GetProduct(int lastID, int categoryID, int stateID, bool filter);
        string GetProductDescription(string type, string ID);
    }
}

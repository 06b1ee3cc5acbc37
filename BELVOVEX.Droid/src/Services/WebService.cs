/*
 * Wraps the WSAcct client for member, category, product and news calls and maps its DataTable rows
 * into the app's model types. One client, given an auth header in the constructor, serves every
 * method. Results go either to the caller or straight into shared App state: App.CurrentUser,
 * App.Products and the notification file. Most methods catch any exception, show the NoInternet
 * toast through App.controlService and return a fallback value. CreateNewUserAsync has no handler,
 * and GetNews falls back by writing the notification file instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Xamarin.Forms;
using BELVOVEX.Droid.Services;
using BELVOVEX.Droid.WSJsonES;
using BELVOVEX.Services;
using BELVOVEX.Model;
using BELVOVEX.Common;

[assembly: Dependency(typeof(WebService))]

namespace BELVOVEX.Droid.Services
{
    public class WebService : IWebService
    {
        /// <summary>
        /// Builds the auth header once; every later call on client sends it as AuthHeaderValue.
        /// </summary>
        public WebService()
        {
            AuthHeader authHeader = new AuthHeader();
            authHeader.userName = "YOUR_USERNAME";
            authHeader.password = "YOUR_PASSWORD";
            authHeader.tokenApi = new Guid().ToString();

            client = new WSAcct();
            client.AuthHeaderValue = authHeader;
        }

        WSAcct client;

        #region MemberLogin

        /// <summary>
        /// Returns true only when the response's IsLoginSuccess property, read by reflection and
        /// turned into a string, equals "1". A missing property makes GetProperty return null, and
        /// the resulting NullReferenceException is caught and turned into false plus a toast.
        /// </summary>
        public bool RequestLoginServiceAsync(string email, string password)
        {
            try
            {
                var result = client.RequestLoginService(0, email, password, "", "");

                string isSuccess = result.GetType().GetProperty("IsLoginSuccess").GetValue(result, null).ToString();
                if (isSuccess == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return false;
            }
        }

        /// <summary>
        /// Fills App.CurrentUser from the first matching row only; when no row matches,
        /// App.CurrentUser keeps its previous value. The photo column is appended to the site root
        /// to form a URL.
        /// </summary>
        public void RequestGetMemberAsync(string email)
        {
            try
            {
                System.Data.DataTable result = client.RequestGetMembers("EMAIL", email);
                if (result.Rows.Count > 0)
                {
                    // A malformed OUT_MEMBER_ID or OUT_ISFB value throws inside the initializer,
                    // so App.CurrentUser is left unchanged and the NoInternet toast is shown.
                    App.CurrentUser = new UserData
                    {
                        USER_ID = int.Parse(result.Rows[0]["OUT_MEMBER_ID"].ToString()),
                        EMAIL = result.Rows[0]["OUT_MEMBER_EMAIL"].ToString(),
                        FIRST_NAME = result.Rows[0]["OUT_FIRST_NAME"].ToString(),
                        LAST_NAME = result.Rows[0]["OUT_LAST_NAME"].ToString(),
                        PHOTO = "http://shop.example/" + result.Rows[0]["OUT_PHOTO"].ToString(),
                        MOBILE = result.Rows[0]["OUT_MOBILE_NO"].ToString(),
                        GENDER = result.Rows[0]["OUT_SEX"].ToString(),
                        IsFbUser = bool.Parse(result.Rows[0]["OUT_ISFB"].ToString()),
                        REFERRAL_LINK = result.Rows[0]["OUT_MEMBER_REFERRAL_LINK"].ToString(),
                    };
                }
            }
            catch (Exception ex)
            {

                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        /// <summary>
        /// Returns the client's own boolean result; a failed call gives false with a toast.
        /// </summary>
        public bool RequestNewPasswordAsync(string email)
        {
            try
            {
                return client.RequestForgetPass("FORGOT_PASS", email);
            }
            catch (Exception ex)
            {

                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return false;
            }
        }

        #endregion

        #region CreateMemberAccount

        /// <summary>
        /// There is no try/catch here, so any client exception reaches the caller instead of
        /// showing a toast.
        /// </summary>
        public bool CreateNewUserAsync(string email, string password, string firstName, string lastName, bool isFBUser, int ageID, string gender, int locationID)
        {
            return client.RequestSaveMember(0, email, password, firstName, lastName, "", "", gender, ageID, locationID, isFBUser, "");
        }

        #endregion

        #region Category

        /// <summary>
        /// Builds a picker list for one of five type keys. An unrecognised key returns an empty
        /// list and any failure returns null, so callers must handle both.
        /// </summary>
        public List<Category> GetCategory(string type)
        {
            try
            {
                List<Category> result = new List<Category>();
                Category category;

                if (type == "ProductCategory")
                {
                    System.Data.DataTable res = client.RequestGetCategory("GROUP", "");

                    // An "All Categories" entry with ID 0 goes ahead of the server rows.
                    result.Add(new Category
                    {
                        ID = 0,
                        NAME = "All Categories",
                    });

                    for (int i = 0; i < res.Rows.Count; i++)
                    {
                        category = new Category
                        {
                            ID = int.Parse(res.Rows[i]["OUT_CATEGORY_ID"].ToString()),
                            NAME = res.Rows[i]["OUT_CATEGORY_NAME"].ToString(),
                        };
                        result.Add(category);
                    }
                }
                else if (type == "ProductStateCategory")
                {
                    System.Data.DataTable res = client.RequestGetState("NAME", "");

                    // "All State" uses -1 rather than the 0 used for "All Categories" and comes
                    // before the server rows.
                    result.Add(new Category
                    {
                        ID = -1,
                        NAME = "All State",
                    });

                    for (int i = 0; i < res.Rows.Count; i++)
                    {
                        category = new Category
                        {
                            ID = int.Parse(res.Rows[i]["OUT_STATE_ID"].ToString()),
                            NAME = res.Rows[i]["OUT_STATE_NAME"].ToString(),
                        };
                        result.Add(category);
                    }
                }
                else if (type == "AgeCategory")
                {
                    // Age groups come from the first table of a DataSet, unlike the state and
                    // category calls, which return a DataTable directly.
                    System.Data.DataTable res = client.RequestGetAge("NAME", "").Tables[0];

                    for (int i = 0; i < res.Rows.Count; i++)
                    {
                        category = new Category
                        {
                            ID = int.Parse(res.Rows[i]["OUT_ID"].ToString()),
                            NAME = res.Rows[i]["OUT_AGE_GROUP"].ToString(),
                        };
                        result.Add(category);
                    }
                }
                else if (type == "GenderCategory")
                {
                    // Gender entries are fixed locally with no server call: Female is 0 and Male
                    // is 1.
                    result.Add(new Category
                    {
                        ID = 0,
                        NAME = "Female",
                    });

                    result.Add(new Category
                    {
                        ID = 1,
                        NAME = "Male",
                    });
                }
                else if (type == "LocationCategory")
                {
                    // Uses the same state source as ProductStateCategory, but with request type
                    // STATE and no "All State" entry.
                    System.Data.DataTable res = client.RequestGetState("STATE", "");

                    for (int i = 0; i < res.Rows.Count; i++)
                    {
                        category = new Category
                        {
                            ID = int.Parse(res.Rows[i]["OUT_STATE_ID"].ToString()),
                            NAME = res.Rows[i]["OUT_STATE_NAME"].ToString(),
                        };
                        result.Add(category);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return null;
            }
        }

        #endregion

        #region ProdLoadMore

        /// <summary>
        /// Replaces App.Products with the rows of one request rather than returning them. A filter
        /// of false requests TOP5 and true requests PRODUCT_GROUP; lastID, the category and state
        /// IDs, App.latitude and App.longitude are passed through unchanged.
        /// </summary>
        public void GetProduct(int lastID, int categoryID, int stateID, bool filter)
        {
            try
            {
                string requestType = "";

                if (filter == false)
                {
                    requestType = "TOP5";
                }
                else
                {
                    requestType = "PRODUCT_GROUP";
                }

                // The list is reset before the call, so a failed call leaves it empty or partly
                // filled and never holding earlier results.
                App.Products = new List<ProductData>();

                DataSet ds = client.RequestGetTOPProducts(requestType, "", lastID, categoryID, stateID, App.latitude, App.longitude);
                System.Data.DataTable getProducts = ds.Tables[0];

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ProductData prod;
                    for (int i = 0; i < getProducts.Rows.Count; i++)
                    {
                        // Address
                        string street = getProducts.Rows[i]["OUT_ADDRESS_STREET"].ToString();
                        string city = getProducts.Rows[i]["OUT_ADDRESS_CITY"].ToString();
                        string state = getProducts.Rows[i]["OUT_ADDRESS_STATE"].ToString();
                        string country = getProducts.Rows[i]["OUT_ADDRESS_COUNTRY"].ToString();

                        prod = new ProductData
                        {
                            ProductID = int.Parse(getProducts.Rows[i]["OUT_PRODUCT_ID"].ToString()),
                            ProductItemID = int.Parse(getProducts.Rows[i]["OUT_PRODUCT_ITEM_ID"].ToString()),
                            ProductDescription = getProducts.Rows[i]["OUT_PRODUCT_DESC"].ToString(),
                            ProductImage = "http://shop.example/images/Products/" + getProducts.Rows[i]["OUT_PRODUCT_ITEM_IMAGE"].ToString(),
                            MerchantURL = getProducts.Rows[i]["OUT_Merchant_URL"].ToString(),
                            MerchantName = getProducts.Rows[i]["OUT_MERCHANT_NAME"].ToString(),
                            MerchantAddress = Utils.GetAddress(new string[] { street, city, state, country }),
                            MerchantMobile = getProducts.Rows[i]["OUT_MERCHANT_MOBILE"].ToString(),
                            MerchantOffice = getProducts.Rows[i]["OUT_MERCHANT_OFFICE_PHONE"].ToString(),
                            MerchantFax = getProducts.Rows[i]["OUT_MERCHANT_OFFICE_FAX"].ToString(),
                            MerchantEmail = getProducts.Rows[i]["OUT_MERCHANT_EMAIL"].ToString(),
                        };
                        App.Products.Add(prod);
                    }
                }
            }
            catch (Exception ex)
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        /// <summary>
        /// Returns the image URL of the first PROD_DET row for ID. Both recognised type values give
        /// the same URL, and any other type gives "". An empty result table throws on Rows[0],
        /// which is caught and also yields "" with a toast.
        /// </summary>
        public string GetProductDescription(string type, string ID)
        {
            try
            {
                string result = "";
                DataTable getProduct = client.RequestGetProductDesc("PROD_DET", ID).Tables[0];
                if (type == "ProductID")
                {
                    result = "http://shop.example/images/Products/" + getProduct.Rows[0]["OUT_PRODUCT_ITEM_IMAGE"].ToString();
                }
                else if (type == "ProductItemID")
                {
                    result = "http://shop.example/images/Products/" + getProduct.Rows[0]["OUT_PRODUCT_ITEM_IMAGE"].ToString();
                }

                return result;
            }
            catch (Exception ex)
            {

                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return "";
            }
        }

        #endregion

        #region CheckExistMemberAccount

        /// <summary>
        /// Returns true when at least one member row matches the email. On failure it also returns
        /// true, the same answer as for an existing member.
        /// </summary>
        public bool RequestCheckIsMemberExists(string email)
        {
            try
            {
                DataTable dt = client.RequestGetMembers("EMAIL", email);

                if (dt.Rows.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return true;
            }
        }

        /// <summary>
        /// Reads OUT_ISFB from the first matching row; no match or a failure gives false.
        /// </summary>
        public bool RequestCheckIsFbUser(string email)
        {
            try
            {
                bool result = false;
                DataTable dt = client.RequestGetMembers("EMAIL", email);

                if (dt.Rows.Count > 0)
                {
                    result = bool.Parse(dt.Rows[0]["OUT_ISFB"].ToString());
                }

                return result;
            }
            catch (Exception ex)
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Fetches the POPUP news for App.CurrentUser and schedules a notification only when the
        /// first row's news ID differs from currentID. When there is no news, or anything fails
        /// (including a null App.CurrentUser), currentID is written back to the notification file
        /// without a toast.
        /// </summary>
        public void GetNews(int currentID)
        {
            try
            {
                System.Data.DataTable res = client.RequestGetNews("POPUP", "", App.CurrentUser.EMAIL).Tables[0];

                if (res != null && res.Rows.Count > 0)
                {
                    int newsID = int.Parse(res.Rows[0]["OUT_NEWS_ID"].ToString());
                    string productItemID = "";

                    // A database null also becomes an empty string through ToString, so
                    // productItemID stays "".
                    if (!string.IsNullOrEmpty(res.Rows[0]["OUT_PROD_ITEM_ID"].ToString()))
                    {
                        productItemID = res.Rows[0]["OUT_PROD_ITEM_ID"].ToString();
                    }

                    // For example, currentID 5 and a first row with news ID 7 schedule news 7 at
                    // its trigger date, while currentID 7 does nothing.
                    if (currentID != newsID)
                    {
                        DateTime triggerDate = DateTime.Parse(res.Rows[0]["OUT_NEWS_TRIGGER_DATE"].ToString());

                        App.controlService.CallNotification(triggerDate, "ES Advertisement News", res.Rows[0]["OUT_NEWS_CONTENT"].ToString(), newsID, productItemID);

                    }
                }
                else
                {
                    App.notificationFileService.WriteTextFile(currentID.ToString());
                }
            }
            catch (Exception ex)
            {
                App.notificationFileService.WriteTextFile(currentID.ToString());
            }
        }
    }
}

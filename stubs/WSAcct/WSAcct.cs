// Stand-in for the remote WSAcct SOAP service and its generated client: it does the server's
// work in process over a data file, the DataSet XML named by the setting WSACCT_DATA (default:
// wsacct.xml beside the running assembly). Only the calls that WebService makes are here. A new
// member is written to that data file, so later instances and later starts know the member (the
// tracked stubs/WSAcct/wsacct.xml is only copied there by the build, never written). A data file
// that cannot be read makes every call throw, as an unreachable server does.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;

namespace BELVOVEX.Droid.WSJsonES
{
    public class WSAcct
    {
        const int PageSize = 5;

        readonly string dataPath;
        readonly DataSet data;
        readonly Exception loadError;

        public WSAcct()
        {
            dataPath = Environment.GetEnvironmentVariable("WSACCT_DATA");
            if (string.IsNullOrEmpty(dataPath))
            {
                dataPath = Path.Combine(AppContext.BaseDirectory, "wsacct.xml");
            }

            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(dataPath);
                // A table or column the file leaves out is read as empty.
                Ensure(ds, "Category", "Id", "Name");
                Ensure(ds, "State", "Id", "Name");
                Ensure(ds, "AgeGroup", "Id", "Name");
                Ensure(ds, "Product", "Id", "ItemId", "CategoryId", "StateId", "Description", "Image",
                    "Website", "MerchantName", "Street", "City", "AddressState", "Country",
                    "Mobile", "OfficePhone", "OfficeFax", "MerchantEmail");
                Ensure(ds, "Member", "Id", "Email", "Password", "FirstName", "LastName", "Photo",
                    "Mobile", "Sex", "IsFB", "ReferralLink", "AgeId", "LocationId");
                Ensure(ds, "News", "Id", "ProductItemId", "TriggerDate", "Type", "Content");
                data = ds;
            }
            catch (Exception ex)
            {
                loadError = ex;
            }
        }

        /// <summary>Taken as given; the stand-in does not check it.</summary>
        public AuthHeader AuthHeaderValue { get; set; }

        public MemberEntity RequestLoginService(int memberId, string email, string password, string field1, string field2)
        {
            DataRow member = FindMember(email);
            bool success = member != null && !string.IsNullOrEmpty(password) && Get(member, "Password") == password;
            return new MemberEntity { IsLoginSuccess = success ? 1 : 0 };
        }

        public DataTable RequestGetMembers(string type, string email)
        {
            DataTable result = NewTable("OUT_MEMBER_ID", "OUT_MEMBER_EMAIL", "OUT_FIRST_NAME", "OUT_LAST_NAME",
                "OUT_PHOTO", "OUT_MOBILE_NO", "OUT_SEX", "OUT_ISFB", "OUT_MEMBER_REFERRAL_LINK");
            DataRow member = FindMember(email);
            if (member != null)
            {
                bool isFB;
                bool.TryParse(Get(member, "IsFB"), out isFB);
                result.Rows.Add(Get(member, "Id"), Get(member, "Email"), Get(member, "FirstName"), Get(member, "LastName"),
                    Get(member, "Photo"), Get(member, "Mobile"), Get(member, "Sex"), isFB.ToString(), Get(member, "ReferralLink"));
            }
            return result;
        }

        public bool RequestForgetPass(string type, string email)
        {
            return FindMember(email) != null;
        }

        public bool RequestSaveMember(int memberId, string email, string password, string firstName, string lastName,
            string field1, string field2, string gender, int ageID, int locationID, bool isFB, string field3)
        {
            if (FindMember(email) != null)
            {
                return false;
            }

            DataTable members = Table("Member");
            int nextId = members.Rows.Cast<DataRow>().Select(r => int.Parse(Get(r, "Id"))).DefaultIfEmpty(0).Max() + 1;
            DataRow row = members.NewRow();
            row["Id"] = nextId.ToString();
            row["Email"] = email;
            row["Password"] = password;
            row["FirstName"] = firstName;
            row["LastName"] = lastName;
            row["Sex"] = gender;
            row["IsFB"] = isFB.ToString();
            row["AgeId"] = ageID.ToString();
            row["LocationId"] = locationID.ToString();
            members.Rows.Add(row);
            data.WriteXml(dataPath);
            return true;
        }

        public DataTable RequestGetCategory(string type, string value)
        {
            return IdNameTable("Category", "OUT_CATEGORY_ID", "OUT_CATEGORY_NAME");
        }

        public DataTable RequestGetState(string type, string value)
        {
            return IdNameTable("State", "OUT_STATE_ID", "OUT_STATE_NAME");
        }

        public DataSet RequestGetAge(string type, string value)
        {
            return InDataSet(IdNameTable("AgeGroup", "OUT_ID", "OUT_AGE_GROUP"));
        }

        /// <summary>
        /// The next five products after lastID in product ID order; "PRODUCT_GROUP" keeps those of
        /// the category (0 = all) and state (-1 = all). The position is accepted and not used.
        /// </summary>
        public DataSet RequestGetTOPProducts(string type, string value, int lastID, int categoryID, int stateID, double latitude, double longitude)
        {
            bool filter = type == "PRODUCT_GROUP";
            IEnumerable<DataRow> products = Table("Product").Rows.Cast<DataRow>()
                .Where(r => int.Parse(Get(r, "Id")) > lastID)
                .Where(r => !filter || categoryID == 0 || Get(r, "CategoryId") == categoryID.ToString())
                .Where(r => !filter || stateID == -1 || Get(r, "StateId") == stateID.ToString())
                .OrderBy(r => int.Parse(Get(r, "Id")))
                .Take(PageSize);
            return InDataSet(ProductTable(products));
        }

        /// <summary>The product whose product item ID is id.</summary>
        public DataSet RequestGetProductDesc(string type, string id)
        {
            IEnumerable<DataRow> products = Table("Product").Rows.Cast<DataRow>().Where(r => Get(r, "ItemId") == id);
            return InDataSet(ProductTable(products));
        }

        /// <summary>The newest news row (highest ID); the email is accepted and not used.</summary>
        public DataSet RequestGetNews(string type, string value, string email)
        {
            DataTable result = NewTable("OUT_NEWS_ID", "OUT_PROD_ITEM_ID", "OUT_NEWS_TRIGGER_DATE", "OUT_NEWS_TYPE", "OUT_NEWS_CONTENT");
            DataRow news = Table("News").Rows.Cast<DataRow>().OrderByDescending(r => int.Parse(Get(r, "Id"))).FirstOrDefault();
            if (news != null)
            {
                result.Rows.Add(Get(news, "Id"), Get(news, "ProductItemId"), Get(news, "TriggerDate"), Get(news, "Type"), Get(news, "Content"));
            }
            return InDataSet(result);
        }

        DataTable ProductTable(IEnumerable<DataRow> products)
        {
            DataTable result = NewTable("OUT_PRODUCT_ID", "OUT_PRODUCT_ITEM_ID", "OUT_PRODUCT_DESC", "OUT_PRODUCT_ITEM_IMAGE",
                "OUT_Merchant_URL", "OUT_MERCHANT_NAME", "OUT_ADDRESS_STREET", "OUT_ADDRESS_CITY", "OUT_ADDRESS_STATE",
                "OUT_ADDRESS_COUNTRY", "OUT_MERCHANT_MOBILE", "OUT_MERCHANT_OFFICE_PHONE", "OUT_MERCHANT_OFFICE_FAX", "OUT_MERCHANT_EMAIL");
            foreach (DataRow r in products)
            {
                result.Rows.Add(Get(r, "Id"), Get(r, "ItemId"), Get(r, "Description"), Get(r, "Image"),
                    Get(r, "Website"), Get(r, "MerchantName"), Get(r, "Street"), Get(r, "City"), Get(r, "AddressState"),
                    Get(r, "Country"), Get(r, "Mobile"), Get(r, "OfficePhone"), Get(r, "OfficeFax"), Get(r, "MerchantEmail"));
            }
            return result;
        }

        DataTable IdNameTable(string tableName, string idColumn, string nameColumn)
        {
            DataTable result = NewTable(idColumn, nameColumn);
            foreach (DataRow r in Table(tableName).Rows)
            {
                result.Rows.Add(Get(r, "Id"), Get(r, "Name"));
            }
            return result;
        }

        /// <summary>The member with that email (case ignored), or null.</summary>
        DataRow FindMember(string email)
        {
            return Table("Member").Rows.Cast<DataRow>()
                .FirstOrDefault(r => string.Equals(Get(r, "Email"), email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A table of the data file; throws, as an unreachable server does, when the file could not be read.</summary>
        DataTable Table(string name)
        {
            if (data == null)
            {
                throw new WebException("WSAcct: the service data " + dataPath + " could not be read", loadError);
            }
            return data.Tables[name];
        }

        static string Get(DataRow row, string column)
        {
            return Convert.ToString(row[column]);
        }

        static void Ensure(DataSet ds, string tableName, params string[] columns)
        {
            DataTable table = ds.Tables[tableName] ?? ds.Tables.Add(tableName);
            foreach (string column in columns)
            {
                if (!table.Columns.Contains(column))
                {
                    table.Columns.Add(column, typeof(string));
                }
            }
        }

        static DataTable NewTable(params string[] columns)
        {
            DataTable table = new DataTable("Table");
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(string));
            }
            return table;
        }

        static DataSet InDataSet(DataTable table)
        {
            DataSet ds = new DataSet("NewDataSet");
            ds.Tables.Add(table);
            return ds;
        }
    }
}

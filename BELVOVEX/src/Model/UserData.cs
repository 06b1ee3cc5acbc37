/*
 * A plain holder of the member's fields with public setters and no checks; until set, the strings
 * are null, USER_ID is 0 and IsFbUser is false.
 */
namespace BELVOVEX.Model
{
    /// <summary>
    /// The signed-in member, as WebService.RequestGetMemberAsync fills it.
    /// </summary>
    public class UserData
    {
        public int USER_ID { get; set; }
        public string EMAIL { get; set; }
        public string FIRST_NAME { get; set; }
        public string LAST_NAME { get; set; }
        public string PHOTO { get; set; }
        public string MOBILE { get; set; }
        public string GENDER { get; set; }
        public bool IsFbUser { get; set; }
        public string REFERRAL_LINK { get; set; }
    }
}

namespace BELVOVEX.Droid.WSJsonES {
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1590.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class MemberEntity : PersonEntity {
        
        private int fileIdField;
        
        private int companyIdField;
        
        private int branchIdField;
        
        private int eventIdField;
        
        private int paymentIdField;
        
        private int ageIdField;
        
        private int locationIdField;
        
        private int isFBField;
        
        private string tierNameField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string memberRoleField;
        
        private string membershipNoField;
        
        private string memberPasswordField;
        
        private string memberNewPasswordField;
        
        private string memberConfirmNewPasswordField;
        
        private string photoField;
        
        private string sexField;
        
        private string iCNoField;
        
        private string bankNameField;
        
        private string bankAccountNameField;
        
        private string bankAccountNoField;
        
        private string paymentTypeField;
        
        private string packageIdField;
        
        private double totalAmountField;
        
        private double rewardPointField;
        
        private int isLoginSuccessField;
        
        private string bankSlipNoField;
        
        private string bankinDateField;
        
        private string immediateIntroducerMembershipFirstNameField;
        
        private string immediateIntroducerMembershipLastNameField;
        
        private string immediateIntroducerMembershipNoField;
        
        private string immediateIntroducerMembershipMobileField;
        
        private string upperImmediateIntroducerMembershipFirstNameField;
        
        private string upperImmediateIntroducerMembershipLastNameField;
        
        private string upperImmediateIntroducerMembershipNoField;
        
        private string upperImmediateIntroducerMembershipMobileField;
        
        private int feedbackIdField;
        
        private string feedbackDescriptionField;
        
        private string feedbackAttachmentField;
        
        private string fieldNameField;
        
        private string fieldValueField;
        
        private string statusField;
        
        private string hashField;
        
        private string successPageField;
        
        /// <remarks/>
        public int FileId {
            get {
                return this.fileIdField;
            }
            set {
                this.fileIdField = value;
            }
        }
        
        /// <remarks/>
        public int CompanyId {
            get {
                return this.companyIdField;
            }
            set {
                this.companyIdField = value;
            }
        }
        
        /// <remarks/>
        public int BranchId {
            get {
                return this.branchIdField;
            }
            set {
                this.branchIdField = value;
            }
        }
        
        /// <remarks/>
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
        
        /// <remarks/>
        public int PaymentId {
            get {
                return this.paymentIdField;
            }
            set {
                this.paymentIdField = value;
            }
        }
        
        /// <remarks/>
        public int AgeId {
            get {
                return this.ageIdField;
            }
            set {
                this.ageIdField = value;
            }
        }
        
        /// <remarks/>
        public int LocationId {
            get {
                return this.locationIdField;
            }
            set {
                this.locationIdField = value;
            }
        }
        
        /// <remarks/>
        public int IsFB {
            get {
                return this.isFBField;
            }
            set {
                this.isFBField = value;
            }
        }
        
        /// <remarks/>
        public string TierName {
            get {
                return this.tierNameField;
            }
            set {
                this.tierNameField = value;
            }
        }
        
        /// <remarks/>
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public string MemberRole {
            get {
                return this.memberRoleField;
            }
            set {
                this.memberRoleField = value;
            }
        }
        
        /// <remarks/>
        public string MembershipNo {
            get {
                return this.membershipNoField;
            }
            set {
                this.membershipNoField = value;
            }
        }
        
        /// <remarks/>
        public string MemberPassword {
            get {
                return this.memberPasswordField;
            }
            set {
                this.memberPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string MemberNewPassword {
            get {
                return this.memberNewPasswordField;
            }
            set {
                this.memberNewPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string MemberConfirmNewPassword {
            get {
                return this.memberConfirmNewPasswordField;
            }
            set {
                this.memberConfirmNewPasswordField = value;
            }
        }
        
        /// <remarks/>
        public string Photo {
            get {
                return this.photoField;
            }
            set {
                this.photoField = value;
            }
        }
        
        /// <remarks/>
        public string Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
        
        /// <remarks/>
        public string ICNo {
            get {
                return this.iCNoField;
            }
            set {
                this.iCNoField = value;
            }
        }
        
        /// <remarks/>
        public string BankName {
            get {
                return this.bankNameField;
            }
            set {
                this.bankNameField = value;
            }
        }
        
        /// <remarks/>
        public string BankAccountName {
            get {
                return this.bankAccountNameField;
            }
            set {
                this.bankAccountNameField = value;
            }
        }
        
        /// <remarks/>
        public string BankAccountNo {
            get {
                return this.bankAccountNoField;
            }
            set {
                this.bankAccountNoField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        /// <remarks/>
        public string PackageId {
            get {
                return this.packageIdField;
            }
            set {
                this.packageIdField = value;
            }
        }
        
        /// <remarks/>
        public double TotalAmount {
            get {
                return this.totalAmountField;
            }
            set {
                this.totalAmountField = value;
            }
        }
        
        /// <remarks/>
        public double RewardPoint {
            get {
                return this.rewardPointField;
            }
            set {
                this.rewardPointField = value;
            }
        }
        
        /// <remarks/>
        public int IsLoginSuccess {
            get {
                return this.isLoginSuccessField;
            }
            set {
                this.isLoginSuccessField = value;
            }
        }
        
        /// <remarks/>
        public string BankSlipNo {
            get {
                return this.bankSlipNoField;
            }
            set {
                this.bankSlipNoField = value;
            }
        }
        
        /// <remarks/>
        public string BankinDate {
            get {
                return this.bankinDateField;
            }
            set {
                this.bankinDateField = value;
            }
        }
        
        /// <remarks/>
        public string ImmediateIntroducerMembershipFirstName {
            get {
                return this.immediateIntroducerMembershipFirstNameField;
            }
            set {
                this.immediateIntroducerMembershipFirstNameField = value;
            }
        }
        
        /// <remarks/>
        public string ImmediateIntroducerMembershipLastName {
            get {
                return this.immediateIntroducerMembershipLastNameField;
            }
            set {
                this.immediateIntroducerMembershipLastNameField = value;
            }
        }
        
        /// <remarks/>
        public string ImmediateIntroducerMembershipNo {
            get {
                return this.immediateIntroducerMembershipNoField;
            }
            set {
                this.immediateIntroducerMembershipNoField = value;
            }
        }
        
        /// <remarks/>
        public string ImmediateIntroducerMembershipMobile {
            get {
                return this.immediateIntroducerMembershipMobileField;
            }
            set {
                this.immediateIntroducerMembershipMobileField = value;
            }
        }
        
        /// <remarks/>
        public string UpperImmediateIntroducerMembershipFirstName {
            get {
                return this.upperImmediateIntroducerMembershipFirstNameField;
            }
            set {
                this.upperImmediateIntroducerMembershipFirstNameField = value;
            }
        }
        
        /// <remarks/>
        public string UpperImmediateIntroducerMembershipLastName {
            get {
                return this.upperImmediateIntroducerMembershipLastNameField;
            }
            set {
                this.upperImmediateIntroducerMembershipLastNameField = value;
            }
        }
        
        /// <remarks/>
        public string UpperImmediateIntroducerMembershipNo {
            get {
                return this.upperImmediateIntroducerMembershipNoField;
            }
            set {
                this.upperImmediateIntroducerMembershipNoField = value;
            }
        }
        
        /// <remarks/>
        public string UpperImmediateIntroducerMembershipMobile {
            get {
                return this.upperImmediateIntroducerMembershipMobileField;
            }
            set {
                this.upperImmediateIntroducerMembershipMobileField = value;
            }
        }
        
        /// <remarks/>
        public int FeedbackId {
            get {
                return this.feedbackIdField;
            }
            set {
                this.feedbackIdField = value;
            }
        }
        
        /// <remarks/>
        public string FeedbackDescription {
            get {
                return this.feedbackDescriptionField;
            }
            set {
                this.feedbackDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string FeedbackAttachment {
            get {
                return this.feedbackAttachmentField;
            }
            set {
                this.feedbackAttachmentField = value;
            }
        }
        
        /// <remarks/>
        public string FieldName {
            get {
                return this.fieldNameField;
            }
            set {
                this.fieldNameField = value;
            }
        }
        
        /// <remarks/>
        public string FieldValue {
            get {
                return this.fieldValueField;
            }
            set {
                this.fieldValueField = value;
            }
        }
        
        /// <remarks/>
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string Hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        /// <remarks/>
        public string SuccessPage {
            get {
                return this.successPageField;
            }
            set {
                this.successPageField = value;
            }
        }
    }
}

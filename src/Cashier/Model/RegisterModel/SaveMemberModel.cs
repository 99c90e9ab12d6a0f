/*
 * The editable member record used when saving a member: personal details, card number and medium,
 * ID document, level, status, sales site, store, addresses and expiry settings. It also holds
 * string fields named nonce, sign and timestamp, plus a SignMap. Each property wraps a private
 * field; its setter returns early when the new value equals the stored one, otherwise stores it
 * and calls the inherited OnPropertyChanged with the nameof name. Strings compare ordinally,
 * numbers and the bool with ==, and the address list and SignMap with object.Equals. memberStatus
 * and siteType start at "1" and meetingAge at 1.
 */
using System.Collections.Generic;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.RegisterModel
{
    public class SaveMemberModel : BaseModel
    {
        /// <summary>
        /// address is a single free-text string, separate from the structured entries in
        /// memberAddressVos.
        /// </summary>
        private string _address;
        public string address
        {
            get { return _address; }
            set
            {
                // With an ordinal compare, "Road" and "road" are different values, so a call that
                // only changes case still calls OnPropertyChanged. null and null count as equal.
                if (string.Equals(_address, value, System.StringComparison.Ordinal))
                    return;
                _address = value;
                OnPropertyChanged(nameof(address));
            }
        }
        /// <summary>
        /// 年龄段
        /// </summary>
        private string _ageGroup;
        /// <summary>
        /// ageGroup is free text; nothing here derives it from birthday.
        /// </summary>
        public string ageGroup
        {
            get { return _ageGroup; }
            set
            {
                if (string.Equals(_ageGroup, value, System.StringComparison.Ordinal))
                    return;
                _ageGroup = value;
                OnPropertyChanged(nameof(ageGroup));
            }
        }

        /// <summary>
        /// 生日
        /// </summary>
        private string _birthday;
        /// <summary>
        /// birthday and birthdayStr are two independent strings. Setting one never updates the
        /// other, so the caller keeps them consistent.
        /// </summary>
        public string birthday
        {
            get { return _birthday; }
            set
            {
                if (string.Equals(_birthday, value, System.StringComparison.Ordinal))
                    return;
                _birthday = value;
                OnPropertyChanged(nameof(birthday));
            }
        }
        /// <summary>
        /// 用于显示的生日
        /// </summary>
        private string _birthdayStr;
        public string birthdayStr
        {
            get { return _birthdayStr; }
            set
            {
                if (string.Equals(_birthdayStr, value, System.StringComparison.Ordinal))
                    return;
                _birthdayStr = value;
                OnPropertyChanged(nameof(birthdayStr));
            }
        }
        /// <summary>
        /// 生日年份  1曆  0  阳历
        /// </summary>
        private string _birthdayYear;
        /// <summary>
        /// birthdayYear is a string flag, as its comment says, while isSolar is a bool. The setters
        /// do not link them, so changing one leaves the other as it was.
        /// </summary>
        public string birthdayYear
        {
            get { return _birthdayYear; }
            set
            {
                if (string.Equals(_birthdayYear, value, System.StringComparison.Ordinal))
                    return;
                _birthdayYear = value;
                OnPropertyChanged(nameof(birthdayYear));
            }
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        private string _cardNo;
        /// <summary>
        /// cardNo and cardMedia are stored independently; the setter does not check the card number
        /// against the medium.
        /// </summary>
        public string cardNo
        {
            get { return _cardNo; }
            set
            {
                if (string.Equals(_cardNo, value, System.StringComparison.Ordinal))
                    return;
                _cardNo = value;
                OnPropertyChanged(nameof(cardNo));
            }
        }
        /// <summary>
        /// 会员卡券媒介
        /// </summary>
        private string _cardMedia;
        public string cardMedia
        {
            get { return _cardMedia; }
            set
            {
                if (string.Equals(_cardMedia, value, System.StringComparison.Ordinal))
                    return;
                _cardMedia = value;
                OnPropertyChanged(nameof(cardMedia));
            }
        }
        /// <summary>
        /// 证件
        /// </summary>
        private string _cryNo;
        /// <summary>
        /// cryNo and cryType are stored as given, with no format check in the setter.
        /// </summary>
        public string cryNo
        {
            get { return _cryNo; }
            set
            {
                if (string.Equals(_cryNo, value, System.StringComparison.Ordinal))
                    return;
                _cryNo = value;
                OnPropertyChanged(nameof(cryNo));
            }
        }
        private string _cryType;
        public string cryType
        {
            get { return _cryType; }
            set
            {
                if (string.Equals(_cryType, value, System.StringComparison.Ordinal))
                    return;
                _cryType = value;
                OnPropertyChanged(nameof(cryType));
            }
        }
        private string _email;
        /// <summary>
        /// email is stored without validation. Any string passes the setter, and an empty string
        /// counts as a change from null, because string.Equals treats null and "" as different.
        /// </summary>
        public string email
        {
            get { return _email; }
            set
            {
                if (string.Equals(_email, value, System.StringComparison.Ordinal))
                    return;
                _email = value;
                OnPropertyChanged(nameof(email));
            }
        }
        /// <summary>
        /// 有效期
        /// </summary>
        private string _expiryDate;

        /// <summary>
        /// expiryDate and ExpiryDateDisplay are separate strings, like birthday and birthdayStr;
        /// neither setter derives one from the other.
        /// </summary>
        public string expiryDate
        {
            get { return _expiryDate; }
            set
            {
                if (string.Equals(_expiryDate, value, System.StringComparison.Ordinal))
                    return;
                _expiryDate = value;
                OnPropertyChanged(nameof(expiryDate));
            }
        }
        /// <summary>
        /// 会员有效期
        /// </summary>
        private string _ExpiryDateDisplay;
        public string ExpiryDateDisplay
        {
            get { return _ExpiryDateDisplay; }
            set
            {
                if (string.Equals(_ExpiryDateDisplay, value, System.StringComparison.Ordinal))
                    return;
                _ExpiryDateDisplay = value;
                OnPropertyChanged(nameof(ExpiryDateDisplay));
            }
        }
        /// <summary>
        /// id is a long compared with ==. A new instance starts at 0, so assigning 0 then makes no
        /// OnPropertyChanged call.
        /// </summary>
        private long _id;
        public long id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(id));
            }
        }
        /// <summary>
        /// isSolar starts false, so setting false on a fresh instance returns early.
        /// </summary>
        private bool _isSolar;
        public bool isSolar
        {
            get { return _isSolar; }
            set
            {
                if (_isSolar == value)
                    return;
                _isSolar = value;
                OnPropertyChanged(nameof(isSolar));
            }
        }
        /// <summary>
        /// memberStatus starts at "1", which its comment marks as normal, so a new model reads as
        /// an enabled member unless changed. The first assignment of "1" makes no OnPropertyChanged
        /// call.
        /// </summary>
        private string _memberStatus = "1";

        /// <summary>
        /// 售卖站点 1 线上 2线下
        /// </summary>
        private string _siteType = "1";

        /// <summary>
        /// The address list starts null; nothing here creates an empty list.
        /// </summary>
        private List<MemberAddressVosItem> _memberAddressVos;
    
        public List<MemberAddressVosItem> memberAddressVos
        {
            get { return _memberAddressVos; }
            set
            {
                // List<T> does not override Equals, so this is a reference check. Adding items to
                // the same list, or assigning the same instance again, returns early; only a
                // different list instance reaches OnPropertyChanged.
                if (object.Equals(_memberAddressVos, value))
                    return;
                _memberAddressVos = value;
                OnPropertyChanged(nameof(memberAddressVos));
            }
        }
        /// <summary>
        /// 会员等级ID
        /// </summary>
        private long _memberLevelId;
        /// <summary>
        /// memberLevelId defaults to 0 until a level is assigned.
        /// </summary>
        public long memberLevelId
        {
            get { return _memberLevelId; }
            set
            {
                if (_memberLevelId == value)
                    return;
                _memberLevelId = value;
                OnPropertyChanged(nameof(memberLevelId));
            }
        }
        /// <summary>
        /// 会员编号
        /// </summary>
        private string _memberNo;
        /// <summary>
        /// memberNo is separate from cardNo; both are strings compared ordinally.
        /// </summary>
        public string memberNo
        {
            get { return _memberNo; }
            set
            {
                if (string.Equals(_memberNo, value, System.StringComparison.Ordinal))
                    return;
                _memberNo = value;
                OnPropertyChanged(nameof(memberNo));
            }
        }

        /// <summary>
        /// 会员状态 1正常  0禁用
        /// </summary>
        public string memberStatus
        {
            // Returns "1" until set, from the initialiser on the backing field above.
            get { return _memberStatus; }
            set
            {
                if (string.Equals(_memberStatus, value, System.StringComparison.Ordinal))
                    return;
                _memberStatus = value;
                OnPropertyChanged(nameof(memberStatus));
            }
        }

        private string _memo;
        public string memo
        {
            get { return _memo; }
            set
            {
                if (string.Equals(_memo, value, System.StringComparison.Ordinal))
                    return;
                _memo = value;
                OnPropertyChanged(nameof(memo));
            }
        }
        private string _mname;
        public string mname
        {
            get { return _mname; }
            set
            {
                if (string.Equals(_mname, value, System.StringComparison.Ordinal))
                    return;
                _mname = value;
                OnPropertyChanged(nameof(mname));
            }
        }
        private string _mobile;
        public string mobile
        {
            get { return _mobile; }
            set
            {
                if (string.Equals(_mobile, value, System.StringComparison.Ordinal))
                    return;
                _mobile = value;
                OnPropertyChanged(nameof(mobile));
            }
        }
        /// <summary>
        /// nonce, sign and timestamp are plain strings. Nothing in this class generates or checks
        /// them; they hold whatever the caller assigns.
        /// </summary>
        private string _nonce;
        public string nonce
        {
            get { return _nonce; }
            set
            {
                if (string.Equals(_nonce, value, System.StringComparison.Ordinal))
                    return;
                _nonce = value;
                OnPropertyChanged(nameof(nonce));
            }
        }
        private string _pwd;
        public string pwd
        {
            get { return _pwd; }
            set
            {
                if (string.Equals(_pwd, value, System.StringComparison.Ordinal))
                    return;
                _pwd = value;
                OnPropertyChanged(nameof(pwd));
            }
        }
        private string _sex;
        /// <summary>
        /// sex is a string here, while MemberAddressVosItem stores gender as an int; the two are
        /// not linked.
        /// </summary>
        public string sex
        {
            get { return _sex; }
            set
            {
                if (string.Equals(_sex, value, System.StringComparison.Ordinal))
                    return;
                _sex = value;
                OnPropertyChanged(nameof(sex));
            }
        }
        private string _sign;
        public string sign
        {
            get { return _sign; }
            set
            {
                if (string.Equals(_sign, value, System.StringComparison.Ordinal))
                    return;
                _sign = value;
                OnPropertyChanged(nameof(sign));
            }
        }
        /// <summary>
        /// SignMap declares no members and no Equals override, so the guard below compares
        /// references, and only a different instance counts as a change.
        /// </summary>
        private SignMap _signMap;
        public SignMap signMap
        {
            get { return _signMap; }
            set
            {
                // object.Equals returns true when both sides are null, so clearing an already-null
                // signMap makes no call.
                if (object.Equals(_signMap, value))
                    return;
                _signMap = value;
                OnPropertyChanged(nameof(signMap));
            }
        }

        /// <summary>
        /// 售卖站点 1 线上 2线下
        /// </summary>
        public string siteType
        {
            // Returns "1" until set. By the comment on the backing field, 1 is online and 2 is
            // offline.
            get { return _siteType; }
            set
            {
                if (string.Equals(_siteType, value, System.StringComparison.Ordinal))
                    return;
                _siteType = value;
                OnPropertyChanged(nameof(siteType));
            }
        }
        private string _sourceType;
        public string sourceType
        {
            get { return _sourceType; }
            set
            {
                if (string.Equals(_sourceType, value, System.StringComparison.Ordinal))
                    return;
                _sourceType = value;
                OnPropertyChanged(nameof(sourceType));
            }
        }
        /// <summary>
        /// storeId is a string here, unlike the long ids elsewhere in the class, so "12" and "012"
        /// are different to the guard.
        /// </summary>
        private string _storeId;
        public string storeId
        {
            get { return _storeId; }
            set
            {
                if (string.Equals(_storeId, value, System.StringComparison.Ordinal))
                    return;
                _storeId = value;
                OnPropertyChanged(nameof(storeId));
            }
        }
        /// <summary>
        /// timestamp is text, so no numeric or date conversion happens on assignment.
        /// </summary>
        private string _timestamp;
        public string timestamp
        {
            get { return _timestamp; }
            set
            {
                if (string.Equals(_timestamp, value, System.StringComparison.Ordinal))
                    return;
                _timestamp = value;
                OnPropertyChanged(nameof(timestamp));
            }
        }
        private string _weChat;
        public string weChat
        {
            get { return _weChat; }
            set
            {
                if (string.Equals(_weChat, value, System.StringComparison.Ordinal))
                    return;
                _weChat = value;
                OnPropertyChanged(nameof(weChat));
            }
        }
        /// <summary>
        /// meetingAge starts at 1, the first dictionary code listed in the property's comment, so
        /// setting 1 on a fresh instance makes no call.
        /// </summary>
        private long _meetingAge = 1;
        /// <summary>
        /// 到期提醒时间
        ///：字典存储：1.两个月 2.一个月 3.二个月
        /// </summary>
        public long meetingAge
        {
            get { return _meetingAge; }
            set
            {
                if (_meetingAge == value)
                    return;
                _meetingAge = value;
                OnPropertyChanged(nameof(meetingAge));
            }
        }

        /// <summary>
        /// 会员卡种ID
        /// </summary>
        private long _cardId;
        /// <summary>
        /// cardId defaults to 0 until assigned; values compare with ==.
        /// </summary>
        public long cardId
        {
            get { return _cardId; }
            set
            {
                if (_cardId == value)
                    return;
                _cardId = value;
                OnPropertyChanged(nameof(cardId));
            }
        }
    }
}

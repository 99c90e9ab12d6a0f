/*
 * Masks personal data for display through string extension methods. Names keep their first
 * character, plus the last one when three or more characters long; phone numbers keep three
 * characters at each end. Null or whitespace input comes back unchanged, and any other input is
 * trimmed first.
 */
namespace Cashier.Common.Helper
{
    /// <summary>
    /// 数据脱敏辅助类 - 统一的隐私脱敏功能
    /// </summary>
    public static class DesensitizationHelper
    {
        /// <summary>
        /// 姓名脱敏 - 中文姓名支持
        /// </summary>
        /// <param name="name">原始姓名</param>
        /// <returns>脱敏后的姓名</returns>
        public static string DesensitizeName(this string name)
        {
            // Returned as is and untrimmed, so null stays null and whitespace stays whitespace.
            if (string.IsNullOrWhiteSpace(name))
                return name;

            name = name.Trim();
            int length = name.Length;

            // 根据姓名长度采用不同的脱敏策略
            if (length == 1)
            {
                // 单字符姓名：整体替换为*
                return "*";
            }
            else if (length == 2)
            {
                // 两字符姓名：保留首字符，替换尾字符
                return $"{name[0]}*";
            }
            else 
            {
                // 三字符及以上：保留首尾字符，中间用*替换
                char first = name[0];
                char last = name[name.Length - 1];
                // One star per hidden character, so a five-character name becomes its first
                // character, three stars and its last character.
                string middle = new string('*', name.Length - 2);
                return $"{first}{middle}{last}";
            }
        }

        /// <summary>
        /// 手机号脱敏 - 保留前3位和后3位
        /// </summary>
        /// <param name="phone">原始手机号</param>
        /// <returns>脱敏后的手机号</returns>
        public static string DesensitizePhone(this string phone)
        {
            if (string.IsNullOrWhiteSpace(phone))
                return phone;

            phone = phone.Trim();
            
            // 对于长度不足7位的手机号，返回固定脱敏代码
            if (phone.Length <= 6)
            {
                // Lengths 1 to 6 all give exactly three stars, so nothing of a short number is
                // shown.
                return "***";
            }

            // 前3位 + 中间*号 + 后3位
            string prefix = phone.Substring(0, 3);
            string suffix = phone.Substring(phone.Length - 3);
            // An 11-character number becomes 3 kept, 5 stars and 3 kept, keeping the original
            // length.
            string middle = new string('*', phone.Length - 6);

            return prefix + middle + suffix;
        }

        
    }
}

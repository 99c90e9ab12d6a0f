/*
 * An attribute that attaches a request name to any kind of code element, possibly more than once.
 * Derived classes can change the name through a protected setter.
 */
using System;

namespace Cashier.Common.Extens
{ 
    /// <summary>
    /// AllowMultiple means one element can carry several request names, so readers of the attribute
    /// must handle more than one instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]  
    public class RequestNameAttribute : Attribute
    {
        #region 静态的只读属性，方便 Switch 语句的判断
        /// <summary>
        /// A shared instance with an empty request name that other instances can be compared
        /// against. It is a single object, so anything that changes RequestNameValue on it changes
        /// it for every user.
        /// </summary>
        public static readonly RequestNameAttribute Default = new RequestNameAttribute();
        
        #endregion

        #region 构造函数
        /// <summary>
        /// Passes string.Empty rather than null, so RequestName on a default-built instance is
        /// never null.
        /// </summary>
        public RequestNameAttribute() : this(string.Empty) { }
        #endregion

        #region 构造函数
        public RequestNameAttribute(string requestName)
        {
            this._requestName = requestName;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 请求名称
        /// </summary>
        private string _requestName;
        
        /// <summary>
        /// The virtual getter reads through RequestNameValue, so a subclass can either override
        /// this getter or set the stored value.
        /// </summary>
        public  virtual string RequestName
        {
            get { return RequestNameValue; }
        }
        /// <summary>
        /// 用于存储属性值。派生类可以修改该值。
        /// </summary>
        protected string RequestNameValue
        {
            get { return _requestName; }
            set { _requestName = value; }
        }
        #endregion
    }
}

/*
 * Forwards CanPrint and DoPrint calls by reflection to a PrintManager type in the Cashier.Print
 * assembly, which is loaded by name at runtime. The first call loads the assembly and reads the
 * target's static public Instance, first as a field and then as a property. It then resolves the
 * requested method by name and stores the MethodInfo in a field for that method name. Later calls
 * invoke the stored method on the stored instance.
 */
using System.ComponentModel.Design.Serialization;
using System;
using System.Reflection;
namespace Cashier.Common.Print
{
    /// <summary>
    /// 模型打印管理器，支持聚合收银小票打印
    /// </summary>
    public class ModelsPrintManager
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode builds the single manager once, on the first read of
        /// Instance.
        /// </summary>
        private static readonly Lazy<ModelsPrintManager> _lazyInstance = new Lazy<ModelsPrintManager>(() => new ModelsPrintManager());

        public static ModelsPrintManager Instance => _lazyInstance.Value;

        private Object singletonInstance;
        private MethodInfo CanPrintMethod;
        private MethodInfo DoPrintPrintMethod;

       

        /// <summary>
        /// 动态检查当前打印机是否可以打印
        /// </summary>
        /// <returns></returns>
        public bool CanPrint(TicketBase ticket)
        {
            // The resolved method takes the ticket as its only argument, and its boxed result is
            // cast to bool.
            return (bool)GetPrintManagerMethod("CanPrint").Invoke(singletonInstance, new object[] { ticket });
        }


        /// <summary>
        /// obj.CanPrint(TicketBase ticket)
        /// obj.DoPrint(TicketBase ticket,isAsync)
        /// </summary>
        /// <param name="methodName"></param>
        /// <returns></returns>
        private MethodInfo GetPrintManagerMethod(string methodName)
        {
            // Stored methods are reused only when both the target instance and CanPrintMethod are
            // already set. Otherwise the code falls through, loads the assembly again and reads
            // Instance again.
            if (singletonInstance != null && CanPrintMethod != null)
            {
                if (methodName.Equals("CanPrint") && CanPrintMethod != null)
                {
                    return CanPrintMethod;
                }
                else if (methodName.Equals("DoPrint") && DoPrintPrintMethod != null)
                {
                    return DoPrintPrintMethod;
                }
            }

            // 加载当前执行路径下的 Cashier.Print.dll 程序集
            var assembly = Assembly.Load("Cashier.Print");
            var type = assembly.GetType("Cashier.Print.PrintManager");
            
            // A public static field named Instance is tried first. The null-conditional operator
            // lets a missing field fall through to the property lookup below.
            var singleForFileld = type.GetField("Instance", BindingFlags.Static | BindingFlags.Public);
            singletonInstance = singleForFileld?.GetValue(null);
            if (singletonInstance == null) // 如果字段不存在，尝试访问属性
            {
                var singleForProperty = type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public);
                singletonInstance = singleForProperty.GetValue(null);
            }
            // Type.GetMethod looks the method up by name alone, so it finds any public method with
            // that name, whatever its parameters.
            MethodInfo method = type.GetMethod(methodName);
            if (methodName.Equals("CanPrint"))
            {
                CanPrintMethod = method;
            }
            else if (methodName.Equals("DoPrint"))
            {
                DoPrintPrintMethod = method;
            }
            return method;
        }
        /// <summary>
        /// 动态执行DoPrint方法
        /// </summary>
        /// <param name="ticket"></param>
        public Tuple<bool, string> DoPrint(TicketBase ticket, bool isAsync = true)
        {
            // The argument array must match the target's parameter order (ticket, then isAsync).
            // The returned object is cast to Tuple<bool, string>.
            return (Tuple<bool, string>)GetPrintManagerMethod("DoPrint").Invoke(singletonInstance, new object[] { ticket, isAsync });
        }


    }

    /// <summary>
    /// Pairs a column template with an IsAnLine flag. The template is typed as object, so callers
    /// cast it back themselves.
    /// </summary>
    public class ColumnPara
    {
        public object ColumnTemplate { get; set; }
        public bool IsAnLine { get; set; }
    }
}

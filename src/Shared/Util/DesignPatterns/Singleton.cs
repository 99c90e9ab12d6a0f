/*
 * Gives each closed type Singleton<T> one instance of T, built with its parameterless constructor
 * on the first read of Instance.
 */
using System;

namespace Shared.Util.DesignPatterns
{
    /// <summary>
    /// 单例模式的基类,懒汉式加载
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Singleton<T> where T:class,new()
    {
        private static readonly Lazy<T> _lazyT = new Lazy<T>(() =>
        {
            return Activator.CreateInstance<T>(); 
        });
        public static T Instance => _lazyT.Value;
    }
   
  
}

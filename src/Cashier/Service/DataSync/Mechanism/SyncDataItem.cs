using System;

namespace Cashier.Service.DataSync.Mechanism
{
    /// <summary>
    /// 同步数据项
    /// </summary>
    public class SyncDataItem<T>
    {
        ///<summary>    
        ///主键,自增字段    
        ///</summary> 
        public long Id { get; set; }

        ///<summary>    
        ///修改时间    
        ///</summary>    
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Payload of one synced row, with Id and ModifiedTime kept beside it rather than inside T.
        /// </summary>
        public T Data { get; set; }
    }
}

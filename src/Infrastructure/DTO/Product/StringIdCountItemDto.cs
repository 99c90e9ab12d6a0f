namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// Id与数量集合
    /// </summary>
    public class StringIdCountItemDto
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int ItemCount { get; set; }
    }
}

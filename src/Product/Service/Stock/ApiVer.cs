namespace Product.Service.Stock
{
    /// <summary>
    /// api_ver values of the signed goods-server envelope.
    /// </summary>
    public static class ApiVer
    {
        public const string API_VER_131 = "131";

        public const string API_VER_132 = "132";
    }
}

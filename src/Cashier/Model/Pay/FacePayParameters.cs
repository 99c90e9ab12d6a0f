/*
 * Adds a Faceid string to the fields inherited from PayParameters.
 */
namespace Cashier.Model.Pay
{
    public class FacePayParameters : PayParameters
    {
        public string Faceid { get; set; }
    }
}

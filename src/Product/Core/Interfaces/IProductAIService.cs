/*
 * Contract for recording per-spec AI learning values and checking first-guide status.
 */
namespace Product.Core.Interfaces
{
    public interface IProductAIService
    {
        void AddOrUpdateAILearning(long specid, int learn);

        void AddOrUpdateAILearning(long specid);

        bool IsFirstGuideAI();
    }
}

/*
 * Fetches pending T records for upload, then marks each succeeded or failed with a message.
 */
namespace Cashier.Service.DataSync.Upload
{
    public interface ISyncUpload<T> where T : class, new()
    {
        List<T>? GetUploadPendings();

        void SetUploadSuccess(T model);

        void SetUploadFailed(T model, string errorMessage);
    }
}

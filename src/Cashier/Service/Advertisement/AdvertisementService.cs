// Stand-in for the advertisement server, an ad service that is not rebuilt: it has no
// advertisement to give, so the program shows none.
using Cashier.Interfaces.Advertisement;
using Infrastructure.Enums;

namespace Cashier.Service.Advertisement
{
    public class AdvertisementService : IAdvertisementService
    {
        public Task InitializeAsync(bool synchronizeRemote, CancellationToken cancellationToken = default) => Task.CompletedTask;

        public Task<AdvertisementInfo> GetAsync(AdvertisementModule module, CancellationToken cancellationToken = default) => Task.FromResult<AdvertisementInfo>(null);

        public Task CloseAsync(string advertisementNo, AdvertisementCloseStatus closeStatus, CancellationToken cancellationToken = default) => Task.CompletedTask;

        public Task RecordClickAsync(string advertisementNo, CancellationToken cancellationToken = default) => Task.CompletedTask;
    }
}

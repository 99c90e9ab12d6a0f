/*
 * Describes an advertisement button and its materials. CreateCopy on each type builds new objects,
 * so a copy shares no list or material instance with its source.
 */
using Infrastructure.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Interfaces.Advertisement;

public sealed class AdvertisementMaterial
{
    public AdvertisementMaterialPosition Position { get; set; }
    public string Url { get; set; }
    public string LocalPath { get; set; }

    public AdvertisementMaterial CreateCopy() => new AdvertisementMaterial
    {
        Position = Position,
        Url = Url,
        LocalPath = LocalPath,
    };
}

public sealed class AdvertisementAction
{
    public AdvertisementAction() =>
        Materials = new List<AdvertisementMaterial>();

    public string ButtonContent { get; set; }
    public List<AdvertisementMaterial> Materials { get; set; }

    /// <summary>
    /// A null Materials becomes an empty list and null entries are dropped, so the copy can hold
    /// fewer items than the source.
    /// </summary>
    public AdvertisementAction CreateCopy() => new AdvertisementAction
    {
        ButtonContent = ButtonContent,
        Materials = Materials == null
            ? new List<AdvertisementMaterial>()
            : Materials
                .Where(item => item != null)
                .Select(item => item.CreateCopy())
                .ToList(),
    };
}

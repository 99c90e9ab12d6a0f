/*
 * Converts advertisement configuration between the DTO types and the domain types, in both
 * directions, with one mirrored set of methods per direction. Each list method walks its input in
 * order and builds a fresh list, and each single-object method copies the scalar fields and
 * delegates its nested materials and action to the matching helpers. Null is handled the same way
 * at every level: a null object maps to null, and a null collection maps to an empty list.
 */
using Cashier.Interfaces.Advertisement;
using System.Collections.Generic;

namespace Cashier.Service.Advertisement
{
    internal static class AdvertisementConfigDtoMapper
    {
        /// <summary>
        /// Keeps the input order and drops null entries, so an input of [a, null, b] gives a
        /// two-item list.
        /// </summary>
        internal static List<AdvertisementInfo> ToDomainList(IEnumerable<AdvertisementInfoDto>? source)
        {
            var result = new List<AdvertisementInfo>();
            // Returns an empty list rather than null, so callers can enumerate the result without
            // a null check.
            if (source is null)
            {
                return result;
            }

            foreach (var item in source)
            {
                var mapped = ToDomain(item);
                if (mapped is not null)
                {
                    result.Add(mapped);
                }
            }

            return result;
        }

        /// <summary>
        /// Materials always comes back as a list, possibly empty, while Action stays null when the
        /// source has no action.
        /// </summary>
        internal static AdvertisementInfo? ToDomain(AdvertisementInfoDto? source)
        {
            if (source is null)
            {
                return null;
            }

            return new AdvertisementInfo
            {
                AdvertisementNo = source.AdvertisementNo,
                AdvertisementModule = source.AdvertisementModule,
                CanClick = source.CanClick,
                Materials = ToDomainMaterials(source.Materials),
                Action = ToDomainAction(source.Action)
            };
        }

        /// <summary>
        /// Reuses the same materials helper as the top-level info, so an action's Materials is also
        /// never null.
        /// </summary>
        internal static AdvertisementAction? ToDomainAction(AdvertisementActionDto? source)
        {
            if (source is null)
            {
                return null;
            }

            return new AdvertisementAction
            {
                ButtonContent = source.ButtonContent,
                Materials = ToDomainMaterials(source.Materials)
            };
        }

        /// <summary>
        /// Maps only Position and Url, so any other material data does not carry over.
        /// </summary>
        internal static List<AdvertisementMaterial> ToDomainMaterials(IEnumerable<AdvertisementMaterialDto>? source)
        {
            var result = new List<AdvertisementMaterial>();
            if (source is null)
            {
                return result;
            }

            foreach (var item in source)
            {
                // Skips null materials instead of failing, so the output can be shorter than the
                // input.
                if (item is null)
                {
                    continue;
                }

                result.Add(new AdvertisementMaterial
                {
                    Position = item.Position,
                    Url = item.Url
                });
            }

            return result;
        }

        internal static List<AdvertisementInfoDto> ToDtoList(IEnumerable<AdvertisementInfo>? source)
        {
            var result = new List<AdvertisementInfoDto>();
            if (source is null)
            {
                return result;
            }

            foreach (var item in source)
            {
                var mapped = ToDto(item);
                if (mapped is not null)
                {
                    result.Add(mapped);
                }
            }

            return result;
        }

        internal static AdvertisementInfoDto? ToDto(AdvertisementInfo? source)
        {
            if (source is null)
            {
                return null;
            }

            return new AdvertisementInfoDto
            {
                AdvertisementNo = source.AdvertisementNo,
                AdvertisementModule = source.AdvertisementModule,
                CanClick = source.CanClick,
                Materials = ToDtoMaterials(source.Materials),
                Action = ToDtoAction(source.Action)
            };
        }

        /// <summary>
        /// Returns null for a missing action, and otherwise always fills Materials with a list.
        /// </summary>
        internal static AdvertisementActionDto? ToDtoAction(AdvertisementAction? source)
        {
            if (source is null)
            {
                return null;
            }

            return new AdvertisementActionDto
            {
                ButtonContent = source.ButtonContent,
                Materials = ToDtoMaterials(source.Materials)
            };
        }

        internal static List<AdvertisementMaterialDto> ToDtoMaterials(IEnumerable<AdvertisementMaterial>? source)
        {
            var result = new List<AdvertisementMaterialDto>();
            if (source is null)
            {
                return result;
            }

            foreach (var item in source)
            {
                if (item is null)
                {
                    continue;
                }

                result.Add(new AdvertisementMaterialDto
                {
                    Position = item.Position,
                    Url = item.Url
                });
            }

            return result;
        }
    }
}

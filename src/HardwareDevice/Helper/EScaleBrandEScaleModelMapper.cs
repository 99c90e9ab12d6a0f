/*
 * Answers brand-to-model questions for electronic scales by reading each brand's ContainAttribute
 * models through GetContainModels, scanning every brand enum value on each call. The full mapping
 * includes the Other brand. GetOtherAllScales leaves out every brand that IsOther marks, whether
 * that is Other itself or a brand flagged IsOtherBrand.
 */
using HardwareDevice.Common.Attr;
using HardwareDevice.Common.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace HardwareDevice.Helper;

/// <summary>
/// 电子秤品牌与型号的对应（来自品牌上的 ContainAttribute）
/// </summary>
public static class EScaleBrandEScaleModelMapper
{
    public static ReadOnlyDictionary<EScaleBrand, IReadOnlyList<EScaleModel>> GetAllBrandToModelsMapping()
    {
        return new ReadOnlyDictionary<EScaleBrand, IReadOnlyList<EScaleModel>>(
            Enum.GetValues<EScaleBrand>().ToDictionary(brand => brand, GetEScaleModelsByEScaleBrand));
    }

    public static IReadOnlyList<EScaleModel> GetEScaleModelsByEScaleBrand(EScaleBrand brand)
    {
        return brand.GetContainModels();
    }

    /// <summary>
    /// 型号所属的第一个品牌，没有时为 Other
    /// </summary>
    public static EScaleBrand GetEScaleBrandByEScaleModel(EScaleModel model)
    {
        return Enum.GetValues<EScaleBrand>().Where(brand => brand.GetContainModels().Contains(model)).DefaultIfEmpty(EScaleBrand.Other).First();
    }

    /// <summary>
    /// 是否按"其他"品牌处理
    /// </summary>
    public static bool IsOther(EScaleBrand brand)
    {
        return brand == EScaleBrand.Other || brand.GetAttributeProperty<bool>(typeof(ContainAttribute), nameof(ContainAttribute.IsOtherBrand));
    }

    /// <summary>
    /// 除"其他"外全部品牌及其型号
    /// </summary>
    public static Dictionary<EScaleBrand, List<EScaleModel>> GetOtherAllScales()
    {
        // Returns new mutable lists, unlike the read-only mapping above, so callers may edit them
        // without changing other results.
        return Enum.GetValues<EScaleBrand>().Where(brand => !IsOther(brand)).ToDictionary(brand => brand, brand => brand.GetContainModels().ToList());
    }
}

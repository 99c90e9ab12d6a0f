/*
 * Field attribute that pairs a brand name with parallel arrays of scale models and types, where
 * Models[i] goes with Types[i]. It also carries flags for an other-brand entry and for
 * barcode-scale support. AllowMultiple lets one field carry several of these.
 */
using HardwareDevice.Common.Enums;
using System;

namespace HardwareDevice.Common.Attr
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ContainAttribute : Attribute
    {
        private EScaleModel[] _model;

        private string _brandName;

        public bool IsOtherBrand { get => isOtherBrand; set => isOtherBrand = value; }

        public EScaleModel[] Models => _model;

        public string BrandName => _brandName;

        public Type[] Types { get; }

        /// <summary>
        /// 是否支持条码秤
        /// </summary>
        public bool IsSupportBarCode { get; }

        private bool isOtherBrand;

        public ContainAttribute(string BrandName, EScaleModel[] models, Type[] types,bool isOther = false, bool isSupportBarCode = false)
        {
            // Both arrays are required and must be of equal length so that every model index has a
            // matching type. Two empty arrays pass this check.
            if (models == null || types == null || models.Length != types.Length)
                throw new ArgumentException("models 和 types 必须非空且长度一致");
            _brandName = BrandName;
            _model = models;
            this.Types = types;
            this.IsOtherBrand = isOther;
            this.IsSupportBarCode = isSupportBarCode;
        }
    }
}

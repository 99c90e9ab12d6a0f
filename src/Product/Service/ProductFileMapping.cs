/*
 * Resolves CSV file names to model types and sorts them into full, incremental or other downloads.
 * The constructor fills a static, case-insensitive table that all instances share.
 * GetRegisteredType tries exact, versioned, incremental and inventory patterns in that order.
 * GetDownLoadType consults only exact names.
 */
using Infrastructure.Interfaces;
using Product.Infrastructure.Enums;
using Product.Model.Product;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Product.Service
{
	public class ProductFileMapping
	{
		#region 字段定义
		// 添加文件类型映射字典
		private static readonly Dictionary<string, Type> _typeMappings =
			new(StringComparer.OrdinalIgnoreCase);

		private readonly Dictionary<string, Type> _typeRegistry = new();
		private readonly ILsLogger _logger;
		/// <summary>
		/// The lazy basename and anchored suffix remove only the last two numeric groups, so
		/// "Product_incrData_3_4.csv" yields "Product_incrData" and then "Product_incrData.csv".
		/// </summary>
		private readonly static Regex _versionedFilePattern =
			new Regex(@"^(?<basename>.+?)_\d+_\d+\.csv$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		#endregion 字段定义

		#region 构造函数
		public ProductFileMapping(ILsLogger logger)
		{
			_logger = logger;
			RegisterType("Product.csv", typeof(PosProduct));
			RegisterType("ProductBrand.csv", typeof(PosProductBrand));
			RegisterType("ProductCategory.csv", typeof(PosProductCategory));
			RegisterType("ProductContact.csv", typeof(PosProductContact));
			RegisterType("ProductUnit.csv", typeof(PosProductUnit));
			RegisterType("ProductCode.csv", typeof(PosProductCode));
			RegisterType("ProductImage.csv", typeof(PosProductImage));
			RegisterType("StoreProduct.csv", typeof(PosProductStoreRelation));
			RegisterType("ProductExtra.csv", typeof(PosProductExtra));
			RegisterType("ProductSpec.csv", typeof(PosProductSpec));
			RegisterType("ProductCategoryRelation.csv", typeof(PosProductCategoryRelation));
			RegisterType("ProductInventory.csv", typeof(PosProductInventory));
			RegisterType("Supplier.csv", typeof(PosSupplier));

			// Incremental names map to the same types as their full counterparts. ProductInventory
			// has no incremental entry here and reaches its type through step 3 of
			// GetRegisteredType.
			RegisterType("Product_incrData.csv", typeof(PosProduct));
			RegisterType("ProductBrand_incrData.csv", typeof(PosProductBrand));
			RegisterType("ProductCategory_incrData.csv", typeof(PosProductCategory));
			RegisterType("ProductContact_incrData.csv", typeof(PosProductContact));
			RegisterType("ProductUnit_incrData.csv", typeof(PosProductUnit));
			RegisterType("ProductCode_incrData.csv", typeof(PosProductCode));
			RegisterType("ProductImage_incrData.csv", typeof(PosProductImage));
			RegisterType("StoreProduct_incrData.csv", typeof(PosProductStoreRelation));
			RegisterType("ProductExtra_incrData.csv", typeof(PosProductExtra));
			RegisterType("ProductSpec_incrData.csv", typeof(PosProductSpec));
			RegisterType("ProductCategoryRelation_incrData.csv", typeof(PosProductCategoryRelation));
			RegisterType("Supplier_incrData.csv", typeof(PosSupplier));
		}
		#endregion 构造函数

		#region 方法定义
		/// <summary>
		/// An already present name is left unchanged, so the first registration wins and later
		/// constructor runs add nothing.
		/// </summary>
		public void RegisterType(string fileName, Type type)
		{
			var key = fileName.ToLowerInvariant();
			if (!_typeMappings.ContainsKey(key))
			{
				_typeMappings.Add(key, type);
			}
		}

		public Type GetRegisteredType(string fileName)
		{
			// Only the file-name part is matched, so any directory in the input is ignored.
			fileName = Path.GetFileName(fileName);
			var key = fileName.ToLowerInvariant();

			// 1. 优先精确匹配
			if (_typeMappings.TryGetValue(key, out var exactType))
				return exactType;

			// 2. 尝试移除版本号后匹配
			var match = _versionedFilePattern.Match(fileName);
			if (match.Success)
			{
				var baseFileName = match.Groups["basename"].Value + ".csv";
				var baseKey = baseFileName.ToLowerInvariant();
				if (_typeMappings.TryGetValue(baseKey, out var versionedType))
					return versionedType;
			}

			// 3. 向后兼容：单独处理 _incrData.csv 的情况
			if (fileName.EndsWith("_incrData.csv", StringComparison.OrdinalIgnoreCase))
			{
				// 移除 _incrData 并尝试匹配
				var strippedFileName = fileName.Replace("_incrData.csv", ".csv");
				if (_typeMappings.TryGetValue(strippedFileName.ToLowerInvariant(), out var strippedType))
					return strippedType;
			}

			// 4. 对于库存数据，使用正则表达式匹配
			if (Regex.IsMatch(fileName, @"^ProductInventory_\d{10}\.csv$"))
			{
				// Reached only for exactly ten digits after "ProductInventory_", matched
				// case-sensitively because no regex options are passed.
				return typeof(PosProductInventory);
			}

			// Thrown when none of the four steps match, so callers must handle unknown files.
			throw new KeyNotFoundException($"未找到匹配类型: {fileName}");
		}

		/// <summary>
		/// Unlike GetRegisteredType, only exact registered names count. "Product_incrData.csv"
		/// gives Incr and "Product.csv" gives All, but a versioned "Product_1_2.csv" falls to
		/// NewAll.
		/// </summary>
		public DownLoadType GetDownLoadType(string fileName)
		{
			// The path is stripped for the lookup, while the suffix test below checks the full
			// input string.
			var fileBaseName = Path.GetFileName(fileName).ToLowerInvariant();
			if (_typeMappings.ContainsKey(fileBaseName))
			{
				if (fileName.EndsWith("_incrData.csv", StringComparison.OrdinalIgnoreCase))
				{
					return DownLoadType.Incr;
				}
				else
				{
					return DownLoadType.All;
				}
			}
			else
			{
				return DownLoadType.NewAll;
			}
		} 
		#endregion 方法定义
	}
}

/*
 * Turns an enum type into a list of integer value and description items, for example to feed a
 * combo box.
 */
using Shared.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Member.Share.Helper
{
    public class EnumSourceHelper
	{
		/// <summary>
		/// 67.XXX 枚举转换为　ComboBox
		/// </summary>
		/// <typeparam name="TEnum"></typeparam>
		/// <returns></returns>
		public static List<CyEnumItem> GetEnumDescriptionList<TEnum>()
			where TEnum : Enum
		{
			var enums = System.Enum.GetValues(typeof(TEnum)).Cast<Enum>();

			var enumItems = new List<CyEnumItem>();
			foreach (var item in enums)
			{
				// Values whose description is empty or whitespace are left out of the list.
				string desc = item.GetDescription();
				if (!string.IsNullOrWhiteSpace(desc))
				{
					enumItems.Add(new CyEnumItem
					{
						Index = Convert.ToInt32(item),
						Name = desc,
					});
				}
			}
			// Items are sorted by numeric value, not by declaration order.
			return enumItems.OrderBy(x => x.Index).ToList();
		}
	}
}

/*
 * Builds, for each parent spec id, the list of its combo child products together with their
 * contact rows. All contact rows are loaded in one call and all child product models in one batch
 * through OldProductService. The children are then grouped per parent, and each child model is
 * cloned so the rule and quantity set for one parent are not shared with another.
 */
using Infrastructure.Enums;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Product.Core.Interfaces;
using Infrastructure.DTO.Product;
using Infrastructure.Product;

namespace Cashier.Service.Product
{
    /// <summary>
    /// 商品关联信息
    /// </summary>
    public class ProductContactService
    {
        private readonly OldProductService _productService = new OldProductService();
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public List<ChildrenContactedProductDto> GetContactedProductsBySpecIds(IProductService productService, IProductDetailInfoService productDetailInfoService, IEnumerable<long> parentSpecIds)
        {
            var result = new List<ChildrenContactedProductDto>();
            // A null or empty input returns an empty list without any lookup.
            if (parentSpecIds.IsNullOrEmpty())
            {
                return result;
            }
            var contactProducts = productDetailInfoService.GetContactedProductsBySpecIds(parentSpecIds);
            var res = contactProducts.Select(o => o.SlaveSpecId).ToList();
            var childrenInfo = _productService.GetProductModelsBySpecs(productService, res, EnumShowMode.None, false);
            foreach (var parentId in parentSpecIds)
            {
                // Contact rows belong to this parent when their MasterSpecId equals its spec id.
                List<PosProductContactDto> children = contactProducts.FindAll(o => o.MasterSpecId == parentId);

                // A parent with no contact rows is logged and left out, so the result can have
                // fewer entries than parentSpecIds.
                if (children.IsNullOrEmpty())
                {
                    _logger.Warn($"组合商品数据异常，无法找到任何子商品,父商品specId={parentId}");
                    continue;
                }
                var childrens = new List<ContactedProductDto>();
                foreach (var childContact in children)
                {
                    var product = childrenInfo.Find(o => o.specId == childContact.SlaveSpecId).DeepClone();
                    // A child whose model was not loaded is logged and skipped.
                    if (product == null)
                    {
                        _logger.Warn($"组合商品数据异常，子商品不存在，父商品specId={parentId}，子商品SpecId={childContact.SlaveSpecId}");
                        continue;
                    }
                    // The combo rule and child quantity from the contact row are copied onto this
                    // entry's own copy of the product model, as other parents may share the child.
                    product.groupRule = childContact.GroupRule;
                    product.ComboChildProductNum = childContact.SlaveNum;
                    childrens.Add(new ContactedProductDto() { Contact = childContact, Product = product });
                }

                // A parent whose children were all skipped still gets an entry, with an empty
                // Children list.
                result.Add(new ChildrenContactedProductDto() { ParentId = parentId, Children = childrens });
            }
            return result;
        }
    }
}

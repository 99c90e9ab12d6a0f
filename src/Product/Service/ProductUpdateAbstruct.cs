/*
 * Declares an empty abstract generic base class with no state or members beyond its protected
 * constructor.
 */
using Product.Data;
using Product.Model;
using Shared.Language;
using Shared.Util;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Product.Service
{
    /// <summary>
    /// ProductDownItem is a generic type parameter chosen by each subclass, not a concrete type.
    /// </summary>
    public abstract  class ProductUpdateAbstruct<ProductDownItem>
    {
        protected ProductUpdateAbstruct()
        {

        }

    }
}

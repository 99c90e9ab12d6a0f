/*
 * Recursive tree node with id, name and code; Children holds nested nodes and may be null.
 */
using System.Collections.Generic;

namespace Product.Model.Stock
{
    public class NodeTree
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public List<NodeTree> Children { get; set; }
    }
}

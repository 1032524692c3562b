/*
 * Container whose only property is a list of field/value result entries.
 */
using System.Collections.Generic;

namespace Logic.Sucata.Protocolos
{
    public class AddProductResponse
    {
        public List<AddProductResponseResults> results { get; set; }
    }
}

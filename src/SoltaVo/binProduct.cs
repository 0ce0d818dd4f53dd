/*
 * Wraps a list of products, which starts empty, in one serializable object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Dynamic;


namespace SoltaVo
{
    /// <summary>
    /// json to object
    /// </summary>
    [Serializable()]
    public class binProduct
    {
        public List<products> productList = new List<products>();
    }
}

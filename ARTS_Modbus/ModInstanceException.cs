/*
 * An exception whose message says that another instance of the given product model is running.
 */
using System;

namespace ARTS_Modbus
{
    public class ModInstanceException : System.Exception
    {
        public ModInstanceException(string _productModel)
            : base("Another instance of "+_productModel+" is running")
        {
        }
    }
}

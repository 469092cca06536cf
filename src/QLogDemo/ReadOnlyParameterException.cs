/*
 * An exception whose Message adds a read-only notice to the base exception text.
 */
using System;

namespace QLogDemo
{
    class ReadOnlyParameterException: Exception 
    {

        public ReadOnlyParameterException()
            : base()
        {
          
        }

        public override String Message
        {
            get
            {
                return base.Message + " : The Param is READ ONLY";
            }
        }

    }

}

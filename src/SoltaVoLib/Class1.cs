/*
 * Declares an empty class whose constructor does nothing.
 */
using SoltaVo;


namespace SoltaVoLib
{
    public class Class1
    {
        public Class1()
        {

        }
    }
}

/*
 * Holds one method, test, which returns the constant 2 every time.
 */
namespace SRMP
{
    public class Classtest
    {
        public int test()
        {

            int result = 2;
            return result;
        }


    }
}

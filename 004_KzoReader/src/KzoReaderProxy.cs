/*
 * Hands out one lazily created KzoReaderClass; the private constructor leaves GetInstance as the
 * only way in.
 */
namespace KzoReader
{
    public class KzoReaderProxy
    {
        private KzoReaderProxy()
        {
        }

        private static KzoReaderClass kzoReaderClass;
        public static KzoReaderClass GetInstance()
        {
            if (kzoReaderClass == null)
            {
                kzoReaderClass = new KzoReaderClass();
            }
            return kzoReaderClass;
        }
    }
}

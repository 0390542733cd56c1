/*
 * Immutable pair of two values set in the constructor and exposed read-only; it keeps default
 * equality, so two pairs compare by reference.
 */
namespace Core
{
    public class Tuple<T1, T2>
    {
        private T1 item1;
        private T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public T1 Item1
        {
            get
            {
                return this.item1;
            }
        }

        public T2 Item2
        {
            get
            {
                return this.item2;
            }
        }
    }
}

// Stand-in for the Spine runtime's ExposedList<T>: a growable list whose backing array (Items) callers
// read directly.
namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[4];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length)
                System.Array.Resize(ref Items, Items.Length * 2);
            Items[Count++] = item;
        }
    }
}

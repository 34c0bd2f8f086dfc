// Stand-in for the Spine runtime's Skeleton: its data and its slots, kept as set. No skeleton file is
// read, so a slot asked for by name is made (and kept) on demand.
namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data;
        public ExposedList<Slot> slots = new ExposedList<Slot>();

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public Slot FindSlot(string slotName)
        {
            for (int i = 0; i < slots.Count; i++)
                if (slots.Items[i].name == slotName)
                    return slots.Items[i];
            Slot slot = new Slot(slotName);
            slots.Add(slot);
            return slot;
        }
    }
}

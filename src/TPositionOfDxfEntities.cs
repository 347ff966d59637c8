/*
 * Node of a singly linked list of positions; a new node has all six coordinates at zero and no
 * successor.
 */
namespace Settlement10x
{
    public class TPositionOfDxfEntities
    {
        public TPositionOfDxfEntitiesData ThisData;
        public TPositionOfDxfEntities Next;

        public TPositionOfDxfEntities()
        {
            Next = null;
            ThisData.x = 0;
            ThisData.y = 0;
            ThisData.z = 0;
            ThisData.u = 0;
            ThisData.v = 0;
            ThisData.w = 0;
        }
    }
}

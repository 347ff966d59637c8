/*
 * Node of a singly linked list of DXF entities; each new node starts with zeroed data, an empty
 * text and its own fresh position node as a list head.
 */
namespace Settlement10x
{
    public class TDxfEntity
    {
        public TDxfEntityData ThisData;
        public TDxfEntity Next;
        public TPositionOfDxfEntities PositionData;

        public TDxfEntity()
        {
            TFunctions oF = new TFunctions();
            Next = null;
            PositionData = new TPositionOfDxfEntities();
            ThisData.iEntityCode = 0;
            ThisData.iColorNum = 0;
            ThisData.cText = "";
            ThisData.fres = 0;
        }
    }
}

/*
 * Builds a DXF drawing as a singly linked list of text lines and writes it to disk, placing a
 * fixed header and trailer from the form's two rich text boxes around it. Each public *ToDxf
 * method appends one entity at the tail cursor NextDxfEndity, one node for each group code and one
 * for each value. Each entity takes a new handle from the shared EndityHand counter, and its
 * coordinates are mapped through AdjustScale and the fOffsetX/fOffsetY shift. SaveToDxfFile joins
 * the header lines, the Name of every list node and the trailer lines into one array and writes it
 * in a single call. Callers must set AdjustScale and the offsets first, append entities in the
 * order they should appear, and call SaveToDxfFile last, because saving leaves the cursor null.
 */
using System;
using System.IO;
using System.Text;

using System.Windows.Forms;

namespace Settlement10x
{
    public partial class TDXFR14Form : Form
    {
        /// <summary>
        /// Used only by the byte-array overloads of the text methods, to turn their bytes into a
        /// string.
        /// </summary>
        TFunctions m_pFun = new TFunctions();
        /// <summary>
        /// DxfEndities is a head sentinel whose own Name is never written. NextDxfEndity always
        /// points at the last node, so each append takes constant time. Every line written between
        /// header and trailer is one node.
        /// </summary>
        StringLinks DxfEndities = null, NextDxfEndity = null;
        /// <summary>
        /// Each entity method increments this before using it, so the first entity gets handle 201,
        /// the second 202, and so on. The handle is written with ToString, in decimal.
        /// </summary>
        long EndityHand = 200;
        /// <summary>
        /// Every output point is input / AdjustScale + offset, while sizes (radius, text height,
        /// ellipse axis offset) are only divided by AdjustScale. Callers must give AdjustScale a
        /// nonzero value before adding entities, because at its default of zero those divisions
        /// give infinity or NaN. Example: x = 500, AdjustScale = 100 and fOffsetX = 10 give 15.
        /// </summary>
        public double AdjustScale, fOffsetX = 0, fOffsetY = 0;
        public TDXFR14Form()
        {
            InitializeComponent();
            // The cursor starts on the empty sentinel, so the first appended node becomes
            // DxfEndities.Next, which is where SaveToDxfFile starts reading.
            DxfEndities = new StringLinks();
            NextDxfEndity = DxfEndities;
        }
        /// <summary>
        /// Appends one LWPOLYLINE whose vertices are the nodes after the TOutLines head. Each
        /// vertex is written as a 10/20 pair from ThisData.x and ThisData.y. LColor goes into group
        /// 62 as given, with no range check.
        /// </summary>
        public void PolyLineToDxf(TOutLines PolyLine, int LColor)
        {
            // A null list, or a list that holds only its head node, adds nothing and uses no
            // handle. The head's own data is never read.
            if (PolyLine == null) return;
            if (PolyLine.Next == null) return;
            // An entity starts with group code 0 followed by its type name. Each new node is
            // linked after the tail and then becomes the new tail.
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "LWPOLYLINE";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";//图元(Entity)句柄
            // The handle is taken before the entity's other fields are written, so each entity's
            // group 5 value is unique within this form instance.
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";                //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "62";                //颜色
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = LColor.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbPolyline";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "90";                //折线顶点数
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // The vertex count is not known until the loop ends, so this is a placeholder. Its
            // node is remembered on the next line and overwritten after the walk.
            NextDxfEndity.Name = "3";
            StringLinks pDxfNode = NextDxfEndity;
            TOutLines pTemp = PolyLine.Next;
            int counter = 0;
            while (pTemp != null)
            {
                NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
                NextDxfEndity.Name = "10";            //顶点坐标
                NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
                // The vertex is mapped as described for AdjustScale. ToString uses the thread's
                // current culture, so the decimal separator in the output follows that setting, as
                // it does for every number in this class.
                NextDxfEndity.Name = (pTemp.ThisData.x / AdjustScale + fOffsetX).ToString();
                NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
                NextDxfEndity.Name = "20";
                NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
                NextDxfEndity.Name = (pTemp.ThisData.y / AdjustScale + fOffsetY).ToString();
                counter++;
                pTemp = pTemp.Next;
            }
            // The loop ran at least once because PolyLine.Next was non-null, so the count is at
            // least 1. For a head followed by four vertex nodes, the placeholder becomes "4".
            pDxfNode.Name = counter.ToString();
            // Terminates the list at the new tail. Every append method ends this way, so the chain
            // stays terminated for the walk in SaveToDxfFile.
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Converts the bytes with m_pFun.FromBytesToString and appends the same MTEXT entity as
        /// the string overload.
        /// </summary>
        public void TextToDxf(double x, double y, int Height, byte[] text)
        {
            TextToDxf(x, y, Height, m_pFun.FromBytesToString(text));
        }
        /// <summary>
        /// Appends an unrotated MTEXT at (x, y), mapped like polyline vertices. Unlike the
        /// polyline, ellipse, circle and arc methods, it writes no color group 62.
        /// </summary>
        public void TextToDxf(double x, double y, int Height, string text)
        {
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "MTEXT";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";//图元(Entity)句柄
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";                //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "6";                //线型
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CONTINUOUS";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbMText";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "10";            //插入点坐标
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (x / AdjustScale + fOffsetX).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "20";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (y / AdjustScale + fOffsetY).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "40";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Height is an int but AdjustScale is a double, so the division is floating point.
            // Height 250 with AdjustScale 100 gives 2.5, not 2.
            NextDxfEndity.Name = (Height / AdjustScale).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Group 71 is the attachment point; the value 1 anchors the text's top-left corner at
            // the insertion point.
            NextDxfEndity.Name = "71";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "1";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Group 72 is the drawing direction; the value 5 takes it from the text style.
            NextDxfEndity.Name = "72";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "1";
            // Wraps the text in MTEXT inline formatting: font 宋体, bold and italic off, charset
            // 134, pitch 2. The text is inserted as is, with no escaping of braces or backslashes.
            // A null text concatenates as an empty string, giving an empty formatted group.
            cTemp = "{\\f宋体|b0|i0|c134|p2;" + text + "}";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Converts the bytes with m_pFun.FromBytesToString and forwards them with the same angle.
        /// </summary>
        public void TextWithRotationToDxf(double x, double y, int Height, byte[] text, double fAngle)
        {
            TextWithRotationToDxf(x, y, Height, m_pFun.FromBytesToString(text), fAngle);
        }
        /// <summary>
        /// Writes the same MTEXT fields as TextToDxf, then adds a group 11/21 direction vector
        /// built from fAngle. The angle is in degrees, counterclockwise from the x axis.
        /// </summary>
        public void TextWithRotationToDxf(double x, double y, int Height, string text, double fAngle)
        {
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "MTEXT";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";//图元(Entity)句柄
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";                //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "6";                //线型
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CONTINUOUS";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100";            //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbMText";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "10";            //插入点坐标
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (x / AdjustScale + fOffsetX).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "20";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (y / AdjustScale + fOffsetY).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "40";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (Height / AdjustScale).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "71";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "1";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "72";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "1";
            cTemp = "{\\f宋体|b0|i0|c134|p2;" + text + "}";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next; //文字方向
            NextDxfEndity.Name = "11";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // This is a unit vector along the baseline. It is not scaled by AdjustScale because it
            // only gives direction. For fAngle = 90 the x part prints as about 6.1E-17 instead of
            // 0, because π/2 is rounded in floating point, and the y part is 1.
            NextDxfEndity.Name = Math.Cos(fAngle * Math.PI / 180.0).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "21";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = Math.Sin(fAngle * Math.PI / 180.0).ToString();
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Appends an ELLIPSE for a map entity. The centre comes from
        /// pLayerEntities.PositionData.ThisData (x, y) and the major-axis endpoint offset from its
        /// u and v. The axis ratio comes from ThisData.fres, and the start and end parameters from
        /// the x and y of PositionData.Next. pLayerEntities, its PositionData and PositionData.Next
        /// must all be non-null. Height is the page height used to turn y back upward.
        /// </summary>
        public void ELLIPSEToDxf(int Height, TDxfEntity pLayerEntities, TMapOfBuilding pMapOfB, int LColor)
        {
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";  //椭圆起始
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "ELLIPSE";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";   //图元(Entity)句柄
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";  //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "62";  //颜色
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = LColor.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "6";  //线型
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CONTINUOUS";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEllipse";
            // Maps to page coordinates with pMapOfB's transform: shift by the map minimum, scale
            // by fMapScale, then move to the inner left edge. Example: fMinMapX 0, fMapScale 2,
            // iInnerLeft 10 and map x 5 give 20.
            double x = (pLayerEntities.PositionData.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            // Page y grows downward from iInnerBottom. With iInnerBottom 100, fMinMapY 0,
            // fMapScale 2 and map y 5, this gives 90.
            double y = pMapOfB.iInnerBottom - (pLayerEntities.PositionData.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "10";              //椭圆中心点xy,没有z, z=0
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (x / AdjustScale + fOffsetX).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "20";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Height - y turns the downward page y back into an upward one before the usual scale
            // and offset are applied. The x coordinate needs no such flip.
            NextDxfEndity.Name = ((Height - y) / AdjustScale + fOffsetY).ToString();
            // Finds the major-axis endpoint in page coordinates by adding (u, v) to the centre
            // before applying the same transform. Continuing the example with u = 3 and v = 3
            // gives xd = 26 and yd = 84.
            double xd = (pLayerEntities.PositionData.ThisData.u + pLayerEntities.PositionData.ThisData.x - pMapOfB.fMinMapX) * pMapOfB.fMapScale + pMapOfB.iInnerLeft;
            double yd = pMapOfB.iInnerBottom - (pLayerEntities.PositionData.ThisData.v + pLayerEntities.PositionData.ThisData.y - pMapOfB.fMinMapY) * pMapOfB.fMapScale;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "11";              //端点x,y
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Group 11/21 is the endpoint relative to the centre, so only the scale applies, not
            // the offset. Here it is (26 - 20) / AdjustScale.
            NextDxfEndity.Name = ((xd - x) / AdjustScale).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "21";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Page y runs downward, so this subtracts y - yd. That gives 90 - 84 = 6, and a
            // positive v still points up in the drawing.
            NextDxfEndity.Name = ((y - yd) / AdjustScale).ToString();

            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "40";              //椭圆短长半轴之比
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Written unchanged from fres, with no scaling, because a ratio of two lengths has no
            // units.
            NextDxfEndity.Name = pLayerEntities.ThisData.fres.ToString();

            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "41";              //起点参数
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // The start and end parameters are the second position node's x and y, written
            // unchanged and not passed through the map transform.
            NextDxfEndity.Name = pLayerEntities.PositionData.Next.ThisData.x.ToString();

            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "42";              //终点参数
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = pLayerEntities.PositionData.Next.ThisData.y.ToString();
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Appends a CIRCLE whose centre (x, y) is mapped like other points. The radius is only
        /// scaled, not offset: R 300 with AdjustScale 100 gives 3.
        /// </summary>
        public void CircleToDxf(double x, double y, double R, int LColor)
        {
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";  //圆
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CIRCLE";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";   //图元(Entity)句柄
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";  //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "62";  //颜色
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = LColor.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "6";  //线型
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CONTINUOUS";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbCircle";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "10";  //圆心坐标
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (x / AdjustScale + fOffsetX).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "20";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (y / AdjustScale + fOffsetY).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "40";  //半径
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (R / AdjustScale).ToString();
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Appends an ARC with the same fields as CircleToDxf, mapped the same way, followed by the
        /// AcDbArc subclass and the two angles.
        /// </summary>
        public void ArcToDxf(double x, double y, double R, double StartAngle, double EndAngle, int LColor)
        {
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";  //圆弧，起始角度和终止角度逆时针
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "ARC";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "5";   //图元(Entity)句柄
            EndityHand++;
            string cTemp = EndityHand.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = cTemp;
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbEntity";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "8";  //图层
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "0";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "62";  //颜色
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = LColor.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "6";  //线型
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "CONTINUOUS";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // An ARC record carries the circle subclass before its own. The centre and radius
            // belong to AcDbCircle, and only the angles belong to AcDbArc.
            NextDxfEndity.Name = "AcDbCircle";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "10";  //圆心坐标
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (x / AdjustScale + fOffsetX).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "20";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (y / AdjustScale + fOffsetY).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "40";  //半径
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = (R / AdjustScale).ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "100"; //谱类(Subclass)标记
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "AcDbArc";
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "50";  //起始角度
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            // Both angles are written exactly as passed, with no scale or offset applied.
            NextDxfEndity.Name = StartAngle.ToString();
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = "51";  //终止角度
            NextDxfEndity.Next = new StringLinks(); NextDxfEndity = NextDxfEndity.Next;
            NextDxfEndity.Name = EndAngle.ToString();
            NextDxfEndity.Next = null;
        }
        /// <summary>
        /// Writes the header lines from richTextBox1, then every entity node, then the trailer
        /// lines from richTextBox2, one string per line. It reuses NextDxfEndity as its walking
        /// cursor, which leaves that field null afterwards. Any *ToDxf call after saving would then
        /// dereference null, so save only after the last entity is added.
        /// </summary>
        public void SaveToDxfFile(string cFileName)
        {
            int iLineNum = 0, ii = 0;
            // This first pass only counts nodes, so the output array can be sized exactly. The
            // sentinel head is skipped.
            NextDxfEndity = DxfEndities.Next;
            while (NextDxfEndity != null)
            {
                ii++;
                NextDxfEndity = NextDxfEndity.Next;
            }
            string[] SText;
            // For a 20-line header, 40 nodes and a 5-line trailer, the array holds 65 lines. The
            // header is at 0–19, the entities at 20–59 and the trailer at 60–64.
            SText = new string[ii + richTextBox1.Lines.Length + richTextBox2.Lines.Length];
            for (ii = 0; ii < richTextBox1.Lines.Length; ii++)
                SText[ii] = richTextBox1.Lines[ii];
            // The loop leaves ii equal to the header length, so entity lines start right after the
            // header, at index 0 if the header is empty.
            iLineNum = ii;
            NextDxfEndity = DxfEndities.Next;
            while (NextDxfEndity != null)
            {
                // Each node's Name becomes one whole output line, so group codes and values
                // alternate line by line, as DXF text requires.
                SText[iLineNum] = NextDxfEndity.Name;
                iLineNum++;
                NextDxfEndity = NextDxfEndity.Next;
            }
            // If the trailer is empty, nothing is copied and the array ends at the last entity
            // line.
            if (richTextBox2.Lines.Length > 0)
            {
                for (ii = 0; ii < richTextBox2.Lines.Length; ii++)
                    SText[ii + iLineNum] = richTextBox2.Lines[ii];
            }
            try
            {
                // GB2312/GBK (code page 936, the c134 charset of the MTEXT values and the header's
                // $DWGCODEPAGE), without a byte-order mark. Existing content at cFileName is overwritten.
                File.WriteAllLines(cFileName, SText, Encoding.GetEncoding(936));
            }
            catch (Exception ee)
            {
                // Any exception gets the same message, not only a sharing conflict. The message
                // says the file is in use by another application and asks the user to save under
                // another name, followed by the exception text. Nothing is rethrown, and the
                // method returns normally whether or not the write succeeded.
                MessageBox.Show("文件:" + cFileName + " 正在被另一应用程序使用,请换名保存." + ee.Message);
            }
        }
    }
}

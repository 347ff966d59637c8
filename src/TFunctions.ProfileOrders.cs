/*
 * Helpers for the shared function class, working mostly on hand-built singly linked lists. Some
 * lists here start at a head node whose data is skipped, reached through .Next or .MNext; others
 * are read from their first node. The code picks open-file filters by version and draws a
 * settlement line chart into a bitmap through a form that is never shown. It also keeps
 * per-building zone string lists in sync with a combo box, finds periods and nearest outline
 * points, encrypts short strings with DES, parses an interval typed into a combo box and scales
 * stored heights.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Drawing.Drawing2D;

namespace Settlement10x
{
    partial class TFunctions
    {

        //设置打开文件类型
        public void SetST10xOpenFileDialog(OpenFileDialog ofd, int iVer)
        {
            // Each version's filter lists its own newest type first, so the first filter shown
            // matches DefaultExt. Version 5 also opens pjs5 and pjs4x, and 10 opens those plus
            // pjs5x. Any other value gets the same filter as 4.
            switch (iVer)
            {
                case 4:
                    ofd.Filter = "沉降分析(*.pjs4x)|*.pjs4x";
                    ofd.DefaultExt = "pjs4x";
                    break;
                case 5:
                    ofd.Filter = "变形分析(*.pjs5x)|*.pjs5x|变形分析(*.pjs5)|*.pjs5|沉降分析(*.pjs4x)|*.pjs4x";
                    ofd.DefaultExt = "pjs5x";
                    break;
                case 10:
                    ofd.Filter = "变形分析(*.pjs10)|*.pjs10|变形分析(*.pjs5x)|*.pjs5x|变形分析(*.pjs5)|*.pjs5|沉降分析(*.pjs4x)|*.pjs4x";
                    ofd.DefaultExt = "pjs10";
                    break;
                default:
                    ofd.Filter = "沉降分析(*.pjs4x)|*.pjs4x";
                    ofd.DefaultExt = "pjs4x";
                    break;
            };
        }



        //绘制选中的监测点的沉降线到图框ROI对应的位图 此位图用于存盘
        public void DrawSCWYlineToBitmap(Bitmap pBitmap, TCommonMessage CoMsg, SettlementPoints SP, int iLineType, PointsData pTimesSStartPD, PointsData pTimesLastPD, PointsData pTimesToPD)
        {

            // The form serves only as an offscreen renderer into pBitmap and is disposed at the
            // end.
            SCWY_LineMapForm LMForm = new SCWY_LineMapForm(CoMsg, "AnyName ", iLineType, SP);
            LMForm.Text = "AnyName ";
            LMForm.m_cSTPjsData = new TSettlementData(10);
            LMForm.m_iCanvasType = 1;

            LMForm.m_Bitmap = pBitmap;
            LMForm.m_MapParameters.fDrawingScaleD = -1;
            LMForm.m_MapParameters.fDrawingScaleT = -1;
            LMForm.m_MapParameters.fSpeedEcof = 1;
            LMForm.m_pCommonMessage.iCurrentMapType = iLineType;

            LMForm.m_cTCBNode = GetTCBNode(LMForm.m_pCommonMessage.CurrentBuildingNode, LMForm.m_pCommonMessage.CurrentBuildingLayerNode);
            LMForm.m_cTCB = GetTCB(LMForm.m_pCommonMessage.CurrentBuilding, LMForm.m_pCommonMessage.CurrentBuildingLayer);
            LMForm.m_pLineMapCfg = new TLineMapCfg(iLineType, 14);


            LMForm.m_pLineMapCfg.ThisCfg.m_bOutLine = false;
            LMForm.m_pLineMapCfg.ThisCfg.m_bPointMarks = false;
            LMForm.m_pLineMapCfg.ThisCfg.m_bMapName = false;
            LMForm.m_pLineMapCfg.ThisCfg.m_bH = false;
            LMForm.m_pLineMapCfg.ThisCfg.m_bMaxH = false;
            LMForm.m_pLineMapCfg.ThisCfg.m_bLastTimesHSpeed = false;
            LMForm.m_cCurrentNode = LMForm.m_pCommonMessage.CurrentNode;
            LMForm.m_cCurrentProject = LMForm.m_pCommonMessage.CurrentProject;
            LMForm.m_cCurrentPoint = SP;
            LMForm.m_bHaveLoadedDate = false;

            Graphics Gic = Graphics.FromImage(pBitmap);
            Gic.SmoothingMode = SmoothingMode.HighSpeed;
            LMForm.m_fDpiX = Gic.DpiX;
            LMForm.m_fDpiY = Gic.DpiY;
            // Bitmap pixels become millimetres at 25.4 mm per inch, e.g. 960 px wide at 96 dpi
            // gives 254 mm.
            LMForm.m_pLineMapCfg.ThisCfg.m_iMapWidth = (int)(25.4 * pBitmap.Width / LMForm.m_fDpiX);
            LMForm.m_pLineMapCfg.ThisCfg.m_iMapHeight = (int)(25.4 * pBitmap.Height / LMForm.m_fDpiY);

            // The first drawing pass runs before line selection. The second runs after
            // SelectSCWYLastLine has set drawLine on each node of m_pTMassPointData.
            LMForm.SettlementLineMass(Gic);

            // Period numbers cascade: start defaults to 1, from defaults to start and to defaults
            // to from. With only a start record of TimesN 3, all three become 3.
            LMForm.m_MapParameters.iStartHTimes = 1;
            if (pTimesSStartPD != null) LMForm.m_MapParameters.iStartHTimes = pTimesSStartPD.ThisData.TimesN;
            LMForm.m_MapParameters.iFromTimes = LMForm.m_MapParameters.iStartHTimes;
            if (pTimesLastPD != null) LMForm.m_MapParameters.iFromTimes = pTimesLastPD.ThisData.TimesN;
            LMForm.m_MapParameters.iToTimes = LMForm.m_MapParameters.iFromTimes;
            if (pTimesToPD != null) LMForm.m_MapParameters.iToTimes = pTimesToPD.ThisData.TimesN;
            SelectSCWYLastLine(LMForm.m_pTMassPointData, LMForm.m_MapParameters);

            LMForm.SettlementLineMass(Gic);


            LMForm.Dispose();
        }
        void SelectSCWYLastLine(TMassPointsData MPointData, TMapParameters MapParameters)
        {
            // Moves past the head node. The reassignment stays local to this method.
            MPointData = MPointData.MNext;
            double FROMDate = GetymdhmDouble(MapParameters.iToDay);//主图的结束期
            TSettlementPointData TSPD;
            for (; MPointData != null; MPointData = MPointData.MNext)
            {
                TSPD = MPointData.PNext;
                // Only the first point record under each node is compared with the date of iToDay,
                // using a tolerance of 0.5. That node's line is drawn only on a match.
                if (TwoDoublesCmp(TSPD.ThisData.ymdhm, FROMDate, 0.5) == 0) MPointData.drawLine = true;
                else MPointData.drawLine = false;
            }
        }

        //按期号查找观测期 bKey为真时找不到则返回最后一期
        public TTimesDate GetTimesDateFromN(TTimesDate tFrom, int iTimeN, bool bKey)
        {
            // With bKey a period number below 1 is treated as 1. Otherwise an unmatched number
            // gives null.
            if (bKey && iTimeN < 1) iTimeN = 1;
            TTimesDate TD = tFrom;
            TTimesDate LastTD = TD;
            for (; TD != null; TD = TD.Next)
            {
                // The first node with a matching TimesN wins. For periods 1,2,3 and iTimeN 5 with
                // bKey, the loop ends and node 3 is returned. A null tFrom returns null either
                // way.
                if (TD.ThisTD.TimesN == iTimeN) return TD;
                LastTD = TD;
            }
            if (bKey) return LastTD;
            return null;
        }

        //把监测点移到距离最近的轮廓点上
        public void SetPointToBorder(SettlementPoints sp, Building cB)
        {
            TOutLines OL = cB.ONext;
            TOutLines NearestOL = null;
            // Outline points farther away than this starting distance are never chosen. On equal
            // distances the earlier node is kept.
            double MinDist = 9.9999999e+07;
            for (; OL != null; OL = OL.Next)
            {
                double Dist = Math.Sqrt((sp.ThisData.x - OL.ThisData.x) * (sp.ThisData.x - OL.ThisData.x) + (sp.ThisData.y - OL.ThisData.y) * (sp.ThisData.y - OL.ThisData.y));
                if (MinDist > Dist)
                {
                    MinDist = Dist;
                    NearestOL = OL;
                }
            }
            // Only x and y are moved, and only when the building has at least one outline node;
            // otherwise the point is left as it was.
            if (NearestOL != null)
            {
                sp.ThisData.x = NearestOL.ThisData.x;
                sp.ThisData.y = NearestOL.ThisData.y;
            }
        }

        //根已排序监测点的数据表生成名称序列表
        public string GetPointsOrderString(SettlementPoints OrderedSP)
        {
            SettlementPoints SP;
            string Ps = "";
            // Skips the head node. Names A, B, C give "A,B,C" with no trailing comma, and an empty
            // list gives "".
            SP = OrderedSP.Next;
            for (; SP != null; SP = SP.Next)
            {
                if (SP.Next == null)
                    Ps = Ps + FromBytesToString(SP.ThisData.PointsName1);
                else
                    Ps = Ps + FromBytesToString(SP.ThisData.PointsName1) + ",";
            }
            return Ps;

        }

        //把区域文件加载到下拉框中-该list为空
        public void InsertZKTStrings(string SysStr, Building cTCB, ComboBox combox)
        {
            ByteStrings512 cB512 = null;
            bool bKey = true;

            string ThisStr;
            int Num = 1;

            combox.Items.Clear();
            cB512 = cTCB.ZKTNext;
            // Items are numbered from 1 in list order, starting at the first node and not a head.
            for (; cB512 != null; cB512 = cB512.Next)
            {
                ThisStr = FromBytesToString((cB512.Bytes.Bytes512));
                ComboBoxItem i = new ComboBoxItem(Num.ToString() + ":" + ThisStr, null);
                combox.Items.Add(i);
                Num++;
                if (ThisStr == SysStr) bKey = false;
            }
            // A SysStr missing from the list is added last with a default label, so it still
            // counts toward the index range checked below.
            if (bKey && SysStr != "")//SysStr存在点文件名称 且 最后编辑文件list里没有存此点文件名 说明是刚添加的文件  则将此名称放在最后条目里
            {
                ComboBoxItem i = new ComboBoxItem("默认" + ":" + SysStr, null);
                combox.Items.Add(i);
            }
            if (combox.Items.Count > 0)//如果list 有内容 则取出辑文件list里的最后一条 
            {
                // CurrentZKT is an index into the combo items. Out-of-range values select the
                // first item.
                if (cTCB.ThisData.CurrentZKT < combox.Items.Count && cTCB.ThisData.CurrentZKT >= 0)
                    combox.SelectedIndex = cTCB.ThisData.CurrentZKT;
                else
                    combox.SelectedIndex = 0;
            }
        }
        //保存区域文件编辑顺序，不按窗口(库)来区分
        public void SaveZKTOrders(Building cFromB, Building cToB, ByteStrings512 cDelectedZKTString)
        {
            ByteStrings512 cB512;
            ByteStrings512 cBackB512;
            ByteStrings512 cFound;
            bool bKey = true;

            //先删除被删除的条目
            cB512 = cDelectedZKTString.Next;
            for (; cB512 != null; cB512 = cB512.Next)
            {

                cFound = cToB.ZKTNext;//找到ZKT链表
                cBackB512 = cFound;
                for (; cFound != null; cFound = cFound.Next)
                {
                    if (CompareBytes(cB512.Bytes.Bytes512, cFound.Bytes.Bytes512) == 0)
                    {
                        if (cFound == cToB.ZKTNext) cToB.ZKTNext = cFound.Next;
                        else cBackB512.Next = cFound.Next;
                        cToB.ThisData.ZKTNum--;
                        break;
                    }
                    cBackB512 = cFound;
                }
            }
            //找尾部
            cFound = cToB.ZKTNext;
            if (cFound != null)
                for (; cFound.Next != null; cFound = cFound.Next) ;
            //将新编辑的追加到最后面
            cB512 = cFromB.ZKTNext;
            // Phase two appends each cFromB entry, from its first node, that is not already in
            // cToB. An appended entry is matched by later duplicates in cFromB, so each distinct
            // string is added once.
            for (; cB512 != null; cB512 = cB512.Next)
            {
                bKey = true;
                cBackB512 = cToB.ZKTNext;
                for (; cBackB512 != null; cBackB512 = cBackB512.Next)
                {
                    if (CompareBytes(cB512.Bytes.Bytes512, cBackB512.Bytes.Bytes512) == 0)
                    {
                        bKey = false;
                        break;
                    }
                }
                if (bKey)
                {
                    // The appended node gets its own new 512-byte buffer filled from the source
                    // entry.
                    cBackB512 = new ByteStrings512();
                    cBackB512.Bytes.Bytes512 = GetNewBytes(512);
                    CopyBytesToBytes(cB512.Bytes.Bytes512, cBackB512.Bytes.Bytes512);
                    if (cFound == null)
                    {
                        cToB.ZKTNext = cBackB512;
                        cFound = cBackB512;
                    }
                    else
                    {
                        cFound.Next = cBackB512;
                        cFound = cFound.Next;
                    }
                    cToB.ThisData.ZKTNum++;
                }
            }
        }







        //线编辑中求角度大小
        public double GetAngle(double dx, double dy)
        {
            //分母过小时取1e-16
            if (Math.Abs(dx) < 1e-16) dx = 1e-16;
            // Returns the direction of (dx, dy) in radians within [0, 2π), counterclockwise from
            // +x. dx=-1, dy=1 gives π-π/4 = 3π/4, and dx=1, dy=-1 gives 7π/4. A near-zero dx
            // becomes +1e-16, so dx=0, dy=-1 gives 3π/2 and (0,0) gives 0.
            double Angle = Math.Abs(Math.Atan(dy / dx));
            if (dx > 0.0)
            {
                if (dy < 0.0) Angle = 2 * Math.PI - Angle;//360度表示法
            }
            else
            {
                if (dy > 0.0) Angle = Math.PI - Angle;
                else Angle = Math.PI + Angle;
            };
            return Angle;
        }


        //**DESCrip 加密
        public string Encode(string data)
        {
            // Blank or whitespace-only input returns "" without encrypting.
            if (data.Trim() == "")
                return "";
            byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            int i = cryptoProvider.KeySize;
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);

            // The text is written through a StreamWriter. FlushFinalBlock then pads and writes the
            // last DES block.
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            sw.Flush();
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can be longer than the data written, so only ms.Length bytes are
            // Base64-encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);

        }

        //**DESCrip 解密
        public string Decode(string data)
        {
            if (data.Trim() == "")
                return "";
            byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

            byte[] byEnc;
            try
            {
                // Input that is not valid Base64 returns "". Decryption errors after this point
                // are not caught here.
                byEnc = Convert.FromBase64String(data);
            }
            catch
            {
                return "";
            }

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            return sr.ReadToEnd();
        }


        //测试计数最小间隔
        public double TestCounterInt(ComboBox cob)
        {
            // Falls back to 5 when nothing valid is chosen or typed.
            Double fCounterInt = 5;
            if (cob.SelectedItem != null)
            {
                string fInt = cob.SelectedItem.ToString();
                // A selected item is parsed directly, with no fallback.
                fCounterInt = Convert.ToDouble(fInt);
            }
            else
            {
                string fInt = cob.Text;
                try
                {
                    fCounterInt = Convert.ToDouble(fInt);
                }
                catch (Exception)
                {
                    fCounterInt = 5;
                }

                // Values below 0.1, negatives included, become 5.
                if ((int)(fCounterInt * 10) <= 0)
                    fCounterInt = 5;

                // The typed value is rewritten with one decimal and parsed back, so the result
                // matches the box. "2.37" shows as "2.4" and returns 2.4, while "0.05" becomes
                // 5.0.
                cob.Text = fCounterInt.ToString("f1");
                fCounterInt = Convert.ToDouble(cob.Text);
            }

            return fCounterInt;

        }
        public int TestCounterIntCof(double fInt)
        {
            int iCof = 1;
            // Gives 10 when the first decimal digit, truncated, is nonzero, else 1. 2.5 compares
            // 25 with 20 and gives 10; 3.0 and 2.05 both give 1.
            if ((int)(fInt * 10) != 10 * (int)fInt)
                iCof = 10;

            return iCof;
        }

        //改变坐标高程线图的高程
        public void HeightCof(TMapOfBuilding pMapOfB, double fCof)
        {
            // Starts at the first vertex, not a head node, and scales every height in the chain.
            for (TVertix PV = pMapOfB.pSettlementPoints; PV != null; PV = PV.Next)
            {
                PV.h *= fCof;
            }
            // The stored range is scaled with the vertices. A negative factor leaves fMinH above
            // fMaxH.
            pMapOfB.fMinH *= fCof;
            pMapOfB.fMaxH *= fCof;
        }
    }
}

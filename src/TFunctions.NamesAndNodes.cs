/*
 * Keeps TreeView nodes and the linked project data (projects, buildings with their layers,
 * settlement points, and per-period unit entries) in step with each other. It makes unique names,
 * renames nodes, writes each new name into the object held in the node's Tag, and adds tree nodes
 * for data objects that have none. Names are compared by walking a node and its following siblings
 * through NextNode, so callers pass the first sibling to cover a whole level. The Adjust* methods
 * add children only under nodes they already find by text, so projects, then buildings, then
 * points must be brought in in that order. Other helpers parse pasted text and integers, read
 * DataGridView positions, pick map configurations, and merge observation dates into one sorted,
 * numbered list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Settlement10x;

namespace Settlement10x
{
    partial class TFunctions
    {
        // 输入待取名的cName，
        // 如果cName没有在cFromNode及cFromNode的后续节点中出现，则直接返回cName。
        // 否则返回在cName的尾部加一个数字的名字，该名字需要不能在cFromNode及cFromNode的后续节点中出现。
        public string GetANewNuiqeName(TreeNode cFromNode0, RichTextBox rtb, string cName)
        {
            string sDump = null;
            string sHead = null;
            int iDump = 0;
            int iIncrease = 0;
            bool bLoop = true;
            byte[] byteName;
            byte[] byteHead;
            TreeNode pTreeNode;
            TreeNode cFromNode = null;

            // When rtb is given, a temporary parent node first gathers rtb's non-blank trimmed
            // lines, then clones of cFromNode0 and its later siblings. One sibling walk below then
            // checks both sources, and only clones are added, not the caller's nodes.
            if (rtb != null)
            {
                pTreeNode = new TreeNode();
                for (iDump = 0; iDump < rtb.Lines.Length; iDump++)
                {
                    sDump = rtb.Lines[iDump].Trim();
                    if (!string.IsNullOrEmpty(sDump)) pTreeNode.Nodes.Add(sDump);
                }

                while (cFromNode0 != null)
                {
                    pTreeNode.Nodes.Add((TreeNode)cFromNode0.Clone());
                    cFromNode0 = cFromNode0.NextNode;
                }

                // cFromNode becomes the first temporary child, so the walks below see the rtb
                // lines first and the cloned nodes after them.
                cFromNode = pTreeNode.FirstNode;
            }
            else cFromNode = cFromNode0;

            // Only cFromNode and its following siblings are searched, not their children. If cName
            // is unused it comes back unchanged, including when cFromNode is null.
            pTreeNode = cFromNode;
            while (pTreeNode != null)
            {
                if (cName == pTreeNode.Text)
                {
                    break;
                }
                pTreeNode = pTreeNode.NextNode;
            }
            if (pTreeNode == null) return cName;

            // Splits cName into a head and a trailing run of bytes 0x30–0x39 (ASCII digits). iDump
            // ends on the last non-digit byte, or at -1 if every byte is a digit.
            byteHead = FromStringToBytes(cName);
            byteName = new byte[byteHead.Length + 1];
            for (iDump = byteHead.Length - 1; true; iDump--)
            {
                if (iDump < 0) break;
                if (byteHead[iDump] > 0x39 || byteHead[iDump] < 0x30) break;
            }
            // There are three cases: no trailing digits ("P" gives head "P", count 0), all digits
            // ("12" gives head "", count 12), or mixed ("P12" gives head "P", count 12). An empty
            // cName takes the first case, since iDump and Length-1 are both -1. A digit run too
            // large for int makes Convert.ToInt32 throw, and that is not caught here.
            if (iDump == byteHead.Length - 1)
            {
                iIncrease = 0;
                sHead = cName;
            }
            else if (iDump == -1)
            {
                iIncrease = System.Convert.ToInt32(cName);
                sHead = "";
            }
            else
            {
                // The digits after iDump are copied into byteName with a zero after them. A zero
                // is also written into byteHead just past the last non-digit, so converting each
                // array back gives the number text and the head.
                iIncrease = iDump + 1;
                for (; iIncrease < byteHead.Length; iIncrease++)
                    byteName[iIncrease - iDump - 1] = byteHead[iIncrease];
                byteName[iIncrease - iDump - 1] = 0;

                byteHead[iDump + 1] = 0;

                sDump = FromBytesToString(byteName);
                iIncrease = System.Convert.ToInt32(sDump);

                sHead = FromBytesToString(byteHead);
            }

            sDump = sHead + iIncrease.ToString();
            // The count is raised before each test, so the result always carries a larger number
            // than cName. "P12" tries P13, P14 and so on, returning the first text that no
            // searched node has; with a count of 0, "P" gives "P1".
            while (bLoop)
            {
                iIncrease++;
                sDump = sHead + iIncrease.ToString();

                pTreeNode = cFromNode;
                while (pTreeNode != null)
                {
                    if (sDump == pTreeNode.Text)
                    {
                        break;
                    }
                    pTreeNode = pTreeNode.NextNode;
                }
                if (pTreeNode == null) bLoop = false;

            }
            return sDump;
        }

        // 设置cCurrentNode.Text 为 cTextBox.Text，
        // 并把新名字写入节点对应的工程、楼层或沉降点对象
        // 
        // 输入：     cFromNode      用于测试cCurrentNode.Text是否和cFromNode及该节点的后续节点中的名字重名
        //            cCurrentNode   待改名的节点
        //            cTextBox       包含将要设置成新名字的TextBox
        //            bTestGZJD      true表示测试新名字是不是沉降稳定性分析专用名
        //            cOldName       cCurrentNode的原始名称
        // 输出：
        //            姓名改变返回true， 否则返回false
        public bool SetNewName(TreeNode cFromNode, TreeNode cCurrentNode, TextBox cTextBox, bool bTestGZJD, string cOldName)
        {
            TSTProject pProject;
            Building pBDump;
            SettlementPoints pPointsDump;
            bool bResult = false;

            // With bTestGZJD set, the two reserved names are refused outright at every level: node
            // and text box go back to cOldName and false is returned.
            if (bTestGZJD)
            {
                if (cTextBox.Text.Trim() == "工作基点" || cTextBox.Text.Trim() == "基点高差")
                {
                    MessageBox.Show(cTextBox.Text.Trim() + " 为沉降稳定性分析专用名,请重新命名.");
                    cCurrentNode.Text = cOldName;                   //恢复原来的名字
                    cTextBox.Text = cOldName;
                    return false;                                                 //直接退出
                }
            }

            // A duplicate among cFromNode and its following siblings, or an empty name, resets
            // both the node text and the box to cOldName, and the result stays false.
            if (TestDumpName(cFromNode, cCurrentNode, cTextBox))
            {
                cCurrentNode.Text = cOldName;                   //恢复原来的名字
                cTextBox.Text = cOldName;
            }
            else if (cTextBox.Text.Trim() != cOldName)
            {
                // Only a valid name that differs from cOldName gets here; an unchanged name leaves
                // everything as it is and returns false. The tree level decides which object the
                // Tag holds and which byte field receives the name.
                bResult = true;

                int i = cCurrentNode.Level;
                switch (i)
                {
                    // Level 0 nodes are projects; the trimmed name goes to the node and into the
                    // project's ProjectName bytes.
                    case 0:
                        cCurrentNode.Text = cTextBox.Text.Trim();
                        pProject = (TSTProject)cCurrentNode.Tag;
                        CopyStringToBytes(cCurrentNode.Text, pProject.ThisPJ.ProjectName);
                        break;
                    case 1:
                        // At building level the reserved names are accepted only after a Yes in
                        // the confirmation, whose default button is No. Declining restores the old
                        // name and returns false.
                        if (cTextBox.Text.Trim() == "工作基点" || cTextBox.Text.Trim() == "基点高差")
                            if (MessageBox.Show(cTextBox.Text.Trim() + " 为沉降稳定性分析专用名,修改不可逆转，您确定修改吗?", "数据更新信息", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            {
                                cCurrentNode.Text = cOldName;                   //恢复原来的名字
                                cTextBox.Text = cOldName;
                                return false;                                                 //直接退出
                            }

                        cCurrentNode.Text = cTextBox.Text.Trim();
                        pBDump = (Building)cCurrentNode.Tag;
                        CopyStringToBytes(cCurrentNode.Text, pBDump.ThisData.BuildingName);
                        break;
                    // At level 2 the parent building's BuildingID decides the Tag type: for 1 and
                    // 2 the child is a Building layer, and for 0, 3 and 4 it is a
                    // SettlementPoints. For any other ID the node text changes but no object is
                    // written, and true is still returned.
                    case 2:
                        cCurrentNode.Text = cTextBox.Text.Trim();
                        pBDump = (Building)cCurrentNode.Parent.Tag;

                        switch (pBDump.ThisData.BuildingID)
                        {
                            case 1:
                            case 2:
                                pBDump = (Building)cCurrentNode.Tag;
                                CopyStringToBytes(cCurrentNode.Text, pBDump.ThisData.BuildingName);
                                break;
                            case 0:
                            case 3:
                            case 4:
                                pPointsDump = (SettlementPoints)cCurrentNode.Tag;
                                CopyStringToBytes(cCurrentNode.Text, pPointsDump.ThisData.PointsName1);
                                break;
                        }
                        break;
                    // Level 3 nodes are points under a layer, so the name goes to PointsName1.
                    case 3:
                        cCurrentNode.Text = cTextBox.Text.Trim();
                        pPointsDump = (SettlementPoints)cCurrentNode.Tag;
                        CopyStringToBytes(cCurrentNode.Text, pPointsDump.ThisData.PointsName1);
                        break;
                }
            }

            return bResult;
        }






        //用于测试字体框中的字符是否和重复。
        //如果发现cTextBox中的字符和cFromNode及其所以后续节点中的字符重复，则对话框提示，并且返回true，否则返回false
        public bool TestDumpName(TreeNode cFromNode, TreeNode cCurrentNode, TextBox cTextBox)
        {
            TreeNode pTreeNode;
            // The name is trimmed before comparing, so "A " and "A" count as the same name.
            string name = cTextBox.Text.Trim();
            bool bResult = false;

            // An empty name is handled like a duplicate: a message is shown and true is returned.
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("名称不能为空.");
                return true;
            }

            pTreeNode = cFromNode;
            while (pTreeNode != null)
            {
                // cCurrentNode is skipped by reference, so a node keeping its own name is not a
                // duplicate. Only cFromNode and its later siblings are walked, so pass the first
                // sibling to check a whole level.
                if (pTreeNode != cCurrentNode)
                    if (pTreeNode.Text == name)
                    {
                        MessageBox.Show("重名:" + name);
                        return true;
                    }
                pTreeNode = pTreeNode.NextNode;
            }
            return bResult;
        }




        //得到第一个沉降点的类型
        public int GetBuildingsPointType(Building pB)
        {
            // Only the first point of the building is read; a building with no points gives 100.
            SettlementPoints pPoints = pB.SNext;
            if (pPoints == null) return 100;
            else return pPoints.ThisData.PointsType;
        }

        //判定沉降点的类型是否与指定的相同
        public bool PointTypeInBuilding(Building pB, int PointsType)
        {
            // As in GetBuildingsPointType, only the first point is compared. A building with no
            // points accepts any type by returning true.
            SettlementPoints pPoints = pB.SNext;
            if (pPoints == null) return true;
            else return pPoints.ThisData.PointsType == PointsType;
        }



        //检查TreeView中当前节点的新名字与其兄弟节点的名字是否重复。
        //如果bShow为true，检查到重复后还给出提示对话框
        //如果发现两节点重复，函数返回true
        public bool CheckDupName(TreeView treeView, TreeNode cCurrentNode, string cNewName, bool bShow)
        {
            TreeNode pTreeNodeDump;
            bool bResult = false;

            // A name that is empty after trimming returns true, with a message only when bShow is
            // set, even if cCurrentNode is null. A null node with a non-empty name returns false.
            cNewName = cNewName.Trim();
            if (cNewName.Length == 0)
            {
                if (bShow) MessageBox.Show("名称不能为空.");
                return true;
            }

            if (cCurrentNode == null) return false;

            pTreeNodeDump = cCurrentNode;
            // The walk starts at the first sibling of cCurrentNode: the first root node for level
            // 0, otherwise the parent's first child. The whole level is checked wherever
            // cCurrentNode sits.
            if (cCurrentNode.Level == 0) pTreeNodeDump = treeView.Nodes[0];
            else
            {
                pTreeNodeDump = cCurrentNode.Parent;
                pTreeNodeDump = pTreeNodeDump.FirstNode;
            }

            while (pTreeNodeDump != null)
            {
                // cCurrentNode itself is skipped by reference, and the first equal text ends the
                // walk.
                if (pTreeNodeDump != cCurrentNode)
                    if (pTreeNodeDump.Text == cNewName)
                    {
                        bResult = true;
                        if (bShow) MessageBox.Show("重名:" + cNewName);
                        break;
                    }
                pTreeNodeDump = pTreeNodeDump.NextNode;
            }

            return bResult;
        }



        //把文本转换为数值。
        public int iToInt(string sNumber, int iMin, int iNumber, bool bShow)
        {
            // iNumber is the fallback. A string Convert.ToInt32 cannot parse, or a result below
            // iMin, shows a message and returns iNumber. For example, iToInt("0", 1, 5, true)
            // returns 5 with a message asking for a value above 0. The fallback itself is not
            // checked against iMin.
            int iResult = iNumber;
            try
            {
                iResult = System.Convert.ToInt32(sNumber);
            }
            catch (Exception Err)
            {
                MessageBox.Show("输入错误:" + sNumber + Err.Message);
                iResult = iNumber;
            };
            if (iResult < iMin)
            {
                MessageBox.Show("输入值太小。要求大于" + (iMin - 1).ToString());
                iResult = iNumber;
            }
            return iResult;
        }




        //得到当前选中的单元格的行
        //输入：dataGridView     DataGridView格表对象
        //因为有些DataGridView的Rows不能编辑，用这些的地方不能用CurrentCell,需要使用CurrentRow.Index来得到当前的行
        //输出：当前选中的单元格的行,如果没有当前选中的单元格则返回-1
        public int GetCurrentCellRow(DataGridView dataGridView)
        {
            // CurrentCell is tried first and CurrentRow only when no cell is current; -1 means
            // neither exists.
            int iRow = -1;
            if (dataGridView.CurrentCell != null) iRow = dataGridView.CurrentCell.RowIndex;
            else if (dataGridView.CurrentRow != null) iRow = dataGridView.CurrentRow.Index;
            return iRow;
        }

        //得到当前选中的单元格的列
        //输入：dataGridView     DataGridView格表对象
        //输出：当前选中的单元格的列，如果没有当前选中的单元格则返回-1
        public int GetCurrentCellCol(DataGridView dataGridView)
        {
            // Unlike the row, the column has no CurrentRow fallback, so -1 is returned whenever
            // CurrentCell is null.
            int iCol = -1;
            if (dataGridView.CurrentCell != null) iCol = dataGridView.CurrentCell.ColumnIndex;
            return iCol;
        }


        //测试单元名是否可以是aNewUnitNum， 
        //输入：
        //          pB                                          当前楼层
        //          aNewUnitNum                    待修改的沉降观测点对应的单元名
        //          pCurrentP                                    当前沉降观测点
        //输出：
        //          如果除了pCurrentP以外，pB的其他沉降观测点的单元名已经有aNewUnitNum, 则返回false
        //          否则，则说明单元名可以修改成aNewUnitNum。那么返回true
        public bool TestANewUnitNum(string aNewUnitNum, Building pB, SettlementPoints pCurrentP)
        {
            // Walks every point's periods (the PNext chain) and each period's unit entries (the
            // CXNext chain), except those of pCurrentP. It returns false at the first unit name
            // equal to aNewUnitNum; a building with no points returns true.
            for (SettlementPoints pPoint = pB.SNext; pPoint != null; pPoint = pPoint.Next)
            {
                if (pPoint != pCurrentP)
                {
                    for (PointsData pData = pPoint.PNext; pData != null; pData = pData.Next)
                    {
                        for (TCXData pCXData = pData.CXNext; pCXData != null; pCXData = pCXData.Next)
                        {
                            if (FromBytesToString(pCXData.ThisData.UnitNum) == aNewUnitNum) return false;
                        }
                    }
                }
            }
            return true;
        }

        //把楼层pB中所有单元名为cOldUnitNum的单元名称改变为aNewUnitNum。
        public void ChangeAUnitNum(byte[] cOldUnitNum, string aNewUnitNum, Building pB)
        {
            SettlementPoints pPoint;
            PointsData pData;
            TCXData pCXData;

            // The old name is copied into a separate 16-byte buffer first. The comparison value
            // then stays fixed even if cOldUnitNum is itself one of the UnitNum arrays rewritten
            // in the loop.
            byte[] OldUnitNumBuf = new byte[16];
            CopyBytesToBytes(cOldUnitNum, OldUnitNumBuf);

            // Every unit entry in every period of every point in pB is visited. Entries whose
            // bytes compare equal (CompareBytes gives 0) get aNewUnitNum; all others are left
            // alone.
            pPoint = pB.SNext;
            while (pPoint != null)
            {
                pData = pPoint.PNext;
                while (pData != null)
                {
                    pCXData = pData.CXNext;
                    while (pCXData != null)
                    {
                        if (CompareBytes(pCXData.ThisData.UnitNum, OldUnitNumBuf) == 0)
                            CopyStringToBytes(aNewUnitNum, pCXData.ThisData.UnitNum);
                        pCXData = pCXData.Next;
                    }
                    pData = pData.Next;
                }
                pPoint = pPoint.Next;
            }
        }

        //得到工程楼层沉降观测点组(pB,cCP)下一个沉降数据组中的单元名结构
        //输入：
        //          sLastPD           该观测点的上期沉降数据组，可以为NULL。
        //  返回：   返回一个PointsData结构
        public PointsData GetTheZCZLData(Building pB, SettlementPoints cCP, PointsData sLastPD)
        {
            // With no sLastPD, the point's last period (the end of its PNext chain) is the
            // template. The new period is built apart and is not linked into cCP here.
            PointsData pPD = sLastPD;
            if (pPD == null)
            {
                pPD = cCP.PNext;
                if (pPD != null)
                    while (pPD.Next != null) pPD = pPD.Next;
            }
            PointsData pNewPD = new PointsData();
            TCXData pCX, pNewCX;
            TCXData pPCXData = null;
            if (pPD != null)
            {
                // Each template unit entry is copied as a name only, in the same order, with WY
                // and ThisWY set to 99999999.0. The tail pointer pPCXData lets each new entry be
                // appended without walking the list again.
                pCX = pPD.CXNext;
                while (pCX != null)
                {
                    pNewCX = new TCXData();

                    CopyBytesToBytes(pCX.ThisData.UnitNum, pNewCX.ThisData.UnitNum);
                    pNewCX.ThisData.WY = 99999999.0;
                    pNewCX.ThisData.ThisWY = 99999999.0;
                    if (pPCXData == null) pNewPD.CXNext = pNewCX;
                    else pPCXData.Next = pNewCX;
                    pPCXData = pNewCX;

                    pCX = pCX.Next;
                }
            }
            else
            {
                //若为新加的点，则设置第一个周期的数据。
                pNewCX = new TCXData();
                // A point with no periods gets a first entry named "平均" and a second whose name
                // comes from GetANewUnitNumber. With a null sThePD that call returns the point's
                // own name, so a point "S3" gets entries "平均" and "S3". Only the second entry
                // receives the 99999999.0 values.
                CopyStringToBytes("平均", pNewCX.ThisData.UnitNum);
                pNewPD.CXNext = pNewCX;
                pNewCX.Next = new TCXData();
                pNewCX.Next.ThisData.WY = 99999999.0;
                pNewCX.Next.ThisData.ThisWY = 99999999.0;
                if (sLastPD != null)
                    CopyStringToBytes(GetANewUnitNumber(pB, cCP, sLastPD.Next), pNewCX.Next.ThisData.UnitNum);
                else
                    CopyStringToBytes(GetANewUnitNumber(pB, cCP, null), pNewCX.Next.ThisData.UnitNum);
            }
            return pNewPD;
        }

        //这个函数根据上期的单元名得到该周期应该加入的单元名。sThePD 是要存储单元名的结构体，函数将根据该结构体数据判断单元名是否有重名
        public string GetANewUnitNumber(Building pB, SettlementPoints cCP, PointsData sThePD)
        {
            string sDump;
            string HeadofNum;
            int iDump = 0;
            int iIncrease = 0;
            int iHLen;
            bool bLoop = true;
            byte[] byteHead;
            byte[] byteNum;

            TCXData pCXData = null;
            // The first unit entry is skipped; in the layout GetTheZCZLData builds, that is the
            // "平均" entry. With no sThePD, or nothing after that entry, the head becomes the point
            // name plus "-" and the count stays 0.
            if (sThePD != null)
            {
                pCXData = sThePD.CXNext;
                if (pCXData != null) pCXData = pCXData.Next;
            }
            if (pCXData == null)
                HeadofNum = FromBytesToString(cCP.ThisData.PointsName1) + "-";
            else
            {
                // Otherwise the last entry's name is split as in GetANewNuiqeName, except that
                // iHLen is the length up to the first zero byte and only bytes before it are
                // examined.
                while (pCXData.Next != null)
                {
                    pCXData = pCXData.Next;
                }
                sDump = FromBytesToString(pCXData.ThisData.UnitNum);
                byteHead = FromStringToBytes(sDump);
                byteNum = new byte[byteHead.Length + 1];
                for (iHLen = 0; iHLen < byteHead.Length; iHLen++)
                    if (byteHead[iHLen] == 0) break;

                for (iDump = iHLen - 1; true; iDump--)
                {
                    if (iDump < 0) break;
                    if (byteHead[iDump] > 0x39 || byteHead[iDump] < 0x30) break;
                }
                //现在，iDump的值应该是数字开始的前一个字符的位置

                if (iDump == iHLen - 1)
                {
                    iIncrease = 0;
                    HeadofNum = FromBytesToString(pCXData.ThisData.UnitNum);
                }
                else if (iDump == -1)
                {
                    iIncrease = System.Convert.ToInt32(sDump);
                    HeadofNum = "";
                }
                else
                {
                    iIncrease = iDump + 1;
                    for (; iIncrease < iHLen; iIncrease++)
                        byteNum[iIncrease - iDump - 1] = byteHead[iIncrease];
                    byteNum[iIncrease - iDump - 1] = 0;

                    byteHead[iDump + 1] = 0;

                    sDump = FromBytesToString(byteNum);
                    iIncrease = System.Convert.ToInt32(sDump);

                    HeadofNum = FromBytesToString(byteHead);
                }
            }

            // The first candidate is always the point's own name. Only if an entry of sThePD, the
            // first included, already has it does the count rise and head plus count get tried.
            // For a point "A" with entries "平均" and "A", the head is "A" and the count 0; "A" is
            // taken, so "A1" is returned. With a null sThePD the point name is returned at once.
            sDump = FromBytesToString(cCP.ThisData.PointsName1);
            while (bLoop)
            {
                pCXData = null;
                if (sThePD != null) pCXData = sThePD.CXNext;
                while (pCXData != null)
                {
                    if (sDump == FromBytesToString(pCXData.ThisData.UnitNum))
                    {
                        break;
                    }
                    pCXData = pCXData.Next;
                }
                if (pCXData == null) bLoop = false;
                else
                {
                    iIncrease++;
                    sDump = HeadofNum + iIncrease.ToString();
                }
            }
            return sDump;
        }



        //从粘贴板得到记录行字符串数组
        public string[] GetTextLines(string sTheText)
        {
            // Trims the whole text, then splits on '\n' only. Lines from CRLF text keep a trailing
            // '\r', which the Trim in GetSplitText removes; blank text gives one empty string.
            sTheText = sTheText.Trim();
            return sTheText.Split('\n');
        }

        //从记录行字符串中分解出每个数据的字符串。
        public string[] GetSplitText(string slines)
        {
            bool bChange = true;

            slines = slines.Trim();
            // A blank line returns null rather than an empty array, so callers have to check for
            // null.
            if (string.IsNullOrEmpty(slines)) return null;

            // 若有中文逗号，换成英语的

            int iCnt;
            // Every byte equal to 0x3F from FromStringToBytes is set to a tab before the bytes are
            // converted back to a string.
            byte[] byteLine = FromStringToBytes(slines);
            for (iCnt = 0; iCnt < byteLine.Length; iCnt++)
                if (byteLine[iCnt] == 0x3F) byteLine[iCnt] = (byte)0x09;
            slines = FromBytesToString(byteLine);

            // 将，空格换成tab
            slines = slines.Replace(',', (char)0x09);
            slines = slines.Replace(' ', (char)0x09);

            // 将连续的tab换成一个
            while (bChange)
            {
                bChange = false;
                // Each pass deletes one tab of the first double tab found and searches again from
                // the start, stopping once no "\t\t" remains.
                iCnt = slines.IndexOf("\t\t");
                if (iCnt > -1)
                {
                    slines = slines.Remove(iCnt, 1);
                    bChange = true;
                }
            }


            // 根据tab分隔字符
            return slines.Split('\t');
        }

        //检查单元名称。如果楼层pB的沉降观测点的数据中单元名字段有aNewUnitNum,
        // 则返回false。 否则返回true
        //输入
        //          aNewUnitNum             要检测的单元名称
        //          pB                                              观测点所在的楼层
        //输出
        //          如果pB楼层沉降观测点的数据中单元名字段有aNewUnitNum, 则返回false。 否则返回true
        public bool TestAUnitNum(string aNewUnitNum, Building pB)
        {
            // This is the same three-level walk as in TestANewUnitNum, but no point is excluded.
            // Every entry is compared, first entries such as "平均" included.
            for (SettlementPoints pPoint = pB.SNext; pPoint != null; pPoint = pPoint.Next)
            {
                for (PointsData pData = pPoint.PNext; pData != null; pData = pData.Next)
                {
                    for (TCXData pCXData = pData.CXNext; pCXData != null; pCXData = pCXData.Next)
                    {
                        if (FromBytesToString(pCXData.ThisData.UnitNum) == aNewUnitNum) return false;
                    }
                }
            }
            return true;
        }

        // 通过dBase结构的基础，更新TreeView的节点。
        public void AdjustProjectNodes(TSettlementData m_pDataBase, TreeView TreeView1)
        {
            TreeNode pNode;
            // For each project in the PNext chain, root nodes are searched by exact text against
            // ProjectName. TreeView1.Nodes[0] is read directly, so the tree must already hold at
            // least one root node.
            TSTProject pProject = m_pDataBase.PNext;
            while (pProject != null)
            {
                pNode = TreeView1.Nodes[0];
                while (pNode != null)
                {
                    if (pNode.Text == FromBytesToString(pProject.ThisPJ.ProjectName)) break;
                    pNode = pNode.NextNode;
                }
                if (pNode == null)
                {
                    // A project without a node gets one named by GetANewNuiqeName over the root
                    // level. That name is written back into ProjectName so later text matches find
                    // it, and the Tag links the node to the project.
                    pNode = new TreeNode(GetANewNuiqeName(TreeView1.Nodes[0], null, FromBytesToString(pProject.ThisPJ.ProjectName)));
                    CopyStringToBytes(pNode.Text, pProject.ThisPJ.ProjectName);
                    pNode.Tag = pProject;
                    TreeView1.Nodes.Add(pNode);

                    // Login and edit start allowed only when the project has no such password; a
                    // project that has one starts with the flag false.
                    pProject.ThisPJ.CanLogin = !pProject.ThisPJ.HaveLoginPassword;              //打开时输入密码
                    pProject.ThisPJ.CanEdit = !pProject.ThisPJ.HaveEditPassword;                //需要修改密码才能编辑

                    // ImageIndex 1 is set after SetProjectsImage, so this value replaces any
                    // ImageIndex that call sets.
                    SetProjectsImage(pNode);
                    pNode.ImageIndex = 1;
                }
                pProject = pProject.PNext;
            }

        }

        // 通过dBase结构的基础，更新TreeView的节点。
        public void AdjustBuildingNodes(TSettlementData m_pDataBase, TreeView TreeView1)
        {
            TreeNode pNode, pNode1;
            TSTProject pProject = m_pDataBase.PNext;
            while (pProject != null)
            {
                pNode = TreeView1.Nodes[0];
                while (pNode != null)
                {
                    // Only the first root node whose text equals the project name is used.
                    // Projects with no node are skipped, so AdjustProjectNodes has to run first.
                    if (pNode.Text == FromBytesToString(pProject.ThisPJ.ProjectName))
                    {
                        //先检查楼层
                        Building pBuilding = pProject.BNext;
                        while (pBuilding != null)
                        {
                            pNode1 = pNode.FirstNode;
                            while (pNode1 != null)
                            {
                                // Buildings are matched to the project node's children by text. A
                                // missing one is added with a unique name, which is written back
                                // into BuildingName.
                                if (pNode1.Text == FromBytesToString(pBuilding.ThisData.BuildingName)) break;
                                pNode1 = pNode1.NextNode;
                            }
                            if (pNode1 == null)
                            {
                                pNode1 = new TreeNode(GetANewNuiqeName(pNode.FirstNode, null, FromBytesToString(pBuilding.ThisData.BuildingName)));
                                CopyStringToBytes(pNode1.Text, pBuilding.ThisData.BuildingName);
                                pNode1.Tag = pBuilding;
                                pNode1.ImageIndex = GetAImageIndex(pBuilding.ThisData.BuildingID);
                                // A Checked value whose absolute value lies outside 5..7 is reset
                                // to 5 in the data before it becomes the node's StateImageIndex; 0
                                // becomes 5, while 6 is kept.
                                if (Math.Abs(pBuilding.ThisData.Checked) < 5 || Math.Abs(pBuilding.ThisData.Checked) > 7) pBuilding.ThisData.Checked = 5;
                                pNode1.StateImageIndex = pBuilding.ThisData.Checked;
                                pNode.Nodes.Add(pNode1);

                                if (pBuilding.ThisData.BuildingID == 1 || pBuilding.ThisData.BuildingID == 2)              //若为媒体盒子层
                                    AdjustBuildingLayerNodes(pNode1, pBuilding, TreeView1);
                            }
                            // For BuildingID 1 or 2 the building has layers, and
                            // AdjustBuildingLayerNodes runs for existing nodes as well as new
                            // ones. Because it matches layers by Tag, a new node that gets the
                            // call twice still receives each layer only once.
                            if (pBuilding.ThisData.BuildingID == 1 || pBuilding.ThisData.BuildingID == 2)              //若为媒体盒子层
                                AdjustBuildingLayerNodes(pNode1, pBuilding, TreeView1);

                            pBuilding = pBuilding.BNext;
                        }
                        break;
                    }
                    pNode = pNode.NextNode;
                }
                pProject = pProject.PNext;
            }
        }

        //得到工程的某个楼层的子楼层树
        public void AdjustBuildingLayerNodes(TreeNode Node, Building LB, TreeView TreeView1)
        {
            Building pBDump;
            TreeNode pNode;
            // Walks LB's NextLayers chain (linked by BNext) and matches existing children by the
            // object in Tag rather than by text, so a renamed layer node is still recognised.
            // Every child Tag is cast to Building, so all children of Node must hold Building
            // objects.
            Building pBuilding1 = LB.NextLayers;
            while (pBuilding1 != null)
            {
                pNode = Node.FirstNode;
                while (pNode != null)
                {
                    pBDump = (Building)pNode.Tag;
                    if (pBDump == pBuilding1) break;
                    pNode = pNode.NextNode;
                }
                if (pNode == null)
                {
                    // Because matching is by Tag, a new layer's stored name may already be used by
                    // a sibling. GetANewNuiqeName then numbers it (a second "L1" becomes "L2" if
                    // free), and that name is written into BuildingName.
                    pNode = new TreeNode(GetANewNuiqeName(Node.FirstNode, null, FromBytesToString(pBuilding1.ThisData.BuildingName)));
                    CopyStringToBytes(pNode.Text, pBuilding1.ThisData.BuildingName);
                    pNode.Tag = pBuilding1;
                    pNode.ImageIndex = GetAImageIndex(pBuilding1.ThisData.BuildingID);
                    // Same 5..7 reset of Checked as for top-level buildings.
                    if (Math.Abs(pBuilding1.ThisData.Checked) < 5 || Math.Abs(pBuilding1.ThisData.Checked) > 7) pBuilding1.ThisData.Checked = 5;
                    pNode.StateImageIndex = pBuilding1.ThisData.Checked;
                    Node.Nodes.Add(pNode);
                }
                pBuilding1 = pBuilding1.BNext;
            }
        }


        //通过dBase结构的基础，更新TreeView的节点。
        public void AdjustPointsNodes(TSettlementData m_pDataBase, TreeView TreeView1, string PName)
        {
            TreeNode pProjectNode, pBNode, pNode, pNode1;
            TSTProject pProject = m_pDataBase.PNext;
            SettlementPoints pPointsDump;
            while (pProject != null)
            {
                // The root walk restarts for every project, and any root node whose text equals
                // PName is expanded as it is passed, so the same node can be expanded more than
                // once.
                pProjectNode = TreeView1.Nodes[0];
                while (pProjectNode != null)
                {
                    if (pProjectNode.Text == PName) pProjectNode.Expand();
                    if (pProjectNode.Text == FromBytesToString(pProject.ThisPJ.ProjectName))
                    {
                        //先检查楼层
                        Building pBuilding = pProject.BNext, pBuilding1;
                        while (pBuilding != null)
                        {
                            pBNode = pProjectNode.FirstNode;
                            while (pBNode != null)
                            {
                                if (pBNode.Text == PName) pBNode.Expand();
                                // Inside the matching project, each building is matched to a child
                                // node by text. Buildings with no node are skipped, so
                                // AdjustBuildingNodes has to run first; building nodes named PName
                                // are expanded too.
                                if (pBNode.Text == FromBytesToString(pBuilding.ThisData.BuildingName))
                                {
                                    //先检查沉降点
                                    pPointsDump = pBuilding.SNext;
                                    while (pPointsDump != null)
                                    {
                                        pNode = pBNode.FirstNode;
                                        while (pNode != null)
                                        {
                                            if (pNode.Text == FromBytesToString(pPointsDump.ThisData.PointsName1)) break;
                                            pNode = pNode.NextNode;
                                        }
                                        if (pNode == null)
                                        {
                                            // Missing point nodes are added as buildings are: a
                                            // unique name written back into PointsName1, an image
                                            // chosen from PointsID, and Checked reset into 5..7.
                                            pNode = new TreeNode(GetANewNuiqeName(pBNode.FirstNode, null, FromBytesToString(pPointsDump.ThisData.PointsName1)));
                                            CopyStringToBytes(pNode.Text, pPointsDump.ThisData.PointsName1);
                                            pNode.Tag = pPointsDump;
                                            pNode.ImageIndex = GetAImageIndex(pPointsDump.ThisData.PointsID);
                                            if (Math.Abs(pPointsDump.ThisData.Checked) < 5 || Math.Abs(pPointsDump.ThisData.Checked) > 7) pPointsDump.ThisData.Checked = 5;
                                            pNode.StateImageIndex = pPointsDump.ThisData.Checked;
                                            pBNode.Nodes.Add(pNode);
                                        }

                                        pPointsDump = pPointsDump.Next;
                                    }

                                    // Next, each layer of the building is looked up by text among
                                    // the building node's children, and that layer's points are
                                    // added under it the same way. A layer with no node is
                                    // skipped.
                                    pBuilding1 = pBuilding.NextLayers;
                                    while (pBuilding1 != null)
                                    {
                                        pNode = pBNode.FirstNode;
                                        while (pNode != null)
                                        {
                                            if (pNode.Text == FromBytesToString(pBuilding1.ThisData.BuildingName))
                                            {
                                                pPointsDump = pBuilding1.SNext;
                                                while (pPointsDump != null)
                                                {
                                                    pNode1 = pNode.FirstNode;
                                                    while (pNode1 != null)
                                                    {
                                                        if (pNode1.Text == FromBytesToString(pPointsDump.ThisData.PointsName1)) break;
                                                        pNode1 = pNode1.NextNode;
                                                    }
                                                    if (pNode1 == null)
                                                    {
                                                        pNode1 = new TreeNode(GetANewNuiqeName(pNode.FirstNode, null, FromBytesToString(pPointsDump.ThisData.PointsName1)));
                                                        CopyStringToBytes(pNode1.Text, pPointsDump.ThisData.PointsName1);
                                                        pNode1.Tag = pPointsDump;
                                                        pNode1.ImageIndex = GetAImageIndex(pPointsDump.ThisData.PointsID);
                                                        if (Math.Abs(pPointsDump.ThisData.Checked) < 5 || Math.Abs(pPointsDump.ThisData.Checked) > 7) pPointsDump.ThisData.Checked = 5;
                                                        pNode1.StateImageIndex = pPointsDump.ThisData.Checked;
                                                        pNode.Nodes.Add(pNode1);
                                                    }

                                                    pPointsDump = pPointsDump.Next;
                                                }

                                                break;
                                            }
                                            pNode = pNode.NextNode;
                                        }

                                        pBuilding1 = pBuilding1.BNext;
                                    }

                                    break;
                                }
                                pBNode = pBNode.NextNode;
                            }
                            pBuilding = pBuilding.BNext;
                        }
                        break;
                    }
                    pProjectNode = pProjectNode.NextNode;
                }
                pProject = pProject.PNext;
            }

        }



        //绘制沉降轨迹图共用流程初始化
        public void InitAMapOfBuilding(TMapOfBuilding pMapOfB)
        {
            // Puts a TMapOfBuilding back to an empty state: references become null,
            // bDeleteTimesDate false, and hint, map type and scroll positions 0.
            pMapOfB.Canvas = null;
            pMapOfB.TimesDate = null;
            pMapOfB.bDeleteTimesDate = false;
            pMapOfB.pProject = null;
            pMapOfB.pBuilding = null;
            pMapOfB.pBorderOfBuilding = null;
            pMapOfB.pTriangleNetOfBuilding = null;
            pMapOfB.CurveMapCfg = null;

            // The X and Y minima start at 99999999.0 and the maxima at -99999999.0, so each pair
            // starts inverted. fMapScale starts at -1 and fCofForPrinter at 1.
            pMapOfB.fMinMapX = 99999999.0;
            pMapOfB.fMaxMapX = -99999999.0;
            pMapOfB.fMinMapY = 99999999.0;
            pMapOfB.fMaxMapY = -99999999.0;
            pMapOfB.fY0 = 0;
            pMapOfB.fX0 = 0;
            pMapOfB.fMapScale = -1;
            pMapOfB.iDealWithScale = 0;                 //缺省情况下要自动缩放图形
            pMapOfB.fCofForPrinter = 1;

            pMapOfB.pSettlementPoints = null;
            pMapOfB.pTriangleNetOfSettlementPoints = null;
            pMapOfB.pContours = null;

            pMapOfB.iCurrentHint = 0;
            pMapOfB.iMapType = 0;
            pMapOfB.iHorzScrollBarPosition = 0;
            pMapOfB.iVertScrollBarPosition = 0;
            pMapOfB.Next = null;
        }
        //得到工程配置文件中要用的轨迹表配置
        public TCurveMapCfg GetCurveMapCfg(SysConfig cfg, int BuildingID, int iMapType)
        {
            TCurveMapCfg pCurveMapCfg;
            // ID 0 is looked up as 13, the same pairing the GetTimesDate methods use between
            // BuildingID 0 and cBuildingID 13.
            int PointsID = BuildingID;
            if (PointsID == 0) PointsID = 13;
            pCurveMapCfg = null;
            // Scans the 15 entries in row iMapType for the first matching PointsID, so every entry
            // in that row must be non-null. No match shows a message and returns null.
            for (int i = 0; i < 15; i++)
            {
                if (cfg.m_CurveMapCfg[iMapType, i].ThisCfg.PointsID == PointsID)
                {
                    pCurveMapCfg = cfg.m_CurveMapCfg[iMapType, i];
                    break;
                }
            }
            if (pCurveMapCfg == null) MessageBox.Show("没有找到指定配置文件.");
            return pCurveMapCfg;
        }
        //得到曲线图的配置。
        public TLineMapCfg GetALineMapCfg(SysConfig cfg, int PointsID, int iMapType)
        {
            // This is the same lookup over m_LineMapCfg, including the mapping of 0 to 13 and the
            // null result with a message.
            if (PointsID == 0) PointsID = 13;
            TLineMapCfg pLineMapCfg;
            pLineMapCfg = null;
            for (int i = 0; i < 15; i++)
            {
                if (cfg.m_LineMapCfg[iMapType, i].ThisCfg.PointsID == PointsID)
                {
                    pLineMapCfg = cfg.m_LineMapCfg[iMapType, i];
                    break;
                }
            }
            if (pLineMapCfg == null) MessageBox.Show("没有找到指定配置文件.");
            return pLineMapCfg;
        }


        //得到cfg.m_CurveMapCfg里面的轨迹表的数量
        public int GetCurveMapCfgNum(SysConfig cfg, int BuildingID, int iMapType)
        {
            // Returns the column index of the first match, not a count: a match in column 4
            // returns 4. No match shows a message and returns 15, one past the last column.
            int PointsID = BuildingID;
            if (PointsID == 0) PointsID = 13;
            int i;
            for (i = 0; i < 15; i++)
            {
                if (cfg.m_CurveMapCfg[iMapType, i].ThisCfg.PointsID == PointsID)
                {
                    break;
                }
            }
            if (i == 15) MessageBox.Show("没有找到指定配置文件.");
            return i;
        }


        //得到整个工程不重复的沉降观测标记周期
        public TTimesDate GetTimesDateOfProjectsByID(TSTProject pPrj, int cBuildingID)
        {
            // The returned list starts with a header node (ymdhm 0, Next null), and the merged
            // dates are kept in order after it by AddToTimesDate.
            TTimesDate pTimesDate = new TTimesDate();
            pTimesDate.ThisTD.ymdhm = 0;
            pTimesDate.Next = null;
            pTimesDate.ThisTD.TimesN = 1;

            Building pBuilding1, pBuilding2;
            pBuilding1 = pPrj.BNext;
            while (pBuilding1 != null)
            {
                // A top-level building counts if its ID matches, or if its ID is 0 and 13 is asked
                // for; otherwise only its layers are searched, and they match on ID alone. A
                // matching top-level building's own layers are not searched.
                if (pBuilding1.ThisData.BuildingID == cBuildingID || (pBuilding1.ThisData.BuildingID == 0 && cBuildingID == 13))
                    AddToTimesDate(pTimesDate, pBuilding1.BuildingTimesDate.Next);
                else
                {
                    pBuilding2 = pBuilding1.NextLayers;
                    while (pBuilding2 != null)
                    {
                        if (pBuilding2.ThisData.BuildingID == cBuildingID) AddToTimesDate(pTimesDate, pBuilding2.BuildingTimesDate.Next);
                        pBuilding2 = pBuilding2.BNext;
                    }
                }
                pBuilding1 = pBuilding1.BNext;
            }

            // After the merge the dates are numbered 1..n and the header's TimesN holds n+1; three
            // dates give 1, 2, 3 and a header value of 4. With no dates the header keeps 1.
            int i = 1;
            TTimesDate pTDDump = pTimesDate.Next;
            while (pTDDump != null)
            {
                pTDDump.ThisTD.TimesN = i;
                i++;
                pTDDump = pTDDump.Next;
            }
            pTimesDate.ThisTD.TimesN = i;

            return pTimesDate;
        }
        //得到整个楼层不重复的沉降观测标记周期
        public TTimesDate GetTimesDateOfBuildingsByID(Building pBuilding, int cBuildingID)
        {
            TTimesDate pTimesDate = new TTimesDate();
            pTimesDate.ThisTD.ymdhm = 0;
            pTimesDate.Next = null;
            pTimesDate.ThisTD.TimesN = 1;
            // Works as the project version does, for one building: its own dates if its ID matches
            // (or is 0 when 13 is asked for), otherwise the dates of its matching layers.
            if (pBuilding.ThisData.BuildingID == cBuildingID || (pBuilding.ThisData.BuildingID == 0 && cBuildingID == 13)) AddToTimesDate(pTimesDate, pBuilding.BuildingTimesDate.Next);
            else
            {
                Building pBuilding1 = pBuilding.NextLayers;
                while (pBuilding1 != null)
                {
                    if (pBuilding1.ThisData.BuildingID == cBuildingID) AddToTimesDate(pTimesDate, pBuilding1.BuildingTimesDate.Next);
                    pBuilding1 = pBuilding1.BNext;
                }
            }

            int i = 1;
            TTimesDate pTDDump = pTimesDate.Next;
            while (pTDDump != null)
            {
                pTDDump.ThisTD.TimesN = i;
                i++;
                pTDDump = pTDDump.Next;
            }
            pTimesDate.ThisTD.TimesN = i;

            return pTimesDate;
        }

        //pTDHeader中加入pFromTD沉降观测标记时间
        //输入：
        //          pTDHeader              待加入的沉降观测标记链的头指针
        //          pFromTD                    待加入的沉降观测标记链
        public void AddToTimesDate(TTimesDate pTDHeader, TTimesDate pFromTD)
        {

            while (pFromTD != null)
            {
                // For each source date, the list is walked from the header for a node the date
                // exceeds whose successor it is below, comparing through TwoDoublesCmp with 0.5.
                // If none is found, the date is added after the last node only if it exceeds that
                // node. Any other date, including one the comparison finds neither greater nor
                // less, is left out, so the list stays ascending.
                int iAdd = 0;
                TTimesDate pTDDump = pTDHeader;
                // The first date into a list that has only the header is added straight after it,
                // with no comparison.
                if (pTDDump.Next == null) iAdd = 1;
                else
                    while (pTDDump.Next != null)
                    {
                        if (TwoDoublesCmp(pFromTD.ThisTD.ymdhm, pTDDump.ThisTD.ymdhm, 0.5) > 0 && TwoDoublesCmp(pFromTD.ThisTD.ymdhm, pTDDump.Next.ThisTD.ymdhm, 0.5) < 0)
                        {
                            iAdd = 1;
                            break;
                        }
                        pTDDump = pTDDump.Next;
                    }
                if (iAdd == 0 && (TwoDoublesCmp(pFromTD.ThisTD.ymdhm, pTDDump.ThisTD.ymdhm, 0.5) > 0))
                    iAdd = 1;

                if (iAdd == 1)
                {
                    // The result of Clone is spliced in after pTDDump with the rest of the list
                    // behind it. Its TimesN is set to 0 and renumbered by the GetTimesDate methods
                    // after the merge.
                    TTimesDate pTheTD = pTDDump.Next;
                    pTDDump.Next = pFromTD.Clone();
                    pTDDump = pTDDump.Next;
                    pTDDump.ThisTD.TimesN = 0;          //标记为一个临时值
                    pTDDump.Next = pTheTD;
                }
                pFromTD = pFromTD.Next;
            }
        }


    }
}

/*
 * Keeps a project tree's check marks in step with the settlement model, fills Word report
 * templates, and gathers the time ranges and settings that report maps need. Each tree node's Tag
 * holds its model object: projects at the root, buildings below them, sub-layer buildings under
 * group buildings, and settlement points as leaves. A node's StateImageIndex and its object's
 * ThisData.Checked share the values 7 and 5, which clicks toggle, and 6 for a building whose
 * children are mixed. ReFreshStateImageIndex copies model states to the tree and
 * RestoreStateImageIndex copies them back. Edits made through the tree clear bSTDataSaved.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Settlement10x
{
    //main Class for 4X5X10X
    partial class TFunctions
    {
        /// <summary>
        /// Replaces every occurrence of OldString in the document body with one Find.Execute call:
        /// FindText is the first argument, ReplaceWith the tenth and Replace the eleventh, and
        /// m_objOpt fills every other slot. If Word throws, a warning is shown and NewString is
        /// appended to the end of the document instead, so the value still reaches the report. If
        /// that append also fails, only a second message is shown.
        /// </summary>
        public void DocumentReplaceAll(Word._Document doc, string OldString, string NewString)  //文档替换
        {
            try
            {
                // The interop Find.Execute takes every argument by ref as object, so the strings
                // and the enum are boxed into locals first.
                object oOldString = OldString;
                object oNewString = NewString;
                object oReplace = Word.WdReplace.wdReplaceAll;
                doc.Content.Find.Execute(ref oOldString, ref m_objOpt, ref m_objOpt,
                    ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt,
                    ref oNewString, ref oReplace,
                    ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(OldString + " 变量替换时出错！" + e.Message + " (已插在报告最后)请检查报告模板或工程文件。\n" + NewString);
                try
                {
                    doc.Content.InsertAfter(NewString);
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(OldString + " 变量替换时出错！" + ex.Message + " 请检查报告模板或工程文件。");
                }
            }
        }

        /// <summary>
        /// Runs a search-only Find.Execute to check that the Word automation call works at all;
        /// wdReplaceNone leaves the text untouched. The search result is ignored: any exception
        /// gives false after a message, and otherwise the result is true.
        /// </summary>
        public bool TestDocument(Word._Document doc)
        {//测试Word模板是否有效  测试office是否安装
            bool bRe = true;
            try
            {
                object OldString = "$$$$$";
                object NewString = "";
                object oReplace = Word.WdReplace.wdReplaceNone;
                doc.Content.Find.Execute(ref OldString, ref m_objOpt, ref m_objOpt,
                   ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt,
                    ref NewString, ref oReplace,
                    ref m_objOpt, ref m_objOpt, ref m_objOpt, ref m_objOpt);
            }
            catch (System.Exception e)
            {
                bRe = false;
                MessageBox.Show("模板测试错误！请检查Office2003/2007是否安装正确。" + e.Message);
            }
            return bRe;
        }

        /// <summary>
        /// Handles a click on a tree node by toggling check states and then recomputing the
        /// ancestors that depend on them. With no NextLayers the tree is two levels deep under a
        /// project, with buildings at level 1 and points at level 2. Otherwise it is three deep:
        /// groups at level 1, sub-layers at level 2 and points at level 3. A null building returns
        /// before anything changes, including the unsaved flag.
        /// </summary>
        public void TreeNodeSelected(TSettlementData cSTPjsData, Building cCurrentBuilding, TreeNode cCurrentNode)
        {
            if (cCurrentBuilding == null) return;
            if (cCurrentBuilding.NextLayers == null)
            {
                switch (cCurrentNode.Level)
                {
                    case 1:
                        // Clicking a flat building inverts each of its points and derives the
                        // building's own state from the result.
                        ReversCheckedPoint(cSTPjsData, cCurrentNode);
                        break;
                    case 2:
                        SettlementPoints cSP = (SettlementPoints)cCurrentNode.Tag;
                        // A point toggles only between 7 and 5; a point at any other value keeps
                        // it. The node index must be set before SetABuildingStateIndex runs,
                        // because that method reads the children's StateImageIndex and not their
                        // model values.
                        if (cSP.ThisData.Checked == 7) cSP.ThisData.Checked = 5;
                        else if (cSP.ThisData.Checked == 5) cSP.ThisData.Checked = 7;
                        cCurrentNode.StateImageIndex = cSP.ThisData.Checked;
                        SetABuildingStateIndex(cSTPjsData, cCurrentNode.Parent);
                        break;
                }
            }
            else
            {
                TreeNode cNode2;
                switch (cCurrentNode.Level)
                {
                    case 1:
                        // Clicking a group inverts the points of every sub-layer. The group's own
                        // state is then flipped between 7 and 5 on its own, not derived from the
                        // sub-layers, so a group at 6 stays at 6.
                        cNode2 = cCurrentNode.FirstNode;
                        while (cNode2 != null)
                        {
                            ReversCheckedPoint(cSTPjsData, cNode2);
                            cNode2 = cNode2.NextNode;
                        }
                        Building pCT = (Building)cCurrentNode.Tag;
                        if (pCT.ThisData.Checked == 7) pCT.ThisData.Checked = 5;
                        else if (pCT.ThisData.Checked == 5) pCT.ThisData.Checked = 7;
                        cCurrentNode.StateImageIndex = pCT.ThisData.Checked;
                        break;
                    case 2:
                        // In the nested layout a level 2 node is a sub-layer: it is inverted like
                        // a flat building, and then its group is recomputed.
                        ReversCheckedPoint(cSTPjsData, cCurrentNode);
                        SetABuildingStateIndex(cSTPjsData, cCurrentNode.Parent);
                        break;
                    case 3:
                        SettlementPoints cSP = (SettlementPoints)cCurrentNode.Tag;
                        if (cSP.ThisData.Checked == 7) cSP.ThisData.Checked = 5;
                        else if (cSP.ThisData.Checked == 5) cSP.ThisData.Checked = 7;
                        cCurrentNode.StateImageIndex = cSP.ThisData.Checked;
                        SetABuildingStateIndex(cSTPjsData, cCurrentNode.Parent);
                        // The sub-layer is recomputed first so that the group recomputation that
                        // follows counts the sub-layer's updated index.
                        cNode2 = cCurrentNode.Parent;
                        SetABuildingStateIndex(cSTPjsData, cNode2.Parent);
                        break;
                }
            }
            // Every click that gets past the null check marks the data as needing a save, even on
            // a level where nothing changed.
            cSTPjsData.bSTDataSaved = false;
        }

        /// <summary>
        /// Derives a building's state from its children's node indices. The result is 6 if any
        /// child is neither 7 nor 5; otherwise 7 if no child is at 5; otherwise 5 if no child is at
        /// 7; otherwise 6. Example: children 7, 7, 5 give iNoSeven 2 and iNoZero 1, so the result
        /// is 6, and children 5, 5 give 5. A building with no children comes out at 7. The result
        /// is written to both the model and the node.
        /// </summary>
        public void SetABuildingStateIndex(TSettlementData cSTPjsData, TreeNode nNode)
        {
            TreeNode cNode;
            Building cB = (Building)nNode.Tag;
            int iNoZero,
                iNoFive,
                iNoSeven;
            iNoSeven = iNoFive = iNoZero = 0;
            cNode = nNode.FirstNode;
            while (cNode != null)
            {
                // iNoZero counts children at 5, and iNoFive counts any value other than 7 or 5.
                if (cNode.StateImageIndex == 7) iNoSeven++;
                else if (cNode.StateImageIndex == 5) iNoZero++;
                else iNoFive++;
                cNode = cNode.NextNode;
            }
            if (iNoFive != 0) cB.ThisData.Checked = 6;
            else if (iNoZero == 0) cB.ThisData.Checked = 7;
            else if (iNoSeven == 0) cB.ThisData.Checked = 5;
            else cB.ThisData.Checked = 6;
            nNode.StateImageIndex = cB.ThisData.Checked;
            cSTPjsData.bSTDataSaved = false;
        }

        /// <summary>
        /// Inverts every child point, turning 7 into 5 and anything else into 7, and then derives
        /// the parent's state. bT7 survives only if the parent was 7 and no child became 7, which
        /// gives 5. bT0 survives only if the parent was 5 and no child became 5, which gives 7.
        /// Every other case gives 6. Example: a parent at 7 with points 7, 7 ends at 5 with both
        /// points at 5, while a parent at 6 with points 7, 5 swaps them and stays at 6. A parent
        /// with no children simply flips between 7 and 5.
        /// </summary>
        private void ReversCheckedPoint(TSettlementData cSTPjsData, TreeNode cnode)
        {
            Building cBD;
            SettlementPoints cSP;
            // bNode keeps the parent, because cnode is reused as the cursor over the children.
            TreeNode bNode = cnode;
            bool bT0 = false,
                bT7 = false;
            if (cnode.StateImageIndex == 7) bT7 = true;
            if (cnode.StateImageIndex == 5) bT0 = true;
            cnode = cnode.FirstNode;
            while (cnode != null)
            {
                cSP = (SettlementPoints)cnode.Tag;
                if (cSP.ThisData.Checked == 7)
                {
                    bT0 = false;
                    cSP.ThisData.Checked = 5;
                    cnode.StateImageIndex = 5;
                }
                else
                {
                    bT7 = false;
                    cSP.ThisData.Checked = 7;
                    cnode.StateImageIndex = 7;
                }
                cnode = cnode.NextNode;
            }
            short iCheckIndex = 6;
            if (bT0) iCheckIndex = 7;
            else if (bT7) iCheckIndex = 5;
            cBD = (Building)bNode.Tag;
            cBD.ThisData.Checked = iCheckIndex;
            bNode.StateImageIndex = iCheckIndex;
            cSTPjsData.bSTDataSaved = false;
        }

        /// <summary>
        /// Pushes model states into the tree, but only for projects whose ThisPJ has both CanLogin
        /// and CanEdit set; other projects keep their node indices. Group buildings, BuildingID 1
        /// or 2, have their state recomputed from their sub-layers, and the points under each
        /// sub-layer and each flat building are refreshed. Nodes[0] throws on an empty tree, so at
        /// least one root node is required.
        /// </summary>
        public void ReFreshStateImageIndex(TreeView ProjectTreeView)
        {
            Building CB;
            Building CSB;
            TreeNode cNodePJ;
            TreeNode cNodeCT;
            TreeNode cNodeSCT;
            int iNoTotal = 0; //检查图层总数
            int iNoChecked = 0; //检查选定图层数
            cNodePJ = ProjectTreeView.Nodes[0];
            while (cNodePJ != null)
            {
                TSTProject pTS = (TSTProject)cNodePJ.Tag;
                if ((pTS.ThisPJ.CanLogin) && (pTS.ThisPJ.CanEdit))
                {
                    cNodeCT = cNodePJ.FirstNode;
                    while (cNodeCT != null)
                    { //刷新每个图层状态
                        CB = (Building)cNodeCT.Tag;
                        cNodeCT.StateImageIndex = CB.ThisData.Checked;
                        if (CB.ThisData.BuildingID == 1 || CB.ThisData.BuildingID == 2)
                        {//刷新图层分组状态
                            // The counters are declared outside the loops, so they are reset for
                            // each group.
                            iNoTotal = 0;
                            iNoChecked = 0;
                            cNodeSCT = cNodeCT.FirstNode;
                            while (cNodeSCT != null)
                            {//刷新土层
                                CSB = (Building)cNodeSCT.Tag;
                                cNodeSCT.StateImageIndex = CSB.ThisData.Checked;   //图层颜色
                                ReFreshBuildingStateImageIndex(cNodeSCT); //点数据颜色
                                if (CSB.ThisData.Checked != 5) iNoChecked++;
                                iNoTotal++;
                                cNodeSCT = cNodeSCT.NextNode;
                            }
                            // This group rule counts a sub-layer as checked whenever it is not at
                            // 5, so a sub-layer at 6 counts. Example: sub-layers 7 and 6 give 2
                            // checked out of 2, so the group becomes 7. Sub-layers 5 and 7 give 1
                            // out of 2, so it becomes 6. An empty group has 0 checked and becomes
                            // 5.
                            CB.ThisData.Checked = 6;
                            if (iNoChecked == 0) CB.ThisData.Checked = 5;
                            else if (iNoChecked == iNoTotal) CB.ThisData.Checked = 7;
                            cNodeCT.StateImageIndex = CB.ThisData.Checked;
                        }
                        else
                        {
                            cNodeCT.StateImageIndex = CB.ThisData.Checked;
                            ReFreshBuildingStateImageIndex(cNodeCT);
                        }
                        cNodeCT = cNodeCT.NextNode;
                    }
                }
                cNodePJ = cNodePJ.NextNode;
            }
        }

        /// <summary>
        /// Copies each point's Checked into its node; a building with no child nodes is left
        /// unchanged.
        /// </summary>
        public void ReFreshBuildingStateImageIndex(TreeNode NodeB)
        {
            TreeNode cNodeSP;
            SettlementPoints pSP;
            cNodeSP = NodeB.FirstNode;
            while (cNodeSP != null)
            {
                pSP = (SettlementPoints)cNodeSP.Tag;
                cNodeSP.StateImageIndex = pSP.ThisData.Checked;
                cNodeSP = cNodeSP.NextNode;
            }
        }

        /// <summary>
        /// Copies every node's StateImageIndex back into its model object, for all projects
        /// regardless of CanLogin or CanEdit. Groups with BuildingID 1 or 2 are walked one level
        /// deeper, so their sub-layers and those sub-layers' points are copied too. Other buildings
        /// copy their points directly. At least one root node is required.
        /// </summary>
        public void RestoreStateImageIndex(TreeView ProjectTreeView)
        {
            Building CB;
            Building CSB;
            TreeNode cNodePJ;
            TreeNode cNodeCT;
            TreeNode cNodeSCT;
            cNodePJ = ProjectTreeView.Nodes[0];
            while (cNodePJ != null)
            {
                cNodeCT = cNodePJ.FirstNode;
                while (cNodeCT != null)
                {
                    CB = (Building)cNodeCT.Tag;
                    CB.ThisData.Checked = cNodeCT.StateImageIndex; //恢复图层状态
                    if (CB.ThisData.BuildingID == 1 || CB.ThisData.BuildingID == 2)
                    {//恢复图层状态
                        cNodeSCT = cNodeCT.FirstNode;
                        while (cNodeSCT != null)
                        {//恢复土层
                            CSB = (Building)cNodeSCT.Tag;
                            CSB.ThisData.Checked = cNodeSCT.StateImageIndex;
                            RestoreBuildingStateImageIndex(cNodeSCT);
                            cNodeSCT = cNodeSCT.NextNode;
                        }
                    }
                    else RestoreBuildingStateImageIndex(cNodeCT);
                    cNodeCT = cNodeCT.NextNode;
                }
                cNodePJ = cNodePJ.NextNode;
            }
        }

        public void RestoreBuildingStateImageIndex(TreeNode NodeB)
        { //saveas the treeview's state flag to building's statusflag 注意后面的保存 状态必须是Check
            TreeNode cNodeSP;
            SettlementPoints pSP;
            cNodeSP = NodeB.FirstNode;
            while (cNodeSP != null)
            {
                pSP = (SettlementPoints)cNodeSP.Tag;
                pSP.ThisData.Checked = cNodeSP.StateImageIndex;
                cNodeSP = cNodeSP.NextNode;
            }
        }

        /// <summary>
        /// Fills the combo from a text file beside the executable, one item per line. If the file
        /// is missing or gives no items and sDefaultString is not empty, that default becomes the
        /// only item and is saved at once, so the file exists afterwards. The first item is
        /// selected whenever there is one. With an empty default and no stored items, the combo
        /// stays empty with no selection.
        /// </summary>
        public void SetUnitName(ComboBox CmBoxUnit, string sFileName, string sDefaultString)
        {
            string strFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + sFileName;
            CmBoxUnit.Items.Clear();
            if (File.Exists(strFileName))
            {
                // The RichTextBox is used only to split the text into Lines, and it is disposed
                // once the lines have been read.
                RichTextBox rtb = new RichTextBox();
                rtb.Text = File.ReadAllText(strFileName);
                // The last line is skipped on purpose. SaveUnitName ends every item with "\n", so
                // the text always ends in an empty line. For example, saving "a" and "b" writes
                // "a\nb\n", which reads back as a, b and an empty line, giving 2 items.
                for (int i = 0; i < rtb.Lines.Length - 1; i++)
                    CmBoxUnit.Items.Add(rtb.Lines[i].ToString());
                rtb.Dispose();
            }
            if (CmBoxUnit.Items.Count < 1 && sDefaultString != "")
            {
                CmBoxUnit.Items.Add(sDefaultString);
                SaveUnitName(CmBoxUnit, sFileName);
            }
            if (CmBoxUnit.Items.Count > 0) CmBoxUnit.SelectedIndex = 0;
        }

        /// <summary>
        /// Overwrites the file beside the executable with each combo item followed by "\n", the
        /// layout that SetUnitName expects when it drops the last line. A combo with no items
        /// writes an empty file.
        /// </summary>
        public void SaveUnitName(ComboBox CmBoxUnit, string sFileName)
        {
            string strFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + sFileName;
            RichTextBox rtb = new RichTextBox();
            for (int i = 0; i < CmBoxUnit.Items.Count; i++)
                rtb.AppendText(CmBoxUnit.Items[i].ToString() + "\n");
            File.WriteAllText(strFileName, rtb.Text);
            rtb.Dispose();
        }

        /// <summary>
        /// Returns a new RichTextBox holding Txjc_DB.ini as plain text, or an empty one when the
        /// file is absent. The caller owns the control and must dispose of it.
        /// </summary>
        public RichTextBox GetTxDB_IniData()
        {
            RichTextBox rtb = new RichTextBox();
            string strFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\Txjc_DB.ini";
            if (File.Exists(strFileName)) rtb.LoadFile(strFileName, RichTextBoxStreamType.PlainText);
            return rtb;
        }

        /// <summary>
        /// Writes the control's text to Txjc_DB.ini beside the executable as plain text, replacing
        /// any existing file.
        /// </summary>
        public void SaveTxDB_IniData(RichTextBox rtb)
        {
            string strFileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\Txjc_DB.ini";
            rtb.SaveFile(strFileName, RichTextBoxStreamType.PlainText);
        }

        /// <summary>
        /// Walks the building's point list from SNext along Next and counts the points whose
        /// Checked is 7. An empty list gives 0. It reads the model, not the tree.
        /// </summary>
        public int GetPointsNumOfABuilding(Building cB)//获取一个图层选定点的数目
        {
            int iNo = 0;
            SettlementPoints cTSP = cB.SNext;
            while (cTSP != null)
            {
                if (cTSP.ThisData.Checked == 7) iNo++;
                cTSP = cTSP.Next;
            }
            return iNo;
        }

        /// <summary>
        /// Reinitialises report config slot iItem - 11 on every project, building and sub-layer
        /// reachable from the tree. iItem 11 maps to slot 0, so iItem must be at least 11. Groups
        /// with BuildingID 1 or 2 also get a new merged date list built from their sub-layers.
        /// </summary>
        public void ResetAllReportCfg(TreeView treeview, int iItem)
        {//重设树与工程 结构报表配置数据
            Building cTCB;
            TSTProject cPjs;
            TreeNode cNodePJ;
            TreeNode cNodeB;
            TreeNode cNodeS;
            cNodePJ = treeview.Nodes[0];
            while (cNodePJ != null)
            {
                cPjs = (TSTProject)cNodePJ.Tag;
                cPjs.cReportCfgs[iItem - 11].InitCfgData();
                cNodeB = cNodePJ.FirstNode;
                while (cNodeB != null)
                {
                    cTCB = (Building)cNodeB.Tag;
                    cTCB.cReportCfgs[iItem - 11].InitCfgData();
                    if (cTCB.ThisData.BuildingID == 1 || cTCB.ThisData.BuildingID == 2)
                    {
                        // This must run before cTCB is reused for the sub-layers below, so that
                        // the merged list is stored on the group and not on a sub-layer.
                        cTCB.BuildingTimesDate = ReportGetTimesDateOfBuildingsByID(cNodeB);
                        cNodeS = cNodeB.FirstNode;
                        while (cNodeS != null)
                        {
                            cTCB = (Building)cNodeS.Tag;
                            cTCB.cReportCfgs[iItem - 11].InitCfgData();
                            cNodeS = cNodeS.NextNode;
                        }
                    }
                    cNodeB = cNodeB.NextNode;
                }
                cNodePJ = cNodePJ.NextNode;
            }
        }

        /// <summary>
        /// Builds a new date list for a group from the children whose node is not at 5. A head
        /// entry with ymdhm 0 is passed to AddToTimesDate with each child's list, starting after
        /// that list's own head via .Next. The entries after the head are then numbered from 1, and
        /// the head's TimesN is set one past the last number. Example: three entries get 1, 2 and
        /// 3, and the head gets 4; with no entries the head keeps 1. Each child that is included
        /// needs a non-null BuildingTimesDate.
        /// </summary>
        public TTimesDate ReportGetTimesDateOfBuildingsByID(TreeNode NodeB)
        {//工程 结构需要 统一测次时间
            int iTimes;
            TTimesDate cTD;
            TTimesDate clTD = new TTimesDate();
            clTD.ThisTD.ymdhm = 0;
            clTD.Next = null;
            clTD.ThisTD.TimesN = 1;
            Building cTCB;
            TreeNode cNodeB = NodeB.FirstNode;
            while (cNodeB != null)
            {
                if (cNodeB.StateImageIndex != 5)
                {
                    cTCB = (Building)cNodeB.Tag;
                    AddToTimesDate(clTD, cTCB.BuildingTimesDate.Next);
                }
                cNodeB = cNodeB.NextNode;
            }
            iTimes = 1;
            cTD = clTD.Next;
            while (cTD != null)
            {
                cTD.ThisTD.TimesN = iTimes;
                iTimes++;
                cTD = cTD.Next;
            }
            clTD.ThisTD.TimesN = iTimes;
            return clTD;
        }

        /// <summary>
        /// Applies the same merge and numbering as ReportGetTimesDateOfBuildingsByID to the
        /// buildings directly under a project node, again skipping those whose node is at 5.
        /// </summary>
        public TTimesDate ReportGetTimesDateOfProjectsByID(TreeNode NodeP)
        {//工程 结构需要 统一测次时间
            int iTimes;
            TTimesDate cTD;
            TTimesDate clTD = new TTimesDate();
            clTD.ThisTD.ymdhm = 0;
            clTD.Next = null;
            clTD.ThisTD.TimesN = 1;
            Building cTCB;
            TreeNode cNodeB = NodeP.FirstNode;
            while (cNodeB != null)
            {
                if (cNodeB.StateImageIndex != 5)
                {
                    cTCB = (Building)cNodeB.Tag;
                    AddToTimesDate(clTD, cTCB.BuildingTimesDate.Next);
                }
                cNodeB = cNodeB.NextNode;
            }
            iTimes = 1;
            cTD = clTD.Next;
            while (cTD != null)
            {
                cTD.ThisTD.TimesN = iTimes;
                iTimes++;
                cTD = cTD.Next;
            }
            clTD.ThisTD.TimesN = iTimes;
            return clTD;
        }

        /// <summary>
        /// Drops the date lists of group buildings only, those with BuildingID 1 or 2. Code that
        /// reads .Next on a group's list, such as the merges above or TestSt10Timex, needs the list
        /// rebuilt before it runs.
        /// </summary>
        public void ResetBuildingsNode(TreeView treeview)
        {//重设图层 结构的测频表
            Building cTCB;
            TreeNode cNodePJ;
            TreeNode cNodeB;
            cNodePJ = treeview.Nodes[0];
            while (cNodePJ != null)
            {
                cNodeB = cNodePJ.FirstNode;
                while (cNodeB != null)
                {
                    cTCB = (Building)cNodeB.Tag;
                    if (cTCB.ThisData.BuildingID == 1 || cTCB.ThisData.BuildingID == 2)
                    {
                        cTCB.BuildingTimesDate = null;
                    }
                    cNodeB = cNodeB.NextNode;
                }
                cNodePJ = cNodePJ.NextNode;
            }
        }

        /// <summary>
        /// Finds the first table, in document order, whose top-left cell holds sMark before any
        /// '$'. The marker cell is cleared, and the text between the first and second '$', if there
        /// is any, becomes the cell's new content. Example: "MARK$Title" followed by Word's
        /// end-of-cell \r\a splits into "MARK" and "Title\r\a"; the two control characters become
        /// spaces and are trimmed, leaving "Title". Returns null if no table matches. Word numbers
        /// tables from 1.
        /// </summary>
        public Word.Table GetDocumentTable(Word._Document cDoc, string sMark)
        {
            Word.Table tTable = null;
            string strCellMark;
            string[] SplitCell;
            for (int iTable = 1; iTable <= cDoc.Tables.Count; iTable++)
            {
                tTable = cDoc.Tables[iTable];
                strCellMark = tTable.Cell(1, 1).Range.Text.Trim();
                // Tables whose first cell trims to an empty string are skipped.
                if (!string.IsNullOrEmpty(strCellMark))
                {
                    SplitCell = strCellMark.Split('$');
                    if (SplitCell[0].Trim() == sMark)
                    {
                        tTable.Cell(1, 1).Range.Text = "";
                        if (SplitCell.Length > 1)
                        {
                            strCellMark = SplitCell[1];
                            strCellMark = strCellMark.Replace('\r', Convert.ToChar(" "));
                            strCellMark = strCellMark.Replace('\a', Convert.ToChar(" "));
                            tTable.Cell(1, 1).Range.Text = strCellMark.Trim();
                        }
                        return tTable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds map settings for one building from its report config slot RpID - 11. The From and
        /// To survey times go into five-entry arrays in year, month, day, hour, minute order,
        /// together with their TimesN. The start and end counts and the to-the-end flag come from
        /// the same slot, and the settlement and speed units and decimals come from cRpCfg.
        /// </summary>
        public TMapOfBuilding GetAMapOfBuilding(TSTProject cPjs, Building cTCB, SysCfgRP cRpCfg, int iMapType)
        {
            TMapOfBuilding cMap = new TMapOfBuilding();
            cMap.CurveMapCfg = new TCurveMapCfg(iMapType, cTCB.ThisData.BuildingID);
            cMap.pProject = cPjs;
            cMap.pBuilding = cTCB;
            cMap.iMapType = iMapType;
            cMap.iStartHDay[0] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Year;
            cMap.iStartHDay[1] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Month;
            cMap.iStartHDay[2] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Day;
            cMap.iStartHDay[3] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.cHour;
            cMap.iStartHDay[4] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.cMinute;
            cMap.iStartHTimes = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.TimesN;
            cMap.iToDay[0] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Year;
            cMap.iToDay[1] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Month;
            cMap.iToDay[2] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Day;
            cMap.iToDay[3] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cHour;
            cMap.iToDay[4] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cMinute; ;
            cMap.iToTimes = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.TimesN;
            cMap.CurveMapCfg.ThisCfg.m_cPointType = 0;
            cMap.CurveMapCfg.ThisCfg.m_iNoStartCase = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoFromTimes;
            cMap.CurveMapCfg.ThisCfg.m_iNoStartDays = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoFromDays;
            cMap.CurveMapCfg.ThisCfg.m_bToTheEnd = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].bToLastTime;
            cMap.CurveMapCfg.ThisCfg.m_iNoEndCase = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoToTimes;
            cMap.CurveMapCfg.ThisCfg.m_iNoEndDays = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoToDays;
            cMap.CurveMapCfg.ThisCfg.m_iHUnit = cRpCfg.ThisCfg.m_iRpSettleUnit;
            cMap.CurveMapCfg.ThisCfg.m_iHDot = cRpCfg.ThisCfg.m_iRpSettleDot;
            cMap.CurveMapCfg.ThisCfg.m_iSpeedUnit = cRpCfg.ThisCfg.m_iRpSpeedUnit;
            cMap.CurveMapCfg.ThisCfg.m_iSpeedDot = cRpCfg.ThisCfg.m_iRpSpeedDot;
            return cMap;
        }

        /// <summary>
        /// Works like GetAMapOfBuilding, but the map covers only the last interval. The start is
        /// the entry in the building's date list whose TimesN is one less than the configured end.
        /// Example: an end TimesN of 5 picks the entry numbered 4 as the start and keeps 5 as the
        /// end. The start and end counts are zeroed and the to-the-end flag is cleared.
        /// </summary>
        public TMapOfBuilding GetAMapOfBuildingForLast(TSTProject cPjs, Building cTCB, SysCfgRP cRpCfg, int iMapType)
        {
            TMapOfBuilding cMap = new TMapOfBuilding();
            cMap.CurveMapCfg = new TCurveMapCfg(iMapType, cTCB.ThisData.BuildingID);
            cMap.pProject = cPjs;
            cMap.pBuilding = cTCB;
            cMap.iMapType = iMapType;
            TTimesDate cTD = cTCB.BuildingTimesDate;
            while (cTD != null)
            {
                if (cTD.ThisTD.TimesN == cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.TimesN - 1)
                {
                    break;
                }
                cTD = cTD.Next;
            }
            // When no entry matches, or the match is the list head itself, a clone of the end time
            // is used as the start.
            if (cTD == null || cTD == cTCB.BuildingTimesDate) cTD = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.Clone();
            cMap.iStartHDay[0] = cTD.ThisTD.Year;
            cMap.iStartHDay[1] = cTD.ThisTD.Month;
            cMap.iStartHDay[2] = cTD.ThisTD.Day;
            cMap.iStartHDay[3] = cTD.ThisTD.cHour;
            cMap.iStartHDay[4] = cTD.ThisTD.cMinute;
            cMap.iStartHTimes = cTD.ThisTD.TimesN;
            cMap.iToDay[0] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Year;
            cMap.iToDay[1] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Month;
            cMap.iToDay[2] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Day;
            cMap.iToDay[3] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cHour;
            cMap.iToDay[4] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cMinute;
            cMap.iToTimes = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.TimesN;
            cMap.CurveMapCfg.ThisCfg.m_cPointType = 0;
            cMap.CurveMapCfg.ThisCfg.m_iNoStartCase = 0; //last times case
            cMap.CurveMapCfg.ThisCfg.m_iNoStartDays = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoFromDays;
            cMap.CurveMapCfg.ThisCfg.m_bToTheEnd = false;
            cMap.CurveMapCfg.ThisCfg.m_iNoEndCase = 0; //last times case
            cMap.CurveMapCfg.ThisCfg.m_iNoEndDays = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].iNoToDays;
            cMap.CurveMapCfg.ThisCfg.m_iHUnit = cRpCfg.ThisCfg.m_iRpSettleUnit;
            cMap.CurveMapCfg.ThisCfg.m_iHDot = cRpCfg.ThisCfg.m_iRpSettleDot;
            cMap.CurveMapCfg.ThisCfg.m_iSpeedUnit = cRpCfg.ThisCfg.m_iRpSpeedUnit;
            cMap.CurveMapCfg.ThisCfg.m_iSpeedDot = cRpCfg.ThisCfg.m_iRpSpeedDot;
            return cMap;
        }

        /// <summary>
        /// Copies the same From and To time fields as GetAMapOfBuilding into a TMapParameters, with
        /// a line map config built from iMapType and iDataID. TimesDate refers to the building's
        /// own date list, head included, and not to a new list.
        /// </summary>
        public TMapParameters GetAMapParameters(Building cTCB, SysCfgRP cRpCfg, int iMapType, int iDataID)
        {
            TMapParameters cPar = new TMapParameters();
            cPar.LineMapCfg = new TLineMapCfg(iMapType, iDataID);
            cPar.TimesDate = cTCB.BuildingTimesDate;
            cPar.iStartHDay[0] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Year;
            cPar.iStartHDay[1] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Month;
            cPar.iStartHDay[2] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.Day;
            cPar.iStartHDay[3] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.cHour;
            cPar.iStartHDay[4] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.cMinute;
            cPar.iStartHTimes = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].FromTimes.ThisTD.TimesN;
            cPar.iToDay[0] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Year;
            cPar.iToDay[1] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Month;
            cPar.iToDay[2] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.Day;
            cPar.iToDay[3] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cHour;
            cPar.iToDay[4] = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.cMinute;
            cPar.iToTimes = cTCB.cReportCfgs[cRpCfg.ThisCfg.RpID - 11].ToTimes.ThisTD.TimesN;
            return cPar;
        }

        public TErrorsPairs DeleteErrorsPairs(TErrorsPairs ErrorsPairs)
        {
            if (ErrorsPairs == null) return null;
            return null;
        }

        /// <summary>
        /// Returns a new pair list whose first node is an empty head with P1 and P2 null, so
        /// readers start from its Next. When bIqBOnlyInquaryInputedPointPair is set, each stored
        /// pair in B.ENext is matched to points by name. A pair is kept only if both names are
        /// found and either bAllPoints is set or both points are at 7. Otherwise every two-point
        /// combination is listed in point-list order.
        /// </summary>
        public TErrorsPairs GetOneBuildingsErrorPairs(Building B, TErrorsPairs ErrorsPairs, bool bAllPoints, bool bIqBOnlyInquaryInputedPointPair)
        {
            ErrorsPairs = DeleteErrorsPairs(ErrorsPairs);
            ErrorsPairs = new TErrorsPairs();
            SettlementPoints cSP1, cSP2;
            TErrorsPairs cNP = ErrorsPairs;
            cNP.P1 = null; cNP.P2 = null; cNP.Next = null;
            TErrorPairs cE;
            int iCnt = 0;
            if (bIqBOnlyInquaryInputedPointPair)
            {
                cE = B.ENext;
                while (cE != null)
                {
                    // CompareBytes returning 0 counts as a name match, and the first matching
                    // point wins. A name that is not found leaves the cursor null, and the stored
                    // pair is dropped.
                    cSP1 = B.SNext;
                    while (cSP1 != null)
                    {
                        if (CompareBytes(cSP1.ThisData.PointsName1, cE.ThisPair.Point1) == 0)
                        {
                            break;
                        }
                        cSP1 = cSP1.Next;
                    }
                    cSP2 = B.SNext;
                    while (cSP2 != null)
                    {
                        if (CompareBytes(cSP2.ThisData.PointsName1, cE.ThisPair.Point2) == 0)
                        {
                            break;
                        }
                        cSP2 = cSP2.Next;
                    }
                    if (cSP1 != null && cSP2 != null)
                        if (bAllPoints || ((cSP1.ThisData.Checked == 7) && (cSP2.ThisData.Checked == 7)))
                        {
                            cNP.Next = new TErrorsPairs();
                            cNP = cNP.Next;
                            cNP.P1 = cSP1;
                            cNP.P2 = cSP2;
                            cNP.Next = null;
                            cSP2 = cSP2.Next;
                        }
                    cE = cE.Next;
                }
            }
            else
            {
                cSP1 = B.SNext;
                while (cSP1 != null)
                {
                    if (bAllPoints || cSP1.ThisData.Checked == 7)
                    {
                        cSP2 = cSP1.Next;
                        while (cSP2 != null)
                        {
                            if (bAllPoints || cSP2.ThisData.Checked == 7)
                            {
                                cNP.Next = new TErrorsPairs();
                                cNP = cNP.Next;
                                cNP.P1 = cSP1;
                                cNP.P2 = cSP2;
                                cNP.Next = null;
                                iCnt++;
                                // Only the combination mode has a cap: once the 1001st pair is
                                // added, the user is told and the partial list is returned.
                                // Example: 45 checked points give 45 × 44 / 2 = 990 pairs and all
                                // are listed, while 46 would give 1035 and stop at 1001.
                                if (iCnt > 1000)
                                {
                                    MessageBox.Show("组合的点对太多(>1000),请分批处理. ");
                                    return ErrorsPairs;
                                }
                            }
                            cSP2 = cSP2.Next;
                        }
                    }
                    cSP1 = cSP1.Next;
                }
            }
            return ErrorsPairs;
        }

        /// <summary>
        /// Looks among the siblings of cFromNode for a building with this ID, or with ID 0. The
        /// building returned, if at ID 0, is taken over by having iBuildingID written into it.
        /// </summary>
        public TreeNode GetBuildingNode(TreeNode cFromNode, int iBuildingID)
        {
            // cFromNode must have a parent node, because its siblings are the candidates.
            TreeNode cPNode = cFromNode.Parent;
            TreeNode cNodeB;
            cNodeB = cPNode.FirstNode;
            while (cNodeB != null)
            {
                TreeNode cNode, cBN;
                Building cB = (Building)cNodeB.Tag;
                // A candidate qualifies if any child text of cFromNode equals any child text of
                // the candidate. cFromNode is itself among the siblings scanned, so it can be
                // returned when its own ID qualifies and it has children.
                if ((cB.ThisData.BuildingID == iBuildingID) || (cB.ThisData.BuildingID == 0))
                {
                    cNode = cFromNode.FirstNode;
                    while (cNode != null)
                    {
                        cBN = cNodeB.FirstNode;
                        while (cBN != null)
                        {
                            if (cNode.Text == cBN.Text)
                            {
                                cB.ThisData.BuildingID = iBuildingID;
                                return cNodeB;
                            }
                            cBN = cBN.NextNode;
                        }
                        cNode = cNode.NextNode;
                    }
                }
                cNodeB = cNodeB.NextNode;
            }
            // The loop ends only when cNodeB is null, so when nothing matches the method returns
            // null.
            return cNodeB;
        }

        /// <summary>
        /// Returns true as soon as any building of any project in the model lists has NextLayers,
        /// the condition on which TreeNodeSelected chooses the three-level layout. An empty model
        /// gives false.
        /// </summary>
        public bool TestSt5x(TSettlementData cSTPjsData)
        {
            TSTProject cPt;
            Building cBd;
            cPt = cSTPjsData.PNext;
            while (cPt != null)
            {
                cBd = cPt.BNext;
                while (cBd != null)
                {
                    if (cBd.NextLayers != null) return true;
                    cBd = cBd.BNext;
                }
                cPt = cPt.PNext;
            }
            return false;
        }

        /// <summary>
        /// Returns true if any entry from TD onward has a non-zero hour or minute. A null TD, or a
        /// list whose times are all 00:00, gives false. Callers pass .Next so that a list head is
        /// skipped.
        /// </summary>
        public bool TestSt10TD(TTimesDate TD)
        {
            while (TD != null)
            {
                if (TD.ThisTD.cHour != 0 || TD.ThisTD.cMinute != 0)
                    return true;
                TD = TD.Next;
            }
            return false;
        }

        /// <summary>
        /// Searches the model for any time of day other than 00:00. In nested buildings, a
        /// sub-layer with BuildingID 14 is checked record by record along each point's PNext list.
        /// Other sub-layers and flat buildings are checked through their date lists, which must not
        /// be null. The search returns at the first hit.
        /// </summary>
        public bool TestSt10Timex(TSettlementData cSTPjsData)
        {
            TSTProject cPt;
            Building cBd;
            Building cNB;
            SettlementPoints cSP;
            PointsData cPD;
            cPt = cSTPjsData.PNext;
            while (cPt != null)
            {
                cBd = cPt.BNext;
                while (cBd != null)
                {
                    if (cBd.NextLayers != null)
                    {
                        cNB = cBd.NextLayers;
                        while (cNB != null)
                        {
                            if (cNB.ThisData.BuildingID == 14)
                            {
                                cSP = cNB.SNext;
                                while (cSP != null)
                                {
                                    cPD = cSP.PNext;
                                    while (cPD != null)
                                    {
                                        if (cPD.ThisData.cHour != 0 || cPD.ThisData.cMinute != 0) return true;
                                        cPD = cPD.Next;
                                    }
                                    cSP = cSP.Next;
                                }
                            }
                            else if (TestSt10TD(cNB.BuildingTimesDate.Next)) return true;
                            cNB = cNB.BNext;
                        }
                    }
                    else
                    {
                        if (TestSt10TD(cBd.BuildingTimesDate.Next)) return true;
                    }
                    cBd = cBd.BNext;
                }
                cPt = cPt.PNext;
            }
            return false;
        }

        /// <summary>
        /// Sets the save filter for file format iVer. Versions 10 and 5 list their own extension
        /// first and the older ones after it, so the first filter, the newest format, is the one
        /// preselected. Version 4 and any unknown value offer only pjs4x. DefaultExt is given
        /// without a dot.
        /// </summary>
        public void SetSaveAsFileDialog(SaveFileDialog sfd, int iVer)
        {
            sfd.DefaultExt = "";
            switch (iVer)
            {
                case 4:
                default:
                    sfd.Filter = "沉降分析(*.pjs4x)|*.pjs4x";
                    sfd.DefaultExt = "pjs4x";
                    break;
                case 5:
                    sfd.Filter = "变形分析(*.pjs5x)|*.pjs5x|沉降分析(*.pjs4x)|*.pjs4x";
                    sfd.DefaultExt = "pjs5x";
                    break;
                case 10:
                    sfd.Filter = "变形分析(*.pjs10)|*.pjs10|变形分析(*.pjs5x)|*.pjs5x|沉降分析(*.pjs4x)|*.pjs4x";
                    sfd.DefaultExt = "pjs10";
                    break;
            }
        }

        /// <summary>
        /// Applies the same version rule to the open dialog, which also offers older extensions.
        /// Each filter list ends with one entry that joins all its patterns with ';', so every
        /// supported file can be shown at once.
        /// </summary>
        public void SetOpenFileDialog(OpenFileDialog ofd, int iVer)
        {
            switch (iVer)
            {
                case 4:
                default:
                    ofd.Filter = "沉降分析(*.pjs4x)|*.pjs4x|沉降分析(*.pjs)|*.pjs|沉降分析(*.pjs4x,*.pjs)|*.pjs4x;*.pjs";
                    ofd.DefaultExt = "pjs4x";
                    break;
                case 5:
                    ofd.Filter = "变形分析(*.pjs5x)|*.pjs5x|变形分析(*.pjs5)|*.pjs5|沉降分析(*.pjs4x)|*.pjs4x|沉降分析(*.pjs)|*.pjs|沉降或变形分析(*.pjs5x,*.pjs5,*.pjs4x,*.pjs)|*.pjs5x;*.pjs5;*.pjs4x;*.pjs";
                    ofd.DefaultExt = "pjs5x";
                    break;
                case 10:
                    ofd.Filter = "变形分析(*.pjs10)|*.pjs10|变形分析(*.pjs5x)|*.pjs5x|变形分析(*.pjs5)|*.pjs5|沉降分析(*.pjs4x)|*.pjs4x|沉降分析(*.pjs)|*.pjs|沉降或变形分析(*.pjs10,*.pjs5x,*.pjs5,*.pjs4x,*.pjs)|*.pjs10;*.pjs5x;*.pjs5;*.pjs4x;*.pjs";
                    ofd.DefaultExt = "pjs10";
                    break;
            }
        }

    }
}

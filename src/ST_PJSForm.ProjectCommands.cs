/*
 * Edits the data held in m_cSTPjsData, a chain of projects, each with a chain of buildings, their
 * layers and measurement points, and keeps ProjectTreeView in step with it. Menu handlers change
 * these linked lists, update the stored count fields, call the m_cFun helpers to build or adjust
 * tree nodes, and clear bSTDataSaved so that AskToSave will prompt later. Saving walks the same
 * chains and serializes records in a fixed nested order, recounting each count first because the
 * counts tell the reader how many records follow. Most edits first call GetEditProject, which
 * reports and refuses when no editable project is current. New observations are placed by time
 * between existing periods, and RecountPeriods then refreshes period numbers, days and counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Settlement10x
{
    // 工程树的编辑：新建、保存、增加、删除、选择测点，以及粘贴输入和装载工程数据
    public partial class ST_PJSForm : Form
    {
        #region 工程文件

        /// <summary>
        /// Starts a fresh document once AskToSave allows it: replaces the data, clears the file
        /// name and the tree, then adds one default project so the tree is not left empty.
        /// </summary>
        internal void 新工程NToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!AskToSave()) return;
            m_cSTPjsData = new TSettlementData(m_iVersion);
            m_cCurrentPjsName = "";
            ProjectTreeView.Nodes.Clear();
            AddAProject();
        }

        // 与退出时的提示相同；返回false表示取消
        internal bool AskToSave()
        {
            // A missing document or one already saved needs no prompt.
            if (m_cSTPjsData == null || m_cSTPjsData.bSTDataSaved) return true;
            switch (MessageBox.Show("工程文件:" + m_cCurrentPjsName + " 未保存,保存吗?", "保存信息",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1))
            {
                // Yes saves first and then lets the caller go on, and No goes on without saving;
                // Cancel or closing the box falls through to false.
                case DialogResult.Yes:
                    保存工程ToolStripMenuItem_Click(null, null);
                    return true;
                case DialogResult.No:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Saves in place only when the file name has an extension with a nonzero version number; a
        /// new project or an older-format file goes through Save As, so the user picks a file in a
        /// current format.
        /// </summary>
        internal void 保存工程ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_cSTPjsData == null) return;
            string sFile = m_cSTPjsData.STDataFileName;
            // 新工程和旧格式(*.pjs,*.pjs5)的工程都要另存为10x格式
            if (string.IsNullOrEmpty(sFile) || m_cFun.GetVersionNum(Path.GetExtension(sFile).ToLower(), ".") == 0)
                工程另存为ToolStripMenuItem_Click(null, null);
            else
                SaveProjectFile(sFile);
        }

        internal void 工程另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_cSTPjsData == null) return;
            SaveFileDialog sfd = new SaveFileDialog();
            // SetSaveAsFileDialog sets up the dialog for m_iVersion; a cancelled dialog saves
            // nothing.
            m_cFun.SetSaveAsFileDialog(sfd, m_iVersion);
            if (sfd.ShowDialog() == DialogResult.OK) SaveProjectFile(sfd.FileName);
        }

        // 按 TFunctions.LoadProjectDataVer10x 读入的顺序写工程文件，文件的扩展名决定版本标记
        internal bool SaveProjectFile(string sFile)
        {
            // The format is chosen by the target extension. With m_iVersion 10, an extension
            // giving 0 or 12 yields iVer 10 and the extension is replaced by m_sVersion[10]; an
            // extension giving 5 keeps 5, and the file is written with that version mark.
            int iVer = m_cFun.GetVersionNum(Path.GetExtension(sFile).ToLower(), ".");
            if (iVer == 0 || iVer > m_iVersion)
            {
                iVer = m_iVersion;
                sFile = Path.ChangeExtension(sFile, m_cFun.m_sVersion[iVer]);
            }
            // These format checks run before the file is opened, so a rejected older format leaves
            // any file already on disk untouched.
            if (iVer < 5 && m_cFun.TestSt5x(m_cSTPjsData))
            {
                MessageBox.Show("工程中有基坑或分层的建筑物,不能保存为 " + m_cFun.m_sVersion[iVer] + " 格式。");
                return false;
            }
            if (iVer < 10 && m_cFun.TestSt10Timex(m_cSTPjsData))
            {
                MessageBox.Show("工程中有时、分的观测时间,只有 ST 10x 以上版本才可以保存。");
                return false;
            }

            Stream stream = null;
            try
            {
                IFormatter fmt = new BinaryFormatter();
                // ProjectNumber is recounted from the chain just before the header is written,
                // because the reading side uses it to know how many project records follow.
                m_cSTPjsData.ThisData.ProjectNumber = 0;
                for (TSTProject p = m_cSTPjsData.PNext; p != null; p = p.PNext) m_cSTPjsData.ThisData.ProjectNumber++;
                // The header's VersionMark bytes get the version string of the chosen iVer, not of
                // m_iVersion.
                m_cFun.CopyStringToBytes(m_cFun.m_sVersion[iVer], m_cSTPjsData.ThisData.VersionMark);
                // FileMode.Create truncates an existing file, so the whole document is always
                // rewritten.
                stream = new FileStream(sFile, FileMode.Create, FileAccess.Write);
                fmt.Serialize(stream, m_cSTPjsData.ThisData);
                for (TSTProject p = m_cSTPjsData.PNext; p != null; p = p.PNext)
                {
                    // Per project the order is: project record with its recounted building count,
                    // configuration via SaveProjectsCFG, then each building followed at once by
                    // its own layers.
                    p.ThisPJ.BuildingsNumber = 0;
                    for (Building b = p.BNext; b != null; b = b.BNext) p.ThisPJ.BuildingsNumber++;
                    fmt.Serialize(stream, p.ThisPJ);
                    m_cFun.SaveProjectsCFG(p, fmt, stream);
                    for (Building b = p.BNext; b != null; b = b.BNext)
                    {
                        // NextLayersNum is counted before SaveABuilding writes the building
                        // record, so it matches the layer records written right after it.
                        b.ThisData.NextLayersNum = 0;
                        for (Building l = b.NextLayers; l != null; l = l.BNext) b.ThisData.NextLayersNum++;
                        SaveABuilding(stream, fmt, b);
                        for (Building l = b.NextLayers; l != null; l = l.BNext) SaveABuilding(stream, fmt, l);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the user sees the message and false is returned; the remembered
                // file name and the saved flag stay unchanged, and finally closes the stream in
                // both cases.
                MessageBox.Show("工程文件操作错误。" + ex.Message);
                return false;
            }
            finally
            {
                if (stream != null) stream.Close();
            }
            // Only a complete write updates the file name (including an extension changed above)
            // and marks the data as saved.
            m_cSTPjsData.STDataFileName = m_cCurrentPjsName = sFile;
            m_cSTPjsData.bSTDataSaved = true;
            return true;
        }

        // 建筑物数据，其后是 LoadABuilding100 读的测点(观测数据、分项数据)、沉降差点对、轮廓点和展开图序列
        void SaveABuilding(Stream strm, IFormatter fmt, Building cB)
        {
            // CountData and the three counts below make the building record agree with the lists
            // serialized after it.
            CountData(cB);
            cB.ThisData.ErrorPairsNumber = 0;
            for (TErrorPairs pE = cB.ENext; pE != null; pE = pE.Next) cB.ThisData.ErrorPairsNumber++;
            cB.ThisData.OutLinePointsNumber = 0;
            for (TOutLines pO = cB.ONext; pO != null; pO = pO.Next) cB.ThisData.OutLinePointsNumber++;
            cB.ThisData.ZKTNum = 0;
            for (ByteStrings512 pZ = cB.ZKTNext; pZ != null; pZ = pZ.Next) cB.ThisData.ZKTNum++;

            // The building record comes first, then each point record followed by its periods,
            // each period followed by its TCXData items.
            fmt.Serialize(strm, cB.ThisData);
            for (SettlementPoints pSP = cB.SNext; pSP != null; pSP = pSP.Next)
            {
                fmt.Serialize(strm, pSP.ThisData);
                for (PointsData pPD = pSP.PNext; pPD != null; pPD = pPD.Next)
                {
                    fmt.Serialize(strm, pPD.ThisData);
                    for (TCXData pCX = pPD.CXNext; pCX != null; pCX = pCX.Next) fmt.Serialize(strm, pCX.ThisData);
                }
            }
            // The remaining lists follow in fixed order: error pairs, outline points, then the ZKT
            // byte blocks; this order must match the reader.
            for (TErrorPairs pE = cB.ENext; pE != null; pE = pE.Next) fmt.Serialize(strm, pE.ThisPair);
            for (TOutLines pO = cB.ONext; pO != null; pO = pO.Next) fmt.Serialize(strm, pO.ThisData);
            for (ByteStrings512 pZ = cB.ZKTNext; pZ != null; pZ = pZ.Next) fmt.Serialize(strm, pZ.Bytes);
        }

        // 测点数、每点的观测次数和每期的分项数与链表一致
        void CountData(Building cB)
        {
            // Counts are rebuilt from zero at each level. Example: two points, the first with
            // three periods, one of which has two TCXData items, give PointsNumber 2,
            // MeasureNumber 3 on the first point and CXNum 2 on that period.
            cB.ThisData.PointsNumber = 0;
            for (SettlementPoints pSP = cB.SNext; pSP != null; pSP = pSP.Next)
            {
                cB.ThisData.PointsNumber++;
                pSP.ThisData.MeasureNumber = 0;
                for (PointsData pPD = pSP.PNext; pPD != null; pPD = pPD.Next)
                {
                    pSP.ThisData.MeasureNumber++;
                    pPD.ThisData.CXNum = 0;
                    for (TCXData pCX = pPD.CXNext; pCX != null; pCX = pCX.Next) pPD.ThisData.CXNum++;
                }
            }
        }

        // 把另一个工程文件中的工程加到打开的工程之后
        internal void LoadOtherPrjData_Click(object sender, EventArgs e)
        {
            if (m_cSTPjsData == null) return;
            OpenFileDialog ofd = new OpenFileDialog();
            // SetST10xOpenFileDialog sets up the dialog for m_iVersion; a cancelled dialog loads
            // nothing.
            m_cFun.SetST10xOpenFileDialog(ofd, m_iVersion);
            if (ofd.ShowDialog() == DialogResult.OK) LoadOtherPrjData(ofd.FileName);
        }

        internal void LoadOtherPrjData(string sFile)
        {
            // The file is read with m_iVersion; a file with no projects adds nothing and leaves
            // the saved flag as it was.
            TSettlementData cData = m_cFun.LoadProjectData(sFile, m_iVersion);
            if (cData.PNext == null) return;
            // AdjustProjectNodes 按名称对应工程与节点，同名的工程要先改名
            if (ProjectTreeView.Nodes.Count > 0)
                for (TSTProject p = cData.PNext; p != null; p = p.PNext)
                    m_cFun.CopyStringToBytes(m_cFun.GetANewNuiqeName(ProjectTreeView.Nodes[0], null, m_cFun.FromBytesToString(p.ThisPJ.ProjectName)), p.ThisPJ.ProjectName);
            // The whole incoming chain is linked after the last open project, and ProjectNumber
            // adds the count from the incoming header.
            TSTProject pLast = m_cSTPjsData.PNext;
            if (pLast == null) m_cSTPjsData.PNext = cData.PNext;
            else
            {
                while (pLast.PNext != null) pLast = pLast.PNext;
                pLast.PNext = cData.PNext;
            }
            m_cSTPjsData.ThisData.ProjectNumber += cData.ThisData.ProjectNumber;
            // An empty tree is built from the data and its selection becomes current; otherwise
            // project, building and point nodes are adjusted in that order.
            if (ProjectTreeView.Nodes.Count == 0)
            {
                m_cFun.BuildProjectsTree(ProjectTreeView, m_cSTPjsData, (int)CurveMapType.cmt_None);
                SetCurrentNode(ProjectTreeView.SelectedNode);
            }
            else
            {
                m_cFun.AdjustProjectNodes(m_cSTPjsData, ProjectTreeView);
                m_cFun.AdjustBuildingNodes(m_cSTPjsData, ProjectTreeView);
                m_cFun.AdjustPointsNodes(m_cSTPjsData, ProjectTreeView, "");
            }
            m_cSTPjsData.bSTDataSaved = false;
        }

        // 工程拆分(装载外部工程数据的逆操作)：每个工程按打开的文件的格式单独写成一个以工程名称命名的文件，打开的工程不变
        internal void ProjectDiv_Click(object sender, EventArgs e)
        {
            // Nothing happens without an open document or when the folder dialog is cancelled.
            if (m_cSTPjsData == null) return;
            FolderBrowserDialog fbd = new FolderBrowserDialog { Description = "选择存放拆分出的工程文件的文件夹" };
            if (fbd.ShowDialog() != DialogResult.OK) return;
            // cData and sName keep the open document and its name. Each pass swaps in a
            // one-project document, and finally restores the chain link, the document and the name
            // even if saving throws, so the open project ends as it began, including its saved
            // flag.
            TSettlementData cData = m_cSTPjsData;
            // The extension of the open file is reused so the split files get its format;
            // SaveProjectFile can still change it by its own version rules.
            string sName = m_cCurrentPjsName, sExt = Path.GetExtension(cData.STDataFileName);
            for (TSTProject p = cData.PNext, pNext; p != null; p = pNext)
            {
                pNext = p.PNext;
                p.PNext = null;             // SaveProjectFile 写整个工程链，这里是只有这一个工程的链
                m_cSTPjsData = new TSettlementData(m_iVersion) { PNext = p };
                // The file is named after the project; a project SaveProjectFile refuses is
                // reported there and the loop goes on with the next one.
                try { SaveProjectFile(Path.Combine(fbd.SelectedPath, m_cFun.FromBytesToString(p.ThisPJ.ProjectName) + sExt)); }
                finally { p.PNext = pNext; m_cSTPjsData = cData; m_cCurrentPjsName = sName; }
            }
        }

        // 当前工程使用另一个工程文件中第一个工程的配置参数
        internal void LoadConfigItem_Click(object sender, EventArgs e)
        {
            // GetEditProject has already shown its message when it returns null.
            TSTProject pj = GetEditProject();
            if (pj == null) return;
            OpenFileDialog ofd = new OpenFileDialog();
            m_cFun.SetST10xOpenFileDialog(ofd, m_iVersion);
            if (ofd.ShowDialog() != DialogResult.OK) return;
            TSettlementData cData = m_cFun.LoadProjectData(ofd.FileName, m_iVersion);
            // Only the first project's Cfg is taken; a file without projects changes nothing.
            if (cData.PNext != null) SetProjectCfg(pj, cData.PNext.Cfg);
        }

        internal void DefaultCfg_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            // A new SysConfig replaces the project's configuration with defaults.
            if (pj != null) SetProjectCfg(pj, new SysConfig());
        }

        internal void SetTheDefaultLimitOfPoint_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            // The dialog edits pj.Cfg in place; only OK marks the document as unsaved.
            if (pj != null && new TWarningsCfgForm(pj.Cfg).ShowDialog() == DialogResult.OK) m_cSTPjsData.bSTDataSaved = false;
        }

        void SetProjectCfg(TSTProject pj, SysConfig cfg)
        {
            // The configuration is replaced by reference. When pj is the current project, the
            // shared m_pSysconfig is pointed at the same object so the settings in use follow at
            // once.
            pj.Cfg = cfg;
            if (m_pCommonMessage.CurrentProject == pj) m_pCommonMessage.m_pSysconfig = cfg;
            m_cSTPjsData.bSTDataSaved = false;
        }

        // 从 AutoCAD Dxf 文件导入当前工程的建筑物(基坑)轮廓及其监测点
        internal void 导入工程沉降点数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The import itself happens in LoadBuildingDxfForm, given the current project,
            // building and layer nodes; this form only marks the data unsaved on OK.
            if (GetEditProject() == null) return;
            LoadBuildingDxfForm cForm = new LoadBuildingDxfForm(m_pCommonMessage.CurrentProjectNode,
                m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            if (cForm.ShowDialog() == DialogResult.OK) m_cSTPjsData.bSTDataSaved = false;
        }

        // 导入数字水准仪的观测记录(TFunctions.LoadGSIFile)：当前建筑物(层)的测点和工作基点是测点，其它点名是转点或
        // 按 m_DLevers 识别的新点；以工作基点最后一期的高程为已知高程平差各测段，平差高程作为当前建筑物(层)的测点
        // 在输入日期的一期沉降观测数据(同粘贴输入)
        internal void MenuItemLoadDLeversData_Click(object sender, EventArgs e)
        {
            // GetTCB gives the current layer or building; the target must have ID 0, 3 or 13, and
            // a missing target gives -1 and the message.
            Building cTCB = m_cFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            int iBID = cTCB == null ? -1 : cTCB.ThisData.BuildingID;
            if (iBID != 0 && iBID != 3 && iBID != 13)
            {
                MessageBox.Show("请先选择" + m_cFun.GetABuildingIDName(13) + "的建筑物或基坑层。");
                return;
            }
            TSTProject pj = GetEditProject();
            if (pj == null) return;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Leica GSI 数据文件(*.gsi)|*.gsi|所有文件(*.*)|*.*";
            if (ofd.ShowDialog() != DialogResult.OK) return;

            // cKnown holds the last-period height of each point in every ID 3 building of the
            // project. Names are stripped of leading zeros so "0012" and "12" match. These names
            // enter cPoints as null: usable in the level network, but not receiving data.
            Dictionary<string, double> cKnown = new Dictionary<string, double>();
            Dictionary<string, SettlementPoints> cPoints = new Dictionary<string, SettlementPoints>();
            for (Building b = pj.BNext; b != null; b = b.BNext)
                for (SettlementPoints pSP = b.ThisData.BuildingID == 3 ? b.SNext : null; pSP != null; pSP = pSP.Next)
                {
                    PointsData pPD = pSP.PNext;
                    while (pPD != null && pPD.Next != null) pPD = pPD.Next;
                    string sName = m_cFun.FromBytesToString(pSP.ThisData.PointsName1).TrimStart('0');
                    cPoints[sName] = null;
                    if (pPD != null) cKnown[sName] = pPD.ThisData.Height;
                }
            // The target's own points replace null entries with their objects, so when the target
            // is an ID 3 building its points are both known and written.
            for (SettlementPoints pSP = cTCB.SNext; pSP != null; pSP = pSP.Next)
                cPoints[m_cFun.FromBytesToString(pSP.ThisData.PointsName1).TrimStart('0')] = pSP;
            TGraphData pG = null;
            // The name filter keeps target and known point names and those IsANewPoint accepts.
            // Reading or parsing errors are reported and stop the import with nothing changed.
            try { pG = m_cFun.GetGraphDatas(m_cFun.LoadGSIFile(ofd.FileName), s => cPoints.ContainsKey(s) || IsANewPoint(pj.Cfg.m_DLevers, s)); }
            catch (Exception ex) { MessageBox.Show("文件读取错误。" + ex.Message); return; }
            if (pG == null)
            {
                MessageBox.Show("文件中没有两个测点之间的水准测段:" + ofd.FileName);
                return;
            }
            // AdjustGraphDatas uses the known heights and m_bStationOrRoad; a null result means no
            // adjustment could be made.
            Dictionary<string, double> cH = m_cFun.AdjustGraphDatas(pG, cKnown, pj.Cfg.ThisData.m_bStationOrRoad);
            if (cH == null)
            {
                MessageBox.Show("水准路线没有连到有高程的工作基点，或有的测段与已知点不相连(法方程奇异)，不能平差。");
                return;
            }
            // Names kept are those absent from cPoints (new points, added below) and those mapped
            // to a point object. Example: cPoints {A: null, 5: point} and adjusted names A, 5, K7
            // keep 5 and K7; A is dropped.
            List<string> cNames = new List<string>();
            foreach (string sName in cH.Keys)
                if (!cPoints.ContainsKey(sName) || cPoints[sName] != null) cNames.Add(sName);
            if (cNames.Count == 0)
            {
                MessageBox.Show("水准路线中没有" + m_cFun.FromBytesToString(cTCB.ThisData.BuildingName) + "的测点。");
                return;
            }

            // 日期的检查同粘贴输入：各测点的新一期要在前后两期之间
            string sDate = InputDate();
            TTimesDate cTD = sDate == null ? null : m_cFun.TestInputedDateTime(sDate, null, null, m_iVersion);
            if (cTD == null) return;
            PointsData pPrev, pNext;
            // Every existing point's date place is checked before any insertion, so one bad place
            // stops the input with no point changed; new points are skipped because they have no
            // periods yet.
            foreach (string sName in cNames)
                if (cPoints.ContainsKey(sName) && !FindDatePlace(cPoints[sName], cTD, sDate, out pPrev, out pNext)) return;
            foreach (string sName in cNames)
            {
                // New names become type 0 points through AddAPoint; FindDatePlace runs again only
                // to get the neighbours, since its check already passed or the point has no
                // periods.
                SettlementPoints cSP = cPoints.ContainsKey(sName) ? cPoints[sName] : AddAPoint(pj, cTCB, sName, 0);
                FindDatePlace(cSP, cTD, sDate, out pPrev, out pNext);
                PointsData pPD = new PointsData();
                pPD.ThisData.Year = cTD.ThisTD.Year;
                pPD.ThisData.Month = cTD.ThisTD.Month;
                pPD.ThisData.Day = cTD.ThisTD.Day;
                pPD.ThisData.cHour = cTD.ThisTD.cHour;
                pPD.ThisData.cMinute = cTD.ThisTD.cMinute;
                pPD.ThisData.Height = cH[sName];
                // The new period is linked between pPrev and pNext; a null pPrev makes it the
                // first period.
                pPD.Next = pNext;
                if (pPrev == null) cSP.PNext = pPD; else pPrev.Next = pPD;
            }
            // ID 13 is passed so RecountPeriods does no axial-force or deep-displacement work.
            RecountPeriods(cTCB, 13);
        }

        // 不是当前建筑物(层)和工作基点的点名是转点；m_DLevers.bNewPoints(发现新点)时符合点名规则的点名为新测点：
        // bABC 时以 StrABC 中的字符(StrABC 为空时为字母)开头，bMinPointNamesLen 时不短于 iMinPointNamesLen 个字符
        bool IsANewPoint(TDigitalLevers cDL, string sName)
        {
            // A null StrABC is treated as empty, which falls back to the letter rule.
            string sABC = cDL.StrABC == null ? "" : m_cFun.FromBytesToString(cDL.StrABC);
            // Example: with bNewPoints, bABC, empty StrABC, bMinPointNamesLen and
            // iMinPointNamesLen 3, "K12" is new, "12" fails for starting with a digit and "K1"
            // fails for having only two characters.
            return cDL.bNewPoints && sName != ""
                && (!cDL.bABC || (sABC == "" ? char.IsLetter(sName[0]) : sABC.IndexOf(sName[0]) >= 0))
                && (!cDL.bMinPointNamesLen || sName.Length >= cDL.iMinPointNamesLen);
        }

        // 测点观测数据中日期 cTD 的前后两期；日期不在两期之间时给出提示并返回false
        bool FindDatePlace(SettlementPoints cSP, TTimesDate cTD, string sDate, out PointsData pPrev, out PointsData pNext)
        {
            pPrev = null;
            // Walks periods while the entered time compares greater. With periods T1 < T2 < T3 and
            // a time between T2 and T3, pPrev is T2 and pNext T3; a time after T3 gives pPrev T3
            // and pNext null.
            for (pNext = cSP.PNext; pNext != null && m_cFun.TwoDateTimesCmp(cTD, pNext) > 0; pNext = pNext.Next) pPrev = pNext;
            // With the neighbours given, TestInputedDateTime rejects a time out of place and shows
            // its own message.
            return m_cFun.TestInputedDateTime(sDate, pPrev, pNext, m_iVersion) != null;
        }

        // 输入观测日期的小窗口，取消时返回null
        string InputDate()
        {
            // The window is built anew on each call; AcceptButton and CancelButton let Enter and
            // Esc close it.
            Form f = new Form { Text = "观测日期", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(320, 96) };
            // The default is today in year-month-day form, one of the forms the label lists.
            TextBox t = new TextBox { Text = DateTime.Now.ToString("yyyy-M-d"), Location = new System.Drawing.Point(12, 32), Width = 296 };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(152, 62) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(233, 62) };
            f.Controls.AddRange(new Control[] { new Label { Text = "年-月-日 、年-月-日-时 或 年-月-日 时:分", Location = new System.Drawing.Point(12, 10), AutoSize = true }, t, ok, cancel });
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            // The text is returned unchecked; callers parse and validate it with
            // TestInputedDateTime.
            return f.ShowDialog() == DialogResult.OK ? t.Text : null;
        }

        #endregion

        #region 增加、删除、选择

        internal void MenuItemNewPrj_Click(object sender, EventArgs e)
        {
            // Without a document an empty one is created; otherwise the new project goes after the
            // existing ones.
            if (m_cSTPjsData == null)
            {
                m_cSTPjsData = new TSettlementData(m_iVersion);
                ProjectTreeView.Nodes.Clear();
            }
            AddAProject();
        }

        void AddAProject()
        {
            TSTProject pj = new TSTProject();
            string sName = "新工程";
            // The default name is made unique against the tree only when the tree already has
            // nodes.
            if (ProjectTreeView.Nodes.Count > 0) sName = m_cFun.GetANewNuiqeName(ProjectTreeView.Nodes[0], null, sName);
            m_cFun.CopyStringToBytes(sName, pj.ThisPJ.ProjectName);
            // The project is appended at the end of the chain and ProjectNumber is kept in step.
            TSTProject pLast = m_cSTPjsData.PNext;
            if (pLast == null) m_cSTPjsData.PNext = pj;
            else
            {
                while (pLast.PNext != null) pLast = pLast.PNext;
                pLast.PNext = pj;
            }
            m_cSTPjsData.ThisData.ProjectNumber++;
            // An empty tree is built from the data; otherwise only project nodes are adjusted.
            if (ProjectTreeView.Nodes.Count == 0)
                m_cFun.BuildProjectsTree(ProjectTreeView, m_cSTPjsData, (int)CurveMapType.cmt_None);
            else
                m_cFun.AdjustProjectNodes(m_cSTPjsData, ProjectTreeView);
            m_cSTPjsData.bSTDataSaved = false;
            SelectTheNode(pj);
        }

        internal void MenuItemNewJK_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            // ID 2 with default name "基坑1"; the new building becomes the selected node.
            if (pj != null) SelectTheNode(AddABuilding(pj, 2, "基坑1"));
        }

        internal void MenuItemNewB_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            // ID 0 with default name "建筑物1"; the new building becomes the selected node.
            if (pj != null) SelectTheNode(AddABuilding(pj, 0, "建筑物1"));
        }

        Building AddABuilding(TSTProject pj, int iID, string sName)
        {
            Building cB = new Building(pj.Cfg, iID);
            TreeNode pjNode = FindTheNode(ProjectTreeView.Nodes, pj);
            // Names are made unique among the project's building nodes for every ID but 3 and 4,
            // which keep the given name; AddAPointOf finds those buildings by ID, not by name.
            if (iID != 3 && iID != 4) sName = m_cFun.GetANewNuiqeName(pjNode.FirstNode, null, sName);
            m_cFun.CopyStringToBytes(sName, cB.ThisData.BuildingName);
            m_cFun.GetBuildingsTimeDate(cB);
            // Only IDs 0 and 2 get a border from SetTempBuildingBoeder.
            if (iID == 0 || iID == 2) m_cFun.SetTempBuildingBoeder(pj, cB);
            // Appended at the end of the building chain, counted, tree adjusted and data marked
            // unsaved.
            Building pLast = pj.BNext;
            if (pLast == null) pj.BNext = cB;
            else
            {
                while (pLast.BNext != null) pLast = pLast.BNext;
                pLast.BNext = cB;
            }
            pj.ThisPJ.BuildingsNumber++;
            m_cFun.AdjustBuildingNodes(m_cSTPjsData, ProjectTreeView);
            m_cSTPjsData.bSTDataSaved = false;
            return cB;
        }

        // 基坑或分层建筑物(1、2)中该类测点所在的层，没有则增加
        Building GetALayer(TSTProject pj, Building cB, int iID)
        {
            // Layers are searched in order and the first one with the ID is returned, so this
            // method adds at most one layer per ID; pLast tracks the tail for appending.
            Building pL = cB.NextLayers, pLast = null;
            for (; pL != null; pLast = pL, pL = pL.BNext)
                if (pL.ThisData.BuildingID == iID) return pL;
            pL = new Building(pj.Cfg, iID);
            // The new layer is named by GetABuildingIDName. The saved flag is not cleared here;
            // AddAPoint, the next step in AddAPointOf, clears it.
            m_cFun.CopyStringToBytes(m_cFun.GetABuildingIDName(iID), pL.ThisData.BuildingName);
            m_cFun.GetBuildingsTimeDate(pL);
            if (pLast == null) cB.NextLayers = pL; else pLast.BNext = pL;
            cB.ThisData.NextLayersNum++;
            m_cFun.AdjustBuildingNodes(m_cSTPjsData, ProjectTreeView);
            return pL;
        }

        /// <summary>
        /// Each handler passes the building ID of its point kind; AddAPointOf decides where the
        /// point goes.
        /// </summary>
        internal void MenuItemAdd_ST_Click(object sender, EventArgs e) { AddAPointOf(13); }
        internal void MenuItemAdd_SPWY_Click(object sender, EventArgs e) { AddAPointOf(11); }
        internal void MenuItemAdd_SCWY_Click(object sender, EventArgs e) { AddAPointOf(14); }
        internal void MenuItemAdd_ZCZL_Click(object sender, EventArgs e) { AddAPointOf(12); }
        internal void MenuItemAdd_SW_Click(object sender, EventArgs e) { AddAPointOf(15); }
        internal void MenuItemAdd_LF_Click(object sender, EventArgs e) { AddAPointOf(16); }
        internal void MenuItemAdd_GZJD_Click(object sender, EventArgs e) { AddAPointOf(3); }
        internal void MenuItemAdd_JDGC_Click(object sender, EventArgs e) { AddAPointOf(4); }

        // 沉降点加入当前的建筑物(0)，工作基点(3)、基点高差(4)加入同名的建筑物，其它测点加入基坑中该类测点的层
        void AddAPointOf(int iID)
        {
            TSTProject pj = GetEditProject();
            if (pj == null) return;
            Building cB = m_pCommonMessage.CurrentBuilding, cTCB;
            // For ID 3 or 4 the project's first building with that ID is used, created when
            // missing.
            if (iID == 3 || iID == 4)
            {
                for (cTCB = pj.BNext; cTCB != null; cTCB = cTCB.BNext)
                    if (cTCB.ThisData.BuildingID == iID) break;
                if (cTCB == null) cTCB = AddABuilding(pj, iID, m_cFun.GetABuildingIDName(iID));
            }
            else if (cB != null && (cB.ThisData.BuildingID == 1 || cB.ThisData.BuildingID == 2))
                cTCB = GetALayer(pj, cB, iID);
            else if (cB != null && cB.ThisData.BuildingID == 0 && iID == 13)
                cTCB = cB;
            else
            {
                MessageBox.Show(iID == 13 ? "请先选择建筑物或基坑。" : "请先选择基坑。");
                return;
            }

            // Only ID 11 has a point type; GetBuildingsPointType returning 100 makes the user
            // choose: Yes gives 1 (coordinates), No gives 0 (distance).
            int iType = 0;
            if (iID == 11)
            {
                iType = m_cFun.GetBuildingsPointType(cTCB);
                if (iType == 100)
                    iType = MessageBox.Show("请选择水平位移观测值数据类型：坐标(Yes),距离(No)。", "选择水平位移观测值数据类型",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes ? 1 : 0;
            }
            // The seed name is the last point's name, or "P1" for an empty target;
            // GetANewNuiqeName then gives an unused name among the target node's children.
            string sName = "P1";
            for (SettlementPoints pSP = cTCB.SNext; pSP != null; pSP = pSP.Next)
                sName = m_cFun.FromBytesToString(pSP.ThisData.PointsName1);
            TreeNode cNode = FindTheNode(ProjectTreeView.Nodes, cTCB);
            SelectTheNode(AddAPoint(pj, cTCB, m_cFun.GetANewNuiqeName(cNode.FirstNode, null, sName), iType));
        }

        SettlementPoints AddAPoint(TSTProject pj, Building cTCB, string sName, int iType)
        {
            // Points in an ID 0 building get kind 13; points elsewhere take the target's ID.
            SettlementPoints cSP = new SettlementPoints(cTCB.ThisData.BuildingID == 0 ? 13 : cTCB.ThisData.BuildingID, iType);
            m_cFun.CopyStringToBytes(sName, cSP.ThisData.PointsName1);
            // SetTempPointCoords gives starting coordinates before the point is linked.
            m_cFun.SetTempPointCoords(cSP, cTCB, pj);
            SettlementPoints pLast = cTCB.SNext;
            if (pLast == null) cTCB.SNext = cSP;
            else
            {
                while (pLast.Next != null) pLast = pLast.Next;
                pLast.Next = cSP;
            }
            cTCB.ThisData.PointsNumber++;
            // The point goes to the end of the chain, PointsNumber is kept in step and the named
            // building's point nodes are adjusted.
            m_cFun.AdjustPointsNodes(m_cSTPjsData, ProjectTreeView, m_cFun.FromBytesToString(cTCB.ThisData.BuildingName));
            m_cSTPjsData.bSTDataSaved = false;
            return cSP;
        }

        internal void MenuItemDelPrj_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            // AskToDelete defaults to No.
            if (pj == null || !AskToDelete("工程", pj.ThisPJ.ProjectName)) return;
            // Unlinks from the singly linked chain: either the head moves on or the predecessor is
            // found and skips the project; ProjectNumber is kept in step.
            if (m_cSTPjsData.PNext == pj) m_cSTPjsData.PNext = pj.PNext;
            else
            {
                TSTProject p = m_cSTPjsData.PNext;
                while (p.PNext != pj) p = p.PNext;
                p.PNext = pj.PNext;
            }
            m_cSTPjsData.ThisData.ProjectNumber--;
            RemoveTheNode(pj);
        }

        internal void MenuItemDelB_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            Building cB = m_pCommonMessage.CurrentBuilding;
            // The building comes from the current selection; it is unlinked like a project and
            // BuildingsNumber is decremented.
            if (pj == null || cB == null || !AskToDelete("建筑物", cB.ThisData.BuildingName)) return;
            if (pj.BNext == cB) pj.BNext = cB.BNext;
            else
            {
                Building p = pj.BNext;
                while (p.BNext != cB) p = p.BNext;
                p.BNext = cB.BNext;
            }
            pj.ThisPJ.BuildingsNumber--;
            RemoveTheNode(cB);
        }

        internal void MenuItemDelP_Click(object sender, EventArgs e)
        {
            TSTProject pj = GetEditProject();
            SettlementPoints cSP = m_pCommonMessage.CurrentPoint;
            Building cTCB = m_cFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            if (pj == null || cSP == null || cTCB == null || !AskToDelete("测点", cSP.ThisData.PointsName1)) return;
            // RepairBuildingsTimeDateREMOVE runs while the point is still linked into the target.
            m_cFun.RepairBuildingsTimeDateREMOVE(cTCB, cSP);
            if (cTCB.SNext == cSP) cTCB.SNext = cSP.Next;
            else
            {
                SettlementPoints p = cTCB.SNext;
                while (p.Next != cSP) p = p.Next;
                p.Next = cSP.Next;
            }
            cTCB.ThisData.PointsNumber--;
            RemoveTheNode(cSP);
        }

        bool AskToDelete(string sKind, byte[] cName)
        {
            // Button2 makes No the default, so Enter does not delete.
            return MessageBox.Show("删除" + sKind + ":" + m_cFun.FromBytesToString(cName) + " 吗?", "删除" + sKind,
                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        // 删除后选中上一层的节点
        void RemoveTheNode(object cTag)
        {
            TreeNode cNode = FindTheNode(ProjectTreeView.Nodes, cTag);
            // The parent is taken before Remove; a top-level project node has no parent, so
            // nothing stays selected.
            TreeNode cParent = cNode.Parent;
            cNode.Remove();
            ProjectTreeView.SelectedNode = cParent;
            SetCurrentNode(cParent);
            m_cSTPjsData.bSTDataSaved = false;
        }

        internal void MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            TreeNode cNode = GetTheTCBNode();
            if (cNode == null) return;
            SetAllPointsChecked(cNode);
            // A level 2 node is a layer, so the state of its parent building is refreshed as well.
            if (cNode.Level == 2) m_cFun.SetABuildingStateIndex(m_cSTPjsData, cNode.Parent);
        }

        void SetAllPointsChecked(TreeNode cNode)
        {
            // Children without a point tag are searched recursively; point nodes get Checked and
            // StateImageIndex set to 7 together, and each visited node's building state is then
            // refreshed.
            foreach (TreeNode cN in cNode.Nodes)
            {
                SettlementPoints cSP = cN.Tag as SettlementPoints;
                if (cSP == null) SetAllPointsChecked(cN);
                else cN.StateImageIndex = cSP.ThisData.Checked = 7;
            }
            m_cFun.SetABuildingStateIndex(m_cSTPjsData, cNode);
        }

        internal void MenuItemUnSelect_Click(object sender, EventArgs e)
        {
            TreeNode cNode = GetTheTCBNode();
            if (cNode != null) m_cFun.TreeNodeSelected(m_cSTPjsData, m_pCommonMessage.CurrentBuilding, cNode);
        }

        // 当前建筑物的层(基坑、分层建筑物)或当前建筑物的节点
        TreeNode GetTheTCBNode()
        {
            // The current layer node when GetTCBNode finds one, else the current building node,
            // which may be null.
            TreeNode cNode = m_cFun.GetTCBNode(m_pCommonMessage.CurrentBuildingNode, m_pCommonMessage.CurrentBuildingLayerNode);
            return cNode != null ? cNode : m_pCommonMessage.CurrentBuildingNode;
        }

        // 当前工程；设有修改密码的工程不能编辑
        TSTProject GetEditProject()
        {
            // Messages are shown here so callers only return on null; a project whose CanEdit is
            // false is refused like a missing one.
            TSTProject pj = m_pCommonMessage == null ? null : m_pCommonMessage.CurrentProject;
            if (pj == null) MessageBox.Show("请先选择工程。");
            else if (!pj.ThisPJ.CanEdit)
            {
                MessageBox.Show("工程:" + m_cFun.FromBytesToString(pj.ThisPJ.ProjectName) + " 需要修改密码才能编辑。");
                pj = null;
            }
            return pj;
        }

        TreeNode FindTheNode(TreeNodeCollection cNodes, object cTag)
        {
            // Depth-first search by reference equality on Tag; the first match is returned, or
            // null when none.
            foreach (TreeNode cN in cNodes)
            {
                TreeNode cFound = cN.Tag == cTag ? cN : FindTheNode(cN.Nodes, cTag);
                if (cFound != null) return cFound;
            }
            return null;
        }

        void SelectTheNode(object cTag)
        {
            // Tree selection and SetCurrentNode are kept together; a tag not found gives null for
            // both.
            TreeNode cNode = FindTheNode(ProjectTreeView.Nodes, cTag);
            ProjectTreeView.SelectedNode = cNode;
            SetCurrentNode(cNode);
        }

        #endregion

        #region 粘贴输入变形数据

        /// <summary>
        /// Each handler passes the point kind's ID and type; for 11, type 1 pastes coordinates and
        /// type 0 distances.
        /// </summary>
        internal void MenuItemPast_ST_Click(object sender, EventArgs e) { PasteData(13, 0); }
        internal void MenuItemPast_ZBWY_Click(object sender, EventArgs e) { PasteData(11, 1); }
        internal void MenuItemPast_SPWY_Click(object sender, EventArgs e) { PasteData(11, 0); }
        internal void MenuItemPast_SCWY_Click(object sender, EventArgs e) { PasteData(14, 0); }
        internal void MenuItemPast_ZCZL_Click(object sender, EventArgs e) { PasteData(12, 0); }
        internal void MenuItemPast_SW_Click(object sender, EventArgs e) { PasteData(15, 0); }
        internal void MenuItemPast_LF_Click(object sender, EventArgs e) { PasteData(16, 0); }

        // 剪贴板的每一行是一期观测数据：选中测点时为“日期 数据”，否则为“点名 日期 数据”，点名不在当前建筑物(层)中时增加该点。
        // 日期为 年-月-日、年-月-日-时 或 年-月-日 时:分；数据为：
        //   沉降、工作基点、基点高差：高程 [荷载]       坐标水平位移：x y
        //   距离水平位移、水位、裂缝：观测值            深层位移：深度 位移(同一日期的各行为该期的各个深度)
        //   支撑轴力：各单元的轴力(单元依次同上一期，多出的单元自动命名)
        void PasteData(int iID, int iType)
        {
            Building cTCB = m_cFun.GetTCB(m_pCommonMessage.CurrentBuilding, m_pCommonMessage.CurrentBuildingLayer);
            int iBID = cTCB == null ? -1 : cTCB.ThisData.BuildingID;
            // Kind 13 accepts targets with IDs 0, 3, 4 or 13; every other kind needs the exact ID,
            // and PointTypeInBuilding must also accept iType.
            if (!(iID == 13 ? iBID == 0 || iBID == 3 || iBID == 4 || iBID == 13 : iBID == iID) || !m_cFun.PointTypeInBuilding(cTCB, iType))
            {
                MessageBox.Show("请先选择" + (iID == 11 ? (iType == 1 ? "坐标" : "距离") : "") + m_cFun.GetABuildingIDName(iID) + "的建筑物或基坑层。");
                return;
            }
            TSTProject pj = GetEditProject();
            if (pj == null) return;
            // With a point node selected every line belongs to that point, so lines then carry no
            // point name.
            SettlementPoints cCP = m_pCommonMessage.CurrentNode == null ? null : m_pCommonMessage.CurrentNode.Tag as SettlementPoints;
            string[] sLines = m_cFun.GetTextLines(Clipboard.GetText());
            // Input stops at the first bad line and reports its 1-based number; earlier lines stay
            // entered.
            for (int i = 0; i < sLines.Length; i++)
                if (!PasteALine(pj, cTCB, cCP, iID, iType, sLines[i]))
                {
                    MessageBox.Show("第" + (i + 1).ToString() + "行数据错误,以后的数据没有输入:" + sLines[i].Trim());
                    break;
                }

            // RecountPeriods runs even after a stop, so the counts cover the lines already
            // entered.
            RecountPeriods(cTCB, iID);
        }

        // 输入数据后的期次、天数和各测点的观测次数
        void RecountPeriods(Building cTCB, int iID)
        {
            // Period dates are gathered first, then days, counts and each period's TimesN, which
            // is looked up in the building's period dates.
            m_cFun.GetBuildingsTimeDate(cTCB);
            m_cFun.ReCalculatDays(cTCB);
            CountData(cTCB);
            for (SettlementPoints pSP = cTCB.SNext; pSP != null; pSP = pSP.Next)
            {
                for (PointsData pPD = pSP.PNext; pPD != null; pPD = pPD.Next)
                    pPD.ThisData.TimesN = m_cFun.GetTimesN(pPD, cTCB.BuildingTimesDate);
                // Axial-force points (12) recompute from their data and deep-displacement points
                // (14) recompute each period against the first period.
                if (iID == 12 && pSP.PNext != null) m_cFun.CalculateZCZLDate(cTCB, pSP);
                if (iID == 14)
                    for (PointsData pPD = pSP.PNext; pPD != null; pPD = pPD.Next) m_cFun.CalculateThisWY(cTCB.BuildingTimesDate, pSP, pSP.PNext, pPD);
            }
            m_cSTPjsData.bSTDataSaved = false;
        }

        bool PasteALine(TSTProject pj, Building cTCB, SettlementPoints cCP, int iID, int iType, string sLine)
        {
            string[] s = m_cFun.GetSplitText(sLine);
            // A null split is taken as a blank line and skipped as a success.
            if (s == null) return true;
            // i is the date field's index: 1 when a point name comes first. At least a date and
            // one value are needed.
            int i = cCP == null ? 1 : 0;
            if (s.Length < i + 2) return false;
            string sDate = s[i++];
            // A field with ':' after its first character is a time joined to the date. Example
            // without a selected point: "P3 <date> 10:30 12.345" gives sDate "<date> 10:30", i 3
            // and one value, stored as the height of P3.
            if (s[i].IndexOf(':') > 0) sDate += " " + s[i++];
            TTimesDate cTD = m_cFun.TestInputedDateTime(sDate, null, null, m_iVersion);
            if (cTD == null) return false;
            double[] fData = new double[s.Length - i];
            double[] fd = new double[1];
            // Deep displacement and coordinates need two values; any field that is not a number
            // rejects the line.
            if (fData.Length < (iID == 14 || iType == 1 ? 2 : 1)) return false;
            for (int k = 0; k < fData.Length; k++)
            {
                if (!m_cFun.TextToDouble(s[i + k], fd, true)) return false;
                fData[k] = fd[0];
            }

            SettlementPoints cSP = cCP;
            // The named point is looked up in the target and created with iType when absent.
            if (cSP == null) cSP = m_cFun.GetASettlementPoints(cTCB, s[0]);
            if (cSP == null) cSP = AddAPoint(pj, cTCB, s[0], iType);
            PointsData pPrev = null, pPD = cSP.PNext;
            // pPrev ends as the last earlier period and pPD as the first period not earlier, or
            // null.
            for (; pPD != null && m_cFun.TwoDateTimesCmp(cTD, pPD) > 0; pPD = pPD.Next) pPrev = pPD;
            // A new period is made unless a deep-displacement point already has a period at the
            // same time; that period then receives another depth.
            if (iID != 14 || pPD == null || m_cFun.TwoDateTimesCmp(cTD, pPD) != 0)
            {
                // 日期要在前后两期之间
                if (m_cFun.TestInputedDateTime(sDate, pPrev, pPD, m_iVersion) == null) return false;
                PointsData pNext = pPD;
                // Axial force gets its period from GetTheZCZLData based on the previous one; other
                // kinds start empty.
                pPD = iID == 12 ? m_cFun.GetTheZCZLData(cTCB, cSP, pPrev) : new PointsData();
                pPD.ThisData.Year = cTD.ThisTD.Year;
                pPD.ThisData.Month = cTD.ThisTD.Month;
                pPD.ThisData.Day = cTD.ThisTD.Day;
                pPD.ThisData.cHour = cTD.ThisTD.cHour;
                pPD.ThisData.cMinute = cTD.ThisTD.cMinute;
                pPD.Next = pNext;
                if (pPrev == null) cSP.PNext = pPD; else pPrev.Next = pPD;
            }

            switch (iID)
            {
                case 14:
                    TCXData pCX = new TCXData();
                    pCX.ThisData.SD = fData[0];
                    pCX.ThisData.WY = fData[1];
                    // The point's fData keeps the deepest depth entered.
                    cSP.ThisData.fData = Math.Max(cSP.ThisData.fData, pCX.ThisData.SD);
                    if (pPD.CXNext == null) pPD.CXNext = pCX;
                    else
                    {
                        TCXData pLast = pPD.CXNext;
                        for (; ; pLast = pLast.Next)
                        {
                            // A depth within 0.001 of one already in the period rejects the line;
                            // otherwise the walk ends at the tail.
                            if (Math.Abs(pLast.ThisData.SD - pCX.ThisData.SD) < 0.001) return false;
                            if (pLast.Next == null) break;
                        }
                        pLast.Next = pCX;
                    }
                    break;
                case 12:
                    // 第一项为平均值，其后依次为各单元
                    TCXData pUnit = pPD.CXNext;
                    // Values fill units from the second item on. Example: an average plus two
                    // units and a line with three values fill both units and create a third,
                    // numbered by GetANewUnitNumber.
                    for (int k = 0; k < fData.Length; k++)
                    {
                        if (pUnit.Next == null)
                        {
                            TCXData pNew = new TCXData();
                            m_cFun.CopyStringToBytes(m_cFun.GetANewUnitNumber(cTCB, cSP, pPD), pNew.ThisData.UnitNum);
                            pUnit.Next = pNew;
                        }
                        pUnit = pUnit.Next;
                        pUnit.ThisData.WY = fData[k];
                    }
                    break;
                default:
                    // Coordinate type fills x and y; other kinds take the first value as height
                    // and an optional second as load.
                    if (iType == 1)
                    {
                        pPD.ThisData.x = fData[0];
                        pPD.ThisData.y = fData[1];
                    }
                    else
                    {
                        pPD.ThisData.Height = fData[0];
                        if (fData.Length > 1) pPD.ThisData.Loads = fData[1];
                    }
                    break;
            }
            return true;
        }

        #endregion
    }
}

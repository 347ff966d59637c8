/*
 * Loads saved settlement-monitoring projects into linked chains of projects, buildings, points and
 * measurements, and checks pairs of points against a building's difference and ratio limits.
 * LoadProjectData picks a reader by file extension. The 10x reader deserializes records with a
 * BinaryFormatter restricted by ProjectDataBinder; the 5x reader reads fixed-width fields with a
 * BinaryReader. Both readers consume the stream in one fixed order, so each nested loader must
 * read exactly the records its parent's counts announce before the parent continues. The warning
 * checks read thresholds and flags from building data and write changed flags back, and LDLT
 * solves a packed symmetric linear system.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MySql.Data.MySqlClient;

namespace Settlement10x
{
    partial class TFunctions
    {
        /// <summary>
        /// Checks pairs of points of building pTCB. When WarningAllErrorPairs is set, every
        /// unordered pair of points in the SNext chain is checked. Otherwise only the pairs in the
        /// ENext chain are checked, with both of their names looked up among the points. Checking
        /// stops as soon as CheckTwoPointsErrorSettlement returns false.
        /// </summary>
        public void CheckMaxErrorSettlementWarning13(TSTProject P,Building pCurrentB, Building pTCB, RichTextBox pRE, Boolean bWrite, TTimesDate TD0)
        {
            SettlementPoints pSP, pSP2;
            TErrorPairs pE;
            int iCount = 0;

            // In all-pairs mode the inner loop starts at pSP.Next, so each pair is visited once
            // and no point is paired with itself; n points give n(n-1)/2 pairs.
            if(pTCB.ThisData.WarningAllErrorPairs)
            {
                pSP = pTCB.SNext;
                while(pSP!=null)
                {
                    pSP2=pSP.Next;
                    while(pSP2!=null)
                    {
                        if(pSP!=null&&pSP2!=null)
                            if (!CheckTwoPointsErrorSettlement(P,pCurrentB,pTCB,pRE, bWrite,TD0,pSP, pSP2))
                                return;

                        // The counter advances after each pair is checked, so the cut-off triggers
                        // on the 1001st pair. With 45 points (990 pairs) every pair is checked;
                        // with 46 points (1035 pairs) checking stops partway.
                        iCount++;
                        if (iCount > 1000)
                        {
                            // The message box appears only when no RichTextBox target was passed.
                            if (pRE == null)
                                MessageBox.Show("需要报警的沉降差点对太多(>900).");
                            // Clearing the flag sends later calls for this building to the
                            // configured-pairs branch below.
                            pTCB.ThisData.WarningAllErrorPairs = false;
                            return;
                        }
                        pSP2 = pSP2.Next;
                    }
                    pSP = pSP.Next;
                }
            }
            else
            {
                // In configured-pairs mode each pair stores two point names, matched byte-wise
                // against PointsName1; the first matching point in the chain wins.
                pE = pTCB.ENext;
                while (pE != null)
                {
                    pSP = pTCB.SNext;
                    while (pSP != null)
                    {
                        if (CompareBytes(pE.ThisPair.Point1, pSP.ThisData.PointsName1) == 0)
                            break;
                        pSP = pSP.Next;
                    }
                    pSP2 = pTCB.SNext;
                    while (pSP2 != null)
                    {
                        if (CompareBytes(pE.ThisPair.Point2, pSP2.ThisData.PointsName1) == 0)
                            break;
                        pSP2 = pSP2.Next;
                    }
                    // When either name matches no point, its pointer is left null and the pair is
                    // skipped without any message.
                    if (pSP != null && pSP2 != null)
                        if (!CheckTwoPointsErrorSettlement(P,pCurrentB,pTCB,pRE, bWrite,TD0,pSP, pSP2))
                            return;

                    pE = pE.Next;
                }
            }
        }

        /// <summary>
        /// Takes a combined series for two points and uses its records from the one matching TD0 to
        /// the last. It compares the change in H against MaxErrorSettlement, and that change
        /// divided by a value from the points' x and y against MaxErrorTitle. Each exceeded limit
        /// builds an alarm text and passes it to TestIfContinueWarning together with the matching
        /// warning flag. The return value tells the caller whether to keep checking further pairs.
        /// </summary>
        public Boolean CheckTwoPointsErrorSettlement(TSTProject P, Building pCurrentB, Building pTCB, RichTextBox pRE, Boolean bWrite, TTimesDate TD0, SettlementPoints SP1, SettlementPoints SP2)
        {
            PointsDataDetail PDD1, PDD2;
            TSettlementPointData STPD1;
            TSettlementPointData STPD2;
            double temp, temp1;
            Boolean[] bB = new Boolean[1];
            String st = "";
            Boolean bOK= true;

            // Both points' measurement chains are fetched with the building's BuildingTimesDate
            // and combined into one series. The two detail chains are then handed to
            // DeleteDataDetail, because only the combined series is used below.
            PDD1 = GetPointsDataDetail(SP1.PNext, pTCB.BuildingTimesDate);
            PDD2 = GetPointsDataDetail(SP2.PNext, pTCB.BuildingTimesDate);
            // STPD2 serves only as a head node; its Next holds the first record of the combined
            // series.
            STPD2 = new TSettlementPointData();
            STPD2.Next = FromDataDetailToTSettlementPointDataError(PDD1.Next, PDD2.Next,(int) eChangedType.ettDeltaNow);

            PDD1.Next = DeleteDataDetail(PDD1.Next);
            PDD2.Next = DeleteDataDetail(PDD2.Next);

            // This looks for the record whose ymdhm TwoDoublesCmp reports equal to TD0's at
            // tolerance 0.5. If there is none, no limit is tested and the method returns true.
            STPD1 = STPD2.Next;
            while (STPD1 != null)
            {
                if (TwoDoublesCmp(STPD1.ThisData.ymdhm, TD0.ThisTD.ymdhm, 0.5) == 0)
                    break;
                STPD1 = STPD1.Next;
            }

            if (STPD1 != null)
            {
                // temp becomes the change from the TD0 record to the last record of the series;
                // for example, H of 1.20 at TD0 and 4.50 at the end give 3.30.
                temp = (double)STPD1.ThisData.H;
                while (STPD1.Next != null)
                    STPD1 = STPD1.Next;
                temp = (double)STPD1.ThisData.H - temp;

                // Both sides are compared as absolute values, so neither the sign of the limit nor
                // the direction of the change matters.
                if (Math.Abs(temp) > Math.Abs(pTCB.ThisData.MaxErrorSettlement))
                {
                    if (pCurrentB == pTCB)
                        st = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-[" + FromBytesToString(SP1.ThisData.PointsName1) + "-" + FromBytesToString(SP2.ThisData.PointsName1) + "]的最大沉降差(绝对值)超限!(" + temp.ToString("f2") + ">" + pTCB.ThisData.MaxErrorSettlement.ToString("f2") + "mm)";
                    else
                        st = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-[" + FromBytesToString(SP1.ThisData.PointsName1) + "-" + FromBytesToString(SP2.ThisData.PointsName1) + "]的最大沉降差(绝对值)超限!(" + temp.ToString("f2") + ">" + pTCB.ThisData.MaxErrorSettlement.ToString("f2") + "mm)";
                    // The flag goes through a one-element array so that TestIfContinueWarning can
                    // change it; the possibly changed value is then copied back into the building.
                    bB[0] = pTCB.ThisData.WarningErrors;
                    bOK = TestIfContinueWarning(bB, st, pRE, bWrite);
                    pTCB.ThisData.WarningErrors = bB[0];
                }

                // temp1 comes from both points' x and y, with the z arguments fixed at 0.
                temp1 = DS(SP1.ThisData.x, SP1.ThisData.y, 0, SP2.ThisData.x, SP2.ThisData.y, 0);
                // When temp1 is 0.01 or less the ratio test is skipped, which also avoids a
                // division by zero.
                if (temp1 > 0.01)
                {
                    // The quotient is compared by absolute value, and the message shows it with a
                    // ‰ sign; for example, a change of 3.00 with temp1 = 10 gives 0.30.
                    temp = temp / temp1;
                    if (Math.Abs(temp) > Math.Abs(pTCB.ThisData.MaxErrorTitle))
                    {
                        if (pCurrentB == pTCB)
                            st = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-[" + FromBytesToString(SP1.ThisData.PointsName1) + "-" + FromBytesToString(SP2.ThisData.PointsName1) + "]的最大斜率(绝对值)超限!(" + Math.Abs(temp).ToString("f2") + "‰>" + pTCB.ThisData.MaxErrorTitle.ToString("f2") + "‰)";
                        else
                            st = "报警:" + FromBytesToString(P.ThisPJ.ProjectName) + "-" + FromBytesToString(pCurrentB.ThisData.BuildingName) + "-" + FromBytesToString(pTCB.ThisData.BuildingName) + "-[" + FromBytesToString(SP1.ThisData.PointsName1) + "-" + FromBytesToString(SP2.ThisData.PointsName1) + "]的最大斜率(绝对值)超限!(" + Math.Abs(temp).ToString("f2") + "‰>" + pTCB.ThisData.MaxErrorTitle.ToString("f2") + "‰)";
                        bB[0] = pTCB.ThisData.WarningTitle;
                        bOK = TestIfContinueWarning(bB, st, pRE, bWrite);
                        pTCB.ThisData.WarningTitle = bB[0];
                    }
                }

            }

            // With a RichTextBox, the last TestIfContinueWarning result is returned. Without one,
            // the method returns true while WarningErrors or WarningTitle is still set, and
            // otherwise that last result.
            return pRE!=null?bOK:(pTCB.ThisData.WarningErrors ||  pTCB.ThisData.WarningTitle? true:bOK);

        }

        /// <summary>
        /// Solves the symmetric system A·x = B by LDLᵀ factorisation. A holds the lower triangle
        /// packed row by row from index 1 (see IJK), so it needs N(N+1)/2+1 elements, and B needs
        /// N+1. On success A is replaced by the packed lower triangle of the inverse, B by the
        /// solution, and 0 is returned. A pivot below 1e-7 in magnitude returns 1 with A partly
        /// overwritten. Example: N=2, A=[_,4,2,3] ends as [_,0.375,-0.25,0.5].
        /// </summary>
        public int LDLT(double[] A, int N, double[] B)
        {
            int L;
            int I, J, K;
            int M;
            double S;
            double[] T;

            // T is used as a second packed triangle with the same layout; the 20 extra slots are
            // spare.
            T = new double[N * (N + 1) / 2 + 20];

            // Factorisation of row I: L(I,J) = (a(I,J) − Σ L(I,K)L(J,K)D(K)) / D(J) for each J<I,
            // then D(I) = a(I,I) − Σ L(I,K)²D(K). L is stored below the diagonal and D on it. In
            // the N=2 example, L21 = 2/4 = 0.5 and D2 = 3 − 0.25·4 = 2.
            for (I = 2; I <= N; I++)
            {
                for (J = 1; J < I; J++)
                {
                    S = 0;
                    for (K = 1; K < J; K++)
                    {
                        L = IJK(I, K);
                        M = IJK(J, K);
                        int N1 = IJK(K, K);
                        S = S + A[L] * A[M] * A[N1];
                    }
                    L = IJK(I, J);
                    M = IJK(J, J);
                    // This guards D(J) before dividing by it. D(N) is never a divisor in this
                    // loop; it is checked in the inversion step below.
                    if (Math.Abs(A[M]) < 0.0000001)
                        return 1;
                    A[L] = (A[L] - S) / A[M];
                }
                S = 0;
                for (K = 1; K < I; K++)
                {
                    L = IJK(I, K);
                    int N1 = IJK(K, K);
                    S = S + A[L] * A[L] * A[N1];
                }
                L = IJK(I, I);
                A[L] -= S;
            }

            // Negating the strict lower part lets the next loop build the inverse of the unit
            // lower triangle L with additions only.
            for (I = 2; I <= N; I++)
                for (J = 1; J < I; J++)
                {
                    L = IJK(I, J);
                    A[L] = -1.0 * A[L];
                }

            for (I = 2; I < N; I++)
            {
                for (J = I + 1; J <= N; J++)
                {
                    for (K = 1; K < I; K++)
                    {
                        L = IJK(J, K);
                        M = IJK(I, K);
                        int N1 = IJK(J, I);
                        A[L] = A[L] + A[M] * A[N1];
                    }
                }
            }

            // T keeps a copy of L⁻¹ (below the diagonal) and D (on it), because A is reused next
            // in a different layout.
            M = N * (N + 1) / 2;
            for (L = 1; L < (M + 1); L++)
                T[L] = A[L];

            for (I = 1; I <= N; I++)
            {
                L = IJK(I, I);
                if (Math.Abs(T[L]) < 0.0000001)
                    return 1;
                int N2 = XIJ(I, I, N); A[N2] = 1.0 / T[L];
                for (J = I + 1; J <= N; J++)
                {
                    M = XIJ(I, J, N);
                    K = IJK(J, I);
                    N2 = IJK(J, J);
                    if (Math.Abs(T[N2]) < 0.0000001)
                        return 1;

                    A[M] = T[K] / T[N2];
                }

                // Setting T's diagonal to 1 turns T into the full unit-lower L⁻¹ that the product
                // below needs.
                L = IJK(I, I);
                T[L] = 1;
            }

            // Multiplies (L⁻¹)ᵀD⁻¹ by L⁻¹ to form the inverse and writes its lower triangle back
            // into A in IJK layout. In the example, element (1,1) = 0.25·1 + (−0.25)(−0.5) =
            // 0.375, which matches the inverse of [[4,2],[2,3]].
            for (I = 1; I <= N; I++)
            {
                for (J = 1; J <= I; J++)
                {
                    S = 0.0;
                    for (K = I; K <= N; K++)
                    {
                        L = XIJ(I, K, N);
                        int N1 = IJK(K, J);
                        S = S + A[L] * T[N1];
                    }
                    L = IJK(I, J);
                    A[L] = S;
                }
            }

            // Multiplies the symmetric inverse by B, reading the upper half by swapping indices. T
            // buffers the result so that B is not overwritten while it is still being read.
            for (I = 1; I <= N; I++)
            {
                S = 0.0;
                for (J = 1; J <= N; J++)
                {
                    L = IJK(I, J);
                    if (J > I) L = IJK(J, I);
                    S = S + A[L] * B[J];
                }
                T[I] = S;
            }
            for (I = 1; I <= N; I++)
                B[I] = T[I];

            return 0;
        }



        /// <summary>
        /// Gives the position of element (II,JJ), with JJ ≤ II, in a lower triangle packed row by
        /// row from index 1: IJK(1,1)=1, IJK(2,1)=2, IJK(2,2)=3, IJK(3,1)=4.
        /// </summary>
        public int IJK(int II, int JJ)
        {
            int IJK;

            IJK = II * (II - 1) / 2 + JJ;

            return IJK;
        }

        /// <summary>
        /// Gives the position of element (II,JJ), with JJ ≥ II, in an N×N upper triangle packed row
        /// by row from index 1, where row II holds N−II+1 elements. For N=3, row 1 uses 1–3, row 2
        /// uses 4–5 (XIJ(2,2,3)=4) and row 3 uses 6.
        /// </summary>
        public int XIJ(int II, int JJ, int N)
        {
            int XIJ;

            XIJ = (II - 1) * (2 * N - II) / 2 + JJ;

            return XIJ;
        }

        /// <summary>
        /// Returns the smallest outline x and the largest outline y. It scans every building in the
        /// project's top-level BNext chain when cBuilding is null, and otherwise only the building
        /// equal to cBuilding. Buildings under NextLayers are not visited.
        /// </summary>
        public TVertix GetMinXMaxY(TSTProject cProject, Building cBuilding)
        {
            TVertix pV = new TVertix();
            Building guess = null;
            Building pB;
            TOutLines pOL;
            double min_x;
            double max_y;

            // These are sentinels: a min_x below 99999990 afterwards means at least one outline
            // point was seen.
            min_x = 99999999.0;
            max_y = -99999999.0;
            pB = cProject.BNext;
            while (pB != null)
            {
                guess = null;
                if (cBuilding == null)
                    guess = pB;
                else if (cBuilding == pB)
                    guess = pB;

                if (guess != null)
                {
                    pOL = guess.ONext;
                    while (pOL != null)
                    {
                        if (min_x > pOL.ThisData.x)
                            min_x = pOL.ThisData.x;
                        if (max_y < pOL.ThisData.y)
                            max_y = pOL.ThisData.y;
                        pOL = pOL.Next;
                    }
                }
                pB = pB.BNext;
            }

            pV.x = 0;
            pV.y = 0;
            // With no outline points the result stays (0,0), unless the background map is drawn.
            // In that case the map's position record supplies the values, with x taken from its u
            // field.
            if (min_x < 99999990.0)
            {
                pV.x = min_x;
                pV.y = max_y;
            }
            else if (cProject.ThisPJ.DrawingPrjBackGroundMap)
            {
                pV.y = cProject.pDxfMap.LayerEntities.PositionData.ThisData.y;
                pV.x = cProject.pDxfMap.LayerEntities.PositionData.ThisData.u;
            }
            return pV;
        }

        /// <summary>
        /// Chooses a reader by the lower-cased file extension. The three marks at indices 4, 5 and
        /// 10 of m_sVersion go to the 10x reader; any other extension goes to the 5x reader.
        /// </summary>
        public TSettlementData LoadProjectData(String sFileName,int iVersion)
        {
            String f = Path.GetExtension(sFileName).ToLower();

            if (f == "." + m_sVersion[4] || f == "." + m_sVersion[5] || f == "." + m_sVersion[10])
                return LoadProjectDataVer10x(sFileName, iVersion);
            else
                return LoadProjectDataVer5x(sFileName, iVersion);
        }

        /// <summary>
        /// Maps a version mark, with sDot prepended to each candidate, to 4, 5 or 10; an unmatched
        /// string gives 0.
        /// </summary>
        public int GetVersionNum(String st,String sDot)
        {
            int iVersion = 0;

            if (st.Equals(sDot+m_sVersion[4]))
                iVersion = 4;
            else if (st.Equals(sDot + m_sVersion[5]))
                iVersion = 5;
            else if (st.Equals(sDot + m_sVersion[10]))
                iVersion = 10;

            return iVersion;
        }

        /// <summary>
        /// For serial numbers below 5000, shows st together with the number and returns true;
        /// otherwise returns false.
        /// </summary>
        public Boolean TestProductSerialNumber(int ProductSerialNumber,String st)
        {
            if (ProductSerialNumber < 5000)
            {
                MessageBox.Show(st+"("+ProductSerialNumber.ToString()+")");
                return true;
            }


            return false;
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  版本10的工程数据
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private TSettlementData LoadProjectDataVer10x(String sFileName, int iVersion)
        {
            // Reads a 10x file: a header record, then for each of ProjectNumber projects a
            // ProjectData record, the configuration and the building tree. A failure before the
            // project loop shows a message and returns SYData with no projects.
            TSettlementData SYData = null;
            TSTProject cStP = null;
            String st;
            int iVersionNum = 0;
            // iD is always reassigned before the comparison below, because the catch block
            // returns.
            int iD = 11;
            Boolean b;
            Stream stream = null;
            IFormatter formatter;

            SYData = new TSettlementData(iVersion);
            SYData.STDataFileName = sFileName;

            try
            {
                formatter = new BinaryFormatter();
                // The binder limits the header and every later record to the types
                // ProjectDataBinder accepts.
                formatter.Binder = new ProjectDataBinder();
                stream = new FileStream(SYData.STDataFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                SYData.ThisData = (STHeaderData)formatter.Deserialize(stream);

                // Any of the three recognised marks selects record layout 4. Any other mark leaves
                // iVersionNum at 0, so the switch below reads no ProjectData record.
                st = FromBytesToString(SYData.ThisData.VersionMark);
                if (st.Equals(m_sVersion[4]) || st.Equals(m_sVersion[5]) || st.Equals(m_sVersion[10]))
                    iVersionNum = 4;

                iD = GetVersionNum(st, "");
            }
            catch (Exception e)
            {
                MessageBox.Show("工程文件操作错误。" + e.Message);
                if (stream != null)
                    stream.Close();
                return SYData;
            }

            // A file whose mark outranks the running software, for example mark 10 with iVersion
            // 5, is refused. The header's mark is replaced by the software's, and SYData is
            // returned with no projects. An unknown mark gives iD 0 and passes this check.
            if (iVersion < iD)
            {
                MessageBox.Show("当前软件版本:" + m_sVersion[iVersion] + ",数据文件版本:" + st + ",软件版本太低，无法读取数据。");
                CopyStringToBytes(m_sVersion[iVersion], SYData.ThisData.VersionMark);
                stream.Close();
                return SYData;
            }

            // Projects are chained through PNext, with the first one attached to SYData.PNext.
            for (int i = 0; i < SYData.ThisData.ProjectNumber; i++)
            {
                if (i == 0)
                {
                    cStP = new TSTProject();
                    SYData.PNext = cStP;
                }
                else
                {
                    cStP.PNext = new TSTProject();
                    cStP = cStP.PNext;
                }
                b = true;

                // ThisPJ must be filled here, because LoadAProject100 takes the building count
                // from it and the version mark from cStP.Cfg.
                switch (iVersionNum)
                {
                    case 4:
                        b = true;
                        cStP.ThisPJ = (ProjectData)formatter.Deserialize(stream);
                        LoadProjectsCFG(cStP, formatter, stream);
                        break;
                }


                if (!b)
                {
                    stream.Close();
                    return SYData;
                }

                // A failed building record stops the loop. Projects already read stay in the
                // chain, and the remaining projects in the file are not read.
                if (!LoadAProject100(stream, formatter, cStP, iVersionNum))
                    break;

                // The background map is loaded by the file name stored in the project record.
                cStP.pDxfMap = LoadADxfFile(FromBytesToString(cStP.ThisPJ.DxfBackGroundMapName));
            }
            stream.Close();
            return SYData;
        }

        /// <summary>
        /// Accepts only types from this assembly, primitives, String, Decimal, DateTime and Color,
        /// including arrays of any of these. Any other type, or a name that does not resolve,
        /// throws SerializationException, which aborts the read.
        /// </summary>
        private sealed class ProjectDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                System.Reflection.Assembly own = typeof(TFunctions).Assembly;
                // Names from this assembly are looked up in it by type name alone; all other names
                // are looked up with the assembly name appended.
                Type t = new System.Reflection.AssemblyName(assemblyName).Name == own.GetName().Name ? own.GetType(typeName, false) : Type.GetType(typeName + ", " + assemblyName, false);
                Type e = t;
                // Arrays, including nested arrays, are judged by their innermost element type.
                while (e != null && e.IsArray)
                    e = e.GetElementType();
                if (e == null || !(e.Assembly == own || e.IsPrimitive || e == typeof(String) || e == typeof(Decimal) || e == typeof(DateTime) || e == typeof(System.Drawing.Color)))
                    throw new SerializationException("Unexpected type in project file: " + typeName);
                return t;
            }
        }

        /// <summary>
        /// Reads one project's building chain. Each building is followed by its points, pairs,
        /// outline and ZKT records, and then by its layer buildings. Returns false only when a
        /// BuildingData record fails to deserialize.
        /// </summary>
        Boolean LoadAProject100(Stream strm, IFormatter fmt, TSTProject cProject, int VersionMark)
        {
            Building cB = null;
            int CFGVer = 100;

            // CFGVer defaults to 100, so any mark other than Ver101 is treated like Ver100.
            if (CompareBytes(cProject.Cfg.ThisData.m_cVerMark, "Ver100") == 0)    //沉降参数文件存储类型结构变化，这样可以向下兼容。如果版本_100，升级为101
                CFGVer = 100;
            else if (CompareBytes(cProject.Cfg.ThisData.m_cVerMark, "Ver101") == 0)
                CFGVer = 101;

            for (int iB = 0; iB < cProject.ThisPJ.BuildingsNumber; iB++)
            {
                if (iB == 0)
                {
                    cB = new Building(cProject.Cfg, 0);
                    cProject.BNext = cB;
                }
                else
                {
                    cB.BNext = new Building(cProject.Cfg, 0);
                    cB = cB.BNext;
                }
                

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            cB.ThisData = (BuildingData)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return false;
                        }
                        
                        // Under configuration 100, ZKTNum and CurrentZKT are forced to 0, so
                        // LoadABuilding100 reads no ZKT records for this building. This must
                        // happen before that call.
                        switch (CFGVer)
                        {
                            case 101:
                                break;
                            default:
                                cB.ThisData.ZKTNum = 0;
                                cB.ThisData.CurrentZKT = 0;
                                break;
                        }
                        break;
                }

               // The result is not checked; the steps below run either way.
               LoadABuilding100(strm, fmt, cB, VersionMark);

                // All four warning flags are switched on for every loaded building, whatever the
                // file held.
                cB.ThisData.WarningSettlement = true;
                cB.ThisData.WarningErrors = true;
                cB.ThisData.WarningSpeed = true;
                cB.ThisData.WarningTitle = true;
                GetBuildingsTimeDate(cB);
                // Layer buildings follow the building's own records in the stream, so they are
                // read last.
                LoadALayersBuilding100(strm, fmt, cB, cProject, VersionMark);
            }
            return true;
        }

        /// <summary>
        /// Reads, in this order, PointsNumber points (each with its measurements), ErrorPairsNumber
        /// pairs, OutLinePointsNumber outline points and ZKTNum Byte512 records, each list as a
        /// singly linked chain. When a record fails to deserialize, the method shows a message and
        /// returns true, leaving the rest of this building unread.
        /// </summary>
        Boolean LoadABuilding100(Stream strm, IFormatter fmt, Building cBuilding, int VersionMark)
        {
            SettlementPoints pSP = null;
            TErrorPairs pE = null;
            TOutLines pOL = null;
            ByteStrings512 pZKTData = null;
            int i;

            for (i = 0; i < cBuilding.ThisData.PointsNumber; i++)
            {
                if (i == 0)
                {
                    pSP = new SettlementPoints(13, 0);
                    cBuilding.SNext = pSP;
                }
                else
                {
                    pSP.Next = new SettlementPoints(13, 0);
                    pSP = pSP.Next;
                }

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            pSP.ThisData = (STPoints)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return true;
                        }
                        break;
                }

                LoadASettlementPoint100(strm, fmt, pSP, VersionMark);
            }

            for (i = 0; i < cBuilding.ThisData.ErrorPairsNumber; i++)
            {
                if (i == 0)
                {
                    pE = new TErrorPairs();
                    cBuilding.ENext = pE;
                }
                else
                {
                    pE.Next = new TErrorPairs();
                    pE = pE.Next;
                }

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            pE.ThisPair = (ErrorPair)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return true;
                        }
                        break;
                }
            }

            for (i = 0; i < cBuilding.ThisData.OutLinePointsNumber; i++)
            {
                if (i == 0)
                {
                    pOL = new TOutLines();
                    cBuilding.ONext = pOL;
                }
                else
                {
                    pOL.Next = new TOutLines();
                    pOL = pOL.Next;
                }

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            pOL.ThisData = (OutLine)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return true;
                        }
                        break;
                }
            }

            for (i = 0; i < cBuilding.ThisData.ZKTNum; i++)
            {
                if (i == 0)
                {
                    pZKTData = new ByteStrings512();
                    pZKTData.Bytes.Bytes512 = GetNewBytes(512);
                    cBuilding.ZKTNext = pZKTData;
                }
                else
                {
                    pZKTData.Next = new ByteStrings512();
                    pZKTData = pZKTData.Next;
                    pZKTData.Bytes.Bytes512 = GetNewBytes(512);
                }

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            pZKTData.Bytes = (Byte512)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return true;
                        }
                        break;
                }

            }

            return true;
        }

        /// <summary>
        /// Reads NextLayersNum layer buildings, chained from cBuilding.NextLayers through BNext.
        /// Each layer gets its own records through LoadABuilding100, but no layers of its own.
        /// </summary>
        Boolean LoadALayersBuilding100(Stream strm, IFormatter fmt, Building cBuilding, TSTProject cProject, int VersionMark)
        {
            int j;
            Building cB = null;

            for (j = 0; j < cBuilding.ThisData.NextLayersNum; j++)
            {
                if (j == 0)
                {
                    cB = new Building(cProject.Cfg, 0);
                    cBuilding.NextLayers = cB;
                }
                else
                {
                    cB.BNext = new Building(cProject.Cfg, 0);
                    cB = cB.BNext;
                }

                switch (VersionMark)
                {
                    case 4:
                        // This read has no try block, and the try in LoadProjectDataVer10x ends
                        // before its project loop, so a failure here propagates out of
                        // LoadProjectData.
                        cB.ThisData = (BuildingData)fmt.Deserialize(strm);
                        break;
                }
                LoadABuilding100(strm, fmt, cB, VersionMark);
                // The time list is cleared before GetBuildingsTimeDate rebuilds it for the layer.
                cB.BuildingTimesDate = null;

                cB.ThisData.WarningSettlement = true;
                cB.ThisData.WarningErrors = true;
                cB.ThisData.WarningSpeed = true;
                cB.ThisData.WarningTitle = true;
                GetBuildingsTimeDate(cB);
            }

            return true;
        }

        /// <summary>
        /// Reads MeasureNumber measurement records for one point, chained from PNext, each followed
        /// by its CX records.
        /// </summary>
        Boolean LoadASettlementPoint100(Stream strm, IFormatter fmt, SettlementPoints cSPts, int VersionMark)
        {
            PointsData cPD = null;
            int i;

            for (i = 0; i < cSPts.ThisData.MeasureNumber; i++)
            {
                if (i == 0)
                {
                    cPD = new PointsData();
                    cSPts.PNext = cPD;
                }
                else
                {
                    cPD.Next = new PointsData();
                    cPD = cPD.Next;
                }

                switch (VersionMark)
                {
                    case 4:
                        try
                        {
                            cPD.ThisData = (APointsData)fmt.Deserialize(strm);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("由于上次保存出现异常，导致本次数据导入出错，请认真检查数据完整性后再继续后继工作。" + ex.Message);
                            return true;
                        }
                        break;
                }

                LoadAPointsData100(strm, fmt, cPD, VersionMark);
            }

            return true;
        }

        /// <summary>
        /// Reads CXNum CX records for one measurement, chained from CXNext; a failed read is not
        /// caught in this method.
        /// </summary>
        Boolean LoadAPointsData100(Stream strm, IFormatter fmt, PointsData cPData, int VersionMark)
        {
            TCXData cCX = null;
            int i;

            for (i = 0; i < cPData.ThisData.CXNum; i++)
            {
                if (i == 0)
                {
                    cCX = new TCXData();
                    cPData.CXNext = cCX;
                }
                else
                {
                    cCX.Next = new TCXData();
                    cCX = cCX.Next;
                }
                switch (VersionMark)
                {
                    case 4:
                        cCX.ThisData = (CXData)fmt.Deserialize(strm);
                        break;
                }
            }

            return true;
        }
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  版本5X的工程数据
        ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        TSettlementData LoadProjectDataVer5x(String sFileName, int iVersion)
        {
            // Reads a 5x file with a BinaryReader: an optional 8-byte mark, the project count,
            // then each project's fixed-width header and buildings. Afterwards, day counts are
            // recomputed and every building's warning limits are replaced by the configured ones.
            TSettlementData SYData = null;
            FileStream fs = null;
            BinaryReader br = null;
            String st;
            int iVersionNum = 0;
            TSTProject pStP = null;
            Boolean bOK;

            SYData = new TSettlementData(iVersion);
            SYData.STDataFileName = sFileName;
            try
            {
                fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);

                // These 8 bytes select layout 1 (NewVer), 2 (Ver42) or 3 (Ver50); any other
                // content means the unmarked layout 0.
                st = FromBytesToString(br.ReadBytes(8));
                if (st.Equals("NewVer"))
                    iVersionNum = 1;
                else if (st.Equals("Ver42"))
                    iVersionNum = 2;
                else if (st.Equals("Ver50"))
                {
                    iVersionNum = 3;

                }
                // Unmarked files begin directly with the project count, so the reader rewinds over
                // the 8 bytes it just consumed.
                if (iVersionNum == 0)
                    fs.Seek(0, SeekOrigin.Begin);
                // The project count is an Int32 followed by 4 skipped bytes.
                SYData.ThisData.ProjectNumber = (int)br.ReadInt32();
                br.ReadBytes(4);
            }
            catch (Exception e)
            {
                MessageBox.Show("工程文件操作错误。" + e.Message);
                if (fs != null)
                    fs.Close();
                return SYData;
            }

            for (int i = 0; i < SYData.ThisData.ProjectNumber; i++)
            {
                if (i == 0)
                {
                    pStP = new TSTProject();
                    SYData.PNext = pStP;
                }
                else
                {
                    pStP.PNext = new TSTProject();
                    pStP = pStP.PNext;
                }
                bOK = true;

                // Layouts 0 and 1 share the same project header reader.
                switch (iVersionNum)
                {
                    case 0:
                    case 1:
                        bOK = LoadPjs38(br, pStP);
                        break;
                    case 2:
                        bOK = LoadPjs42(br, pStP);
                        break;
                    case 3:
                        bOK = LoadPjs50(br, pStP);
                        break;
                }

                if (!bOK)
                {
                    fs.Close();
                    return SYData;
                }

                // A failed LoadAProject stops reading further projects but keeps those already
                // chained.
                if (!LoadAProject(br, pStP, iVersionNum))
                    break;
                pStP.pDxfMap = LoadADxfFile(FromBytesToString(pStP.ThisPJ.DxfBackGroundMapName));
            }

            fs.Close();
            // Both passes run over the whole loaded tree after the file is closed.
            ReCalculatDays(SYData);
            ReSetBuildingsWarnings(SYData);
            return SYData;
        }
        /// <summary>
        /// Applies the configured warning limits to every project in the chain.
        /// </summary>
        void ReSetBuildingsWarnings(TSettlementData cSTPjsData)
        {
            TSTProject pStP = cSTPjsData.PNext;
            while (pStP != null)
            {
                ReSetBuildingsWarnings(pStP);
                pStP = pStP.PNext;
            }
        }
        /// <summary>
        /// Applies the configured limits to each top-level building. Multi-building and multi-pit
        /// entries act as containers: their layer buildings receive the limits, and the container
        /// itself does not.
        /// </summary>
        public void ReSetBuildingsWarnings(TSTProject cPjs)
        {
            Building pB = cPjs.BNext;
            Building pL;

            while (pB != null)
            {
                if (pB.ThisData.BuildingID != eBuildingLevel.bID_MultiBuilding && pB.ThisData.BuildingID != eBuildingLevel.bID_MultiPit)
                    ReSetBuildingsWarnings(cPjs, pB);
                else
                {
                    pL = pB.NextLayers;
                    while (pL != null)
                    {
                        ReSetBuildingsWarnings(cPjs, pL);
                        pL = pL.BNext;
                    }
                }
                pB = pB.BNext;
            }
        }
        /// <summary>
        /// Copies ten warning settings into the building from the configuration entry for its
        /// BuildingID, overwriting the values read from the file.
        /// </summary>
        void ReSetBuildingsWarnings(TSTProject cP, Building cb)
        {
            WarningsData pWD = GetWarningsValueSysConfig(cP.Cfg, cb.ThisData.BuildingID);

            cb.ThisData.MaxSettlement = pWD.ThisCfg.MaxSettlement;
            cb.ThisData.MaxErrorSettlement = pWD.ThisCfg.MaxErrorSettlement;
            cb.ThisData.MaxSettlementSpeed = pWD.ThisCfg.MaxSettlementSpeed;
            cb.ThisData.MaxErrorTitle = pWD.ThisCfg.MaxErrorTitle;
            cb.ThisData.WarningFrom = pWD.ThisCfg.WarningFrom;
            cb.ThisData.WarningAllErrorPairs = pWD.ThisCfg.WarningAllErrorPairs;
            cb.ThisData.AutoWarning = pWD.ThisCfg.AutoWarning;
            cb.ThisData.bWarning = pWD.ThisCfg.bWarning;
            cb.ThisData.cWarnPointType = pWD.ThisCfg.cPointType;
            cb.ThisData.iSpeedUnit = pWD.ThisCfg.iSpeedUnit;
        }

        /// <summary>
        /// Recomputes day counts for every building of every project, using the same container rule
        /// as ReSetBuildingsWarnings.
        /// </summary>
        void ReCalculatDays(TSettlementData cSTPjsData)
        {
            TSTProject pStP = cSTPjsData.PNext;
            Building pB;
            Building pL;

            while (pStP != null)
            {
                pB = pStP.BNext;
                while (pB != null)
                {
                    if (pB.ThisData.BuildingID != eBuildingLevel.bID_MultiBuilding && pB.ThisData.BuildingID != eBuildingLevel.bID_MultiPit)
                        ReCalculatDays(pB);
                    else
                    {
                        pL = pB.NextLayers;
                        while (pL != null)
                        {
                            ReCalculatDays(pL);
                            pL = pL.BNext;
                        }
                    }
                    pB = pB.BNext;
                }
                pStP = pStP.PNext;
            }
        }

        /// <summary>
        /// For each point's measurement chain, TwoDays sets iThisDays from the previous measurement
        /// and iTotalDays from the first one, using year, month, day, hour and minute.
        /// </summary>
        public void ReCalculatDays(Building cb)
        {
            SettlementPoints pP;
            PointsData pD;
            PointsData pD0;
            PointsData pD1;


            pP = cb.SNext;
            while (pP != null)
            {
                pD = pP.PNext;
                pD0 = pD;
                // pD0 stays on the first measurement while pD1 trails one step behind. Both start
                // at the first record, so that record is compared with itself.
                pD1 = pD0;
                while (pD != null)
                {
                    pD.ThisData.iThisDays = TwoDays(true, pD.ThisData.Year, pD.ThisData.Month, pD.ThisData.Day,
                        pD.ThisData.cHour, pD.ThisData.cMinute, pD1.ThisData.Year, pD1.ThisData.Month, pD1.ThisData.Day,
                        pD1.ThisData.cHour, pD1.ThisData.cMinute);

                    pD.ThisData.iTotalDays = TwoDays(true, pD.ThisData.Year, pD.ThisData.Month, pD.ThisData.Day,
                        pD.ThisData.cHour, pD.ThisData.cMinute, pD0.ThisData.Year, pD0.ThisData.Month, pD0.ThisData.Day,
                        pD0.ThisData.cHour, pD0.ThisData.cMinute);

                    pD1 = pD;
                    pD = pD.Next;
                }
                pP = pP.Next;
            }
        }

        /// <summary>
        /// Reads one project header of layouts 0 and 1 as fixed-width fields, 916 bytes in total:
        /// seven 100-byte strings, then 9, 1, 86, 4, 76, 10 and 10 bytes, a 4-byte float, four
        /// 1-byte booleans, a 4-byte count and 8 skipped bytes. If any read throws, it shows a
        /// message and returns false.
        /// </summary>
        Boolean LoadPjs38(BinaryReader br, TSTProject cProject)
        {
            try
            {
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.ProjectName);
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.SetName);
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.BuildUnit);
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.DesignUnit);
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.MeasureDate);
                CopyBytesToBytes(br.ReadBytes(100), cProject.ThisPJ.Workers);
                // The seventh field goes into m_cST38Instrument on this object rather than into
                // the project, so each project read overwrites it.
                CopyBytesToBytes(br.ReadBytes(100), m_cST38Instrument);
                CopyBytesToBytes(br.ReadBytes(9), cProject.ThisPJ.LoginPassword);
                cProject.ThisPJ.DrawingPrjBackGroundMap = br.ReadBoolean();
                CopyBytesToBytes(br.ReadBytes(86), cProject.ThisPJ.DxfBackGroundMapName);
                br.ReadBytes(4);
                CopyBytesToBytes(br.ReadBytes(76), cProject.ThisPJ.EditPassword);
                CopyBytesToBytes(br.ReadBytes(10), cProject.ThisPJ.PointRank);
                CopyBytesToBytes(br.ReadBytes(10), cProject.ThisPJ.BasePointRank);
                cProject.ThisPJ.LongOfMeasurementLine = (float)br.ReadSingle();
                cProject.ThisPJ.HaveLoginPassword = br.ReadBoolean();
                cProject.ThisPJ.HaveEditPassword = br.ReadBoolean();
                cProject.ThisPJ.CanLogin = br.ReadBoolean();
                cProject.ThisPJ.CanEdit = br.ReadBoolean();
                cProject.ThisPJ.BuildingsNumber = (int)br.ReadInt32();
                br.ReadBytes(4);
                br.ReadBytes(4);
            }
            catch (Exception e)
            {
                MessageBox.Show("工程文件操作错误。" + e.Message);
                return false;
            }

            return true;
        }
    }
}

/*
 * Turns a digital-level GSI file into a chain of stations, groups connected stations into segments
 * between names that bIsPoint accepts, and adjusts the segment height differences by least
 * squares. LoadGSIFile's chain feeds GetGraphDatas, whose segment chain feeds AdjustGraphDatas.
 * AdjustGraphDatas also writes the known flags and heights into the segments it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Settlement10x
{
    // 数字水准仪的观测记录(Leica GSI-8/GSI-16)、水准测段和测段的高程平差
    partial class TFunctions
    {
        // 每行一个数据块，字之间为空格，GSI-16 的行以'*'开头。字：字号(2位，33x 为3位)，第6位为单位(0:mm，6:0.1mm，8:0.01mm)，
        // 第7位为符号，其后为数据。字号：11 点号，32 视距，331/335 后视第一、二次读数，332/336 前视第一、二次读数。
        // 有后视读数的块和其后有前视读数的块为一站；返回测站链(点名去掉前面的0，单位为米)，没有测站时为 null
        public TStationData LoadGSIFile(string sFile)
        {
            // pSD is the station being built. A backsight line opens a new one, replacing any
            // still open, and the next foresight line completes it and appends it; a foresight
            // with no open station is dropped.
            TStationData pHead = null, pLast = null, pSD = null;
            foreach (string sLine in File.ReadAllLines(sFile))
            {
                string sName = null;
                double fDis = 0;
                double[] f = new double[7];
                bool[] b = new bool[7];
                foreach (string w in sLine.TrimStart('*').Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (w.Length < 8) continue;
                    // The word index has three digits for 33x words and two otherwise. Data starts
                    // after the unit and sign characters at positions 5 and 6, with leading zeros
                    // trimmed, so an all-zero point number gives an empty name.
                    string sWI = w.Substring(0, w.StartsWith("33") ? 3 : 2), sData = w.Substring(7).TrimStart('0');
                    long l;
                    if (sWI == "11") sName = sData;
                    else if (long.TryParse(sData == "" ? "0" : sData, out l))
                    {
                        // Unit digit 6 means 0.0001 m, 8 means 0.00001 m, and anything else is
                        // read as mm. For example, unit 8, sign '+' and data 00012345 give 12345 ×
                        // 0.00001 = 0.12345 m.
                        double fv = l * (w[5] == '6' ? 0.0001 : w[5] == '8' ? 0.00001 : 0.001) * (w[6] == '-' ? -1 : 1);
                        if (sWI == "32") fDis = fv;
                        else if (sWI.Length == 3 && sWI[2] >= '1' && sWI[2] <= '6') { f[sWI[2] - '0'] = fv; b[sWI[2] - '0'] = true; }
                    }
                }
                if (sName == null) continue;
                if (b[1])
                {
                    pSD = new TStationData();
                    pSD.cBackPName[0] = sName;
                    pSD.fBackData[0] = f[1];
                    pSD.fBackDis[0] = fDis;
                    if (b[5]) { pSD.cBackPName[1] = sName; pSD.fBackData[1] = f[5]; }
                }
                else if (b[2] && pSD != null)
                {
                    pSD.cFrontPName[0] = sName;
                    pSD.fFrontData[0] = f[2];
                    pSD.fFrontDis[0] = fDis;
                    if (b[6]) { pSD.cFrontPName[1] = sName; pSD.fFrontData[1] = f[6]; }
                    if (pLast == null) pHead = pSD; else pLast.Next = pSD;
                    pLast = pSD;
                    pSD = null;
                }
            }
            return pHead;
        }

        // 测段：从一个测点起，累计其后各站(转点)的高差(两次读数时取平均)、站数和视距(路线长度)，到下一个测点止；
        // 前后不相连的测站断开测段。bIsPoint 判断点名是否为测点；返回测段链，没有时为 null
        public TGraphData GetGraphDatas(TStationData pSD, Func<string, bool> bIsPoint)
        {
            TGraphData pHead = null, pLast = null, pG = null;
            string sPrev = null;
            for (; pSD != null; sPrev = pSD.cFrontPName[0], pSD = pSD.Next)
            {
                // A station whose backsight is not the previous station's foresight breaks the
                // chain, and any segment still open is dropped without being appended.
                if (pSD.cBackPName[0] != sPrev) pG = null;
                if (pG == null && bIsPoint(pSD.cBackPName[0]))
                {
                    pG = new TGraphData();
                    pG.cPointName[0] = pSD.cBackPName[0];
                }
                if (pG == null) continue;
                bool b2 = pSD.cBackPName[1] != "" && pSD.cFrontPName[1] != "";
                // When both second readings exist, the two height differences are averaged: back
                // 1.5000/1.5002 and front 1.2000/1.2004 give (0.3000 + 0.2998) / 2 = 0.2999.
                pG.fv += b2 ? (pSD.fBackData[0] - pSD.fFrontData[0] + pSD.fBackData[1] - pSD.fFrontData[1]) / 2 : pSD.fBackData[0] - pSD.fFrontData[0];
                pG.fStationsNum++;
                pG.fRoadLong += pSD.fBackDis[0] + pSD.fFrontDis[0];
                // Turning points keep the segment open and a point closes it; the next station
                // starts from that point and opens a new one. A segment still open at the end of
                // the chain is dropped.
                if (!bIsPoint(pSD.cFrontPName[0])) continue;
                pG.cPointName[1] = pSD.cFrontPName[0];
                if (pLast == null) pHead = pG; else pLast.Next = pG;
                pLast = pG;
                pG = null;
            }
            return pHead;
        }

        // 测段高差 fv 的间接平差：cKnown 中的点高程已知，其它点的高程为参数，权为 1/测站数(bStation)或 1/路线长度(km)，
        // 用 LDLT 解法方程。各测段的 fH 为已知高程，fAH 为平差高程，fDH 为平差后的高差。
        // 返回未知点的平差高程；测段都没有连到已知点或法方程奇异时返回 null
        public Dictionary<string, double> AdjustGraphDatas(TGraphData pGraph, Dictionary<string, double> cKnown, bool bStation)
        {
            // Unknown points are numbered from 1 in order of first appearance; 0 marks a known
            // point.
            Dictionary<string, int> cID = new Dictionary<string, int>();
            bool bKnown = false;
            for (TGraphData g = pGraph; g != null; g = g.Next)
                for (int i = 0; i < 2; i++)
                {
                    g.bKnownPoint[i] = cKnown.TryGetValue(g.cPointName[i], out g.fH[i]);
                    bKnown |= g.bKnownPoint[i];
                    if (!g.bKnownPoint[i] && !cID.ContainsKey(g.cPointName[i])) cID.Add(g.cPointName[i], cID.Count + 1);
                }
            int N = cID.Count;
            // A holds the packed lower triangle of the N×N normal matrix for IJK, and B holds the
            // right side; slot 0 of each is unused. After LDLT, B holds the solved heights, read
            // back by point number. c is -1 for a segment's start point and +1 for its end.
            double[] A = new double[N * (N + 1) / 2 + 1], B = new double[N + 1], c = { -1, 1 };
            for (TGraphData g = pGraph; g != null; g = g.Next)
            {
                // 误差方程 H1 - H0 = fv，已知点的高程移到常数项
                double n = bStation ? g.fStationsNum : g.fRoadLong / 1000, p = n > 0 ? 1 / n : 1, l = g.fv + g.fH[0] - g.fH[1];
                int[] k = { g.bKnownPoint[0] ? 0 : cID[g.cPointName[0]], g.bKnownPoint[1] ? 0 : cID[g.cPointName[1]] };
                for (int i = 0; i < 2; i++)
                {
                    if (k[i] == 0) continue;
                    B[k[i]] += p * c[i] * l;
                    for (int j = 0; j < 2; j++)
                        if (k[j] != 0 && k[j] <= k[i]) A[IJK(k[i], k[j])] += p * c[i] * c[j];
                }
            }
            if (!bKnown || LDLT(A, N, B) != 0) return null;
            Dictionary<string, double> cH = new Dictionary<string, double>();
            foreach (KeyValuePair<string, int> kv in cID) cH.Add(kv.Key, B[kv.Value]);
            for (TGraphData g = pGraph; g != null; g = g.Next)
            {
                for (int i = 0; i < 2; i++) g.fAH[i] = g.bKnownPoint[i] ? g.fH[i] : cH[g.cPointName[i]];
                g.fDH = g.fAH[1] - g.fAH[0];
            }
            return cH;
        }
    }
}

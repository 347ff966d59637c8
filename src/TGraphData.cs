/*
 * Holds one record linking two points: each array keeps index 0 and 1 for the two points, and the
 * scalars hold values shared by the pair. Next chains records into a singly linked list.
 */
using System;

namespace Settlement10x
{
    public class TGraphData
    {
        public string[] cPointName;

        public Boolean[] bKnownPoint;
        public Boolean[] bIsASTPoint;

        public double fStationsNum;//測站數
        public double fRoadLong;//路線長度
        public double fDH;//檢核高程差
        public double[] fH;//高程暫存
        public double[] fAH;//修正高程
        public double fv;//觀測高程差
        public Boolean[] bCanInput;
        public TGraphData Next;

        public TGraphData()
        {
            cPointName = new string[2];
            bKnownPoint = new bool[2];
            bIsASTPoint = new bool[2];
            fH = new double[2];
            fAH = new double[2];
            bCanInput = new bool[2];
           
            //以啟動初始函數
            InitData();
        }

        /// <summary>
        /// Resets every field and starts each point as unknown, AST and input-enabled. Setting Next
        /// to null also detaches a record already in a chain.
        /// </summary>
        public void InitData()
        {
            for (int I = 0; I < 2; I++)
            {
                cPointName[I] = "";
                bKnownPoint[I] = false;
                bIsASTPoint[I] = true;
                fH[I] = 0.0;
                fAH[I] = 0.0;
                bCanInput[I] = true;
            }
            fStationsNum = 0.0;
            fRoadLong = 0.0;
            fDH = 0.0;
            fv = 0.0;
            Next = null;
        }
    }
}

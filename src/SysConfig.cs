/*
 * Builds a default system configuration in its constructor by filling fixed-size arrays of RP, IQ,
 * warning, line-map and curve-map objects. Every slot is first constructed with argument 13, and
 * then chosen slots are re-initialized: slot 0 gets 3, slot 1 gets 4, and slots 2 to 7 get their
 * index plus 9. GetNewBytes supplies the zero-filled buffers for the fixed-width byte fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
namespace Settlement10x
{
    
	public class SysConfig:object
	{
		public SysConfigData ThisData;
		public TLineMapCfg[,] m_LineMapCfg;
		public TCurveMapCfg[,] m_CurveMapCfg;
		public SysCfgRP[] m_RpCfg;
		public SysCfgIQ[] m_IqCfg;
		public WarningsData[] m_Warnings;
		public TDigitalLevers m_DLevers;
		public SysConfig()
		{
			m_LineMapCfg = new TLineMapCfg[12, 15];
			m_CurveMapCfg = new TCurveMapCfg[10, 15];
			m_RpCfg = new SysCfgRP[15];
			m_IqCfg = new SysCfgIQ[15];
			m_Warnings = new WarningsData[15];
			m_DLevers = default(TDigitalLevers);
			m_DLevers.cLevers = 1;
			m_DLevers.cP = 0;
			m_DLevers.iStationNum = 2;
			m_DLevers.fLoadLong = 10;
			m_DLevers.bMeanMeasure = true;
			m_DLevers.bMinPointNamesLen = false;
			m_DLevers.iMinPointNamesLen = 4;
			m_DLevers.bUseCode = true;
			m_DLevers.bABC = true;
			m_DLevers.StrABC = GetNewBytes(32);
			m_DLevers.bLastTimes = true;
			m_DLevers.bNewPoints = false;
			m_DLevers.bNewData = false;
			m_DLevers.bOnlyPointsName = true;
			// The version mark is an 8-byte buffer; the encoded "Ver101" bytes are copied in at
			// offset 0, and the remaining bytes stay zero.
			ThisData.m_cVerMark = GetNewBytes(8);
			byte[] bb = Encoding.Default.GetBytes("Ver101");
			bb.CopyTo(ThisData.m_cVerMark, 0);
			ThisData.m_fDefm0 = 0.3;
			ThisData.m_cDefRank = 2;
			ThisData.m_bStationOrRoad = true;
			ThisData.m_cReserved = GetNewBytes(128);
			ThisData.iCurrentRegressColor = Color.Red;
			ThisData.iCurrentSpeedRegressColor = Color.Blue;
			// All 15 slots start with argument 13 and zero IDs, so the Init calls below only
			// overwrite the slots that differ.
			for (int i=0;i<15;)
			{
				m_IqCfg[i] = new SysCfgIQ(13, 0);
				m_IqCfg[i].ThisCfg.IqID = 0;
				m_RpCfg[i] = new SysCfgRP(13, 0);
				m_RpCfg[i].ThisCfg.RpID = 0;
				m_Warnings[i] = new WarningsData(13);
				m_Warnings[i].ThisCfg.ItemID = 0;
				i++;
			}
			m_IqCfg[0].InitSysCfgIQ(3, 0);
			m_RpCfg[0].InitSysCfgRP(3, 0);
			m_Warnings[0].InitWarningsData(3);
			m_IqCfg[1].InitSysCfgIQ(4, 0);
			m_RpCfg[1].InitSysCfgRP(4, 0);
			m_Warnings[1].InitWarningsData(4);
			// For example, i=2 gives 11 and i=7 gives 16; slot 8 of IQ and RP is then set to 11
			// with 1, while the warnings slot 8 keeps 13.
			for (int i=2;i<8;i++)
			{
				m_IqCfg[i].InitSysCfgIQ(i+9, 0);
				m_RpCfg[i].InitSysCfgRP(i+9, 0);
				m_Warnings[i].InitWarningsData(i + 9);
			}
			m_IqCfg[8].InitSysCfgIQ(11, 1);
			m_RpCfg[8].InitSysCfgRP(11, 1);
			// Each of the 12 rows passes its own index j, while the column follows the same 3, 4,
			// k+9 pattern as above.
			for (int j=0;j<12;j++)
			{
				for (int k=0;k<15;k++)
				{
					m_LineMapCfg[j, k] = new TLineMapCfg(j, 13);
					m_LineMapCfg[j, k].ThisCfg.PointsID = 0;
				}
			}
			for (int j=0;j<12;j++)
			{
				m_LineMapCfg[j, 0].InitTLineMapCfg(j, 3);
				m_LineMapCfg[j, 1].InitTLineMapCfg(j, 4);
			}
			for (int j=0;j<12;j++)
			{
				for (int k=2;k<8;k++)
				{
					m_LineMapCfg[j, k].InitTLineMapCfg(j, k+9);
				}
			}
			// The curve map uses the same pattern over 10 rows.
			for (int j=0;j<10;j++)
			{
				for (int k=0;k<15;k++)
				{
					m_CurveMapCfg[j, k] = new TCurveMapCfg(j, 13);
					m_CurveMapCfg[j, k].ThisCfg.PointsID = 0;
				}
			}
			for (int j=0;j<10;j++)
			{
				m_CurveMapCfg[j, 0].InitTCurveMapCfg(j, 3);
				m_CurveMapCfg[j, 1].InitTCurveMapCfg(j, 4);
			}
			for (int j=0;j<10;j++)
			{
				for (int k=2;k<8;k++)
				{
					m_CurveMapCfg[j, k].InitTCurveMapCfg(j, k+9);
				}
			}
		}
		/// <summary>
		/// Returns iNum zero bytes; Initialize leaves a new byte array's zeros unchanged.
		/// </summary>
		public byte[] GetNewBytes(int iNum)
		{
			byte[] array = new byte[iNum];
			array.Initialize();
			return array;
		}
	}
}

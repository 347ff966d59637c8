namespace Settlement10x
{
    //查询的配置参数
    public class SysCfgIQ
    {
        public IqSysConfig ThisCfg;
        public SysCfgIQ Next;

        public SysCfgIQ(int IqID, int IqPtID)
        {
            Next = null;
            ThisCfg.iIqReserved = new byte[128];
            InitSysCfgIQ(IqID, IqPtID);
        }

        //查询类型IqID、点类型IqPtID的默认参数，单位与报表配置(SysCfgRP)的默认单位相同
        public void InitSysCfgIQ(int IqID, int IqPtID)
        {
            ThisCfg.IqID = IqID;
            ThisCfg.cIqPointID = IqID;
            ThisCfg.cIqPointType = IqPtID;
            ThisCfg.iIqSStart = 1;
            ThisCfg.iIqNoSStartCase = 0;
            ThisCfg.iIqNoSStartDays = 1;
            ThisCfg.iIqFromTime = 1;
            ThisCfg.iIqNoFromCase = 0;
            ThisCfg.iIqNoFromDays = 1;
            ThisCfg.iIqToTime = -1;
            ThisCfg.iIqNoToCase = 0;
            ThisCfg.iIqNoToDays = 1;
            ThisCfg.bIqInquaryAllData = true;
            ThisCfg.bIqProjectInformation = true;
            ThisCfg.bIqBuildingInformation = true;
            ThisCfg.bIqPOnlyInquaryCheckedPoint = false;
            ThisCfg.bIqPHeignt = true;
            ThisCfg.bIqPTVolue = true;
            ThisCfg.bIqPTSpeed = true;
            ThisCfg.bIqPAVolue = true;
            ThisCfg.bIqPASpeed = true;
            ThisCfg.bIqBOnlyUseCheckedPoint = false;
            ThisCfg.bIqBPHeignt = true;
            ThisCfg.bIqBPTVolue = true;
            ThisCfg.bIqBPTSpeed = true;
            ThisCfg.bIqBPAVolue = true;
            ThisCfg.bIqBPASpeed = true;
            ThisCfg.bIqBOnlyInquaryInputedPointPair = false;
            ThisCfg.bIqBEHeignt = true;
            ThisCfg.bIqBETVolue = true;
            ThisCfg.bIqBTGradient = true;
            ThisCfg.bIqBEAVolue = true;
            ThisCfg.bIqBEAGradient = true;
            ThisCfg.iIqSDUnit = 0;
            ThisCfg.iIqSDDot = 1;
            ThisCfg.iIqHeightUnit = 0;
            ThisCfg.iIqHeightDot = 4;
            ThisCfg.iIqSettleUnit = 2;
            ThisCfg.iIqSettleDot = 1;
            ThisCfg.iIqSpeedUnit = 0;
            ThisCfg.iIqSpeedDot = 3;
            ThisCfg.iIqClinUnit = 0;
            ThisCfg.iIqClinDot = 1;
            ThisCfg.iIqLoadUnit = 0;
            ThisCfg.iIqLoadDot = 1;
            if (IqID == 12)
            {
                ThisCfg.iIqHeightUnit = 3;
                ThisCfg.iIqSettleUnit = 3;
                ThisCfg.iIqHeightDot = 1;
            }
            if (IqID == 16 || IqID == 11 || IqID == 14)
            {
                ThisCfg.iIqHeightUnit = IqPtID == 1 ? 0 : 2;
                ThisCfg.iIqHeightDot = IqPtID == 1 ? 4 : 1;
            }
            if (IqID == 15)
            {
                ThisCfg.iIqSettleUnit = 1;
                ThisCfg.iIqSettleDot = 2;
            }
        }
    }
}

/*
 * Builds one node of a linked list of warning settings and fills its config with preset thresholds
 * chosen by item ID. The constructor clears Next and then calls InitWarningsData, which can be
 * called again to reset a node to the defaults for any ID. Clone gives a shallow copy.
 */
namespace Settlement10x
{
    public class WarningsData
    {
        public WarningsCfg ThisCfg;
        public WarningsData Next;

        public WarningsData(int ID)
        {
            Next = null;
            InitWarningsData(ID);
        }

        /// <summary>
        /// Leaves Next untouched, so resetting a node keeps its place in the list.
        /// </summary>
        public void InitWarningsData(int ID)
        {
            ThisCfg.ItemID = ID;
            ThisCfg.cPointID = 0;
            ThisCfg.WarningFrom = 1;
            ThisCfg.AutoWarning = true;
            ThisCfg.WarningAllErrorPairs = false;
            ThisCfg.bWarning = true;
            ThisCfg.cPointType = 0;
            // Allocates a fresh 128-byte zero buffer on each call, so a reset drops any bytes
            // written to the old one.
            ThisCfg.Reserved = GetNewBytes(128);
            
            // Only IDs 0, 3, 4 and 11 to 16 have presets; for example ID 11 gives MaxSettlement
            // 30, MaxErrorSettlement 15, speed 2 and speed unit 0.
            switch (ThisCfg.ItemID)
            {
                case 0:
                    ThisCfg.MaxSettlement = 500;
                    ThisCfg.MaxErrorSettlement = 400;
                    ThisCfg.MaxSettlementSpeed = 3;
                    ThisCfg.iSpeedUnit = 3;
                    ThisCfg.MaxErrorTitle = 3;
                    break;
                case 3:
                    ThisCfg.MaxSettlement = 10;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 1;
                    ThisCfg.iSpeedUnit = 3;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                case 4:
                    ThisCfg.MaxSettlement = 10;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 1;
                    ThisCfg.iSpeedUnit = 3;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                case 11:
                    ThisCfg.MaxSettlement = 30;
                    ThisCfg.MaxErrorSettlement = 15;
                    ThisCfg.MaxSettlementSpeed = 2;
                    ThisCfg.iSpeedUnit = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                case 12:
                    ThisCfg.MaxSettlement = 600;
                    ThisCfg.MaxErrorSettlement = 100;
                    ThisCfg.MaxSettlementSpeed = 100;
                    ThisCfg.iSpeedUnit = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                // Same values as ID 0.
                case 13:
                    ThisCfg.MaxSettlement = 500;
                    ThisCfg.MaxErrorSettlement = 400;
                    ThisCfg.MaxSettlementSpeed = 3;
                    ThisCfg.iSpeedUnit = 3;
                    ThisCfg.MaxErrorTitle = 3;
                    break;
                case 14:
                    ThisCfg.MaxSettlement = 30;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 2;
                    ThisCfg.iSpeedUnit = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                case 15:
                    ThisCfg.MaxSettlement = 80;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 50;
                    ThisCfg.iSpeedUnit = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                // Same as IDs 3 and 4, except the speed unit is 0.
                case 16:
                    ThisCfg.MaxSettlement = 10;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 1;
                    ThisCfg.iSpeedUnit = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    break;
                // Any other ID, such as 1, 2 or 17, gets every threshold and the speed unit set to
                // zero.
                default:
                    ThisCfg.MaxSettlement = 0;
                    ThisCfg.MaxErrorSettlement = 0;
                    ThisCfg.MaxSettlementSpeed = 0;
                    ThisCfg.MaxErrorTitle = 0;
                    ThisCfg.iSpeedUnit = 0;
                    break;
            }
        }

        /// <summary>
        /// Next and the Reserved array are shared with the original, so changing the copy's
        /// Reserved bytes changes the source's too.
        /// </summary>
        public WarningsData Clone()
        {
            return (WarningsData)MemberwiseClone();
        }

        /// <summary>
        /// A new byte array is already all zeros, so the result is iNum zero bytes; a negative iNum
        /// throws OverflowException.
        /// </summary>
        public byte[] GetNewBytes(int iNum)
        {
            byte[] b = new byte[iNum];
            b.Initialize();
            return b;
        }
    }
}

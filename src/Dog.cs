/*
 * Reads and writes a USB hardware lock through a GrandDog handle to decide which registered level
 * (4x, 5x or 10x) or trial period applies. The constructor builds a table of slot addresses and
 * lengths, records today's date and seeds a random generator. TestReg must run OpenDog and
 * VerifyPassword first, because they set ulDogHandle, which every later RWDog call uses. RWDog is
 * the single path for slot reads and writes. Results are shared through Reg, which Regist, TestReg
 * and SetUsingData all update.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Timers;

namespace Settlement10x
{
    // 加密锁 初始化 工具类
    public class Dog
    {
        public const string ProductNameText = "SettlementST";  // 读锁密码
        public const UInt32 OpenDogFlag = 1;        // 选择打开哪一把加密锁 （1 表示USB接口）
        public const byte bPasswordType = 1;        // 用户密码

        public const UInt32 Password = 728836518;
        public const UInt16 usDirID = 16128;
        public const uint x4 = 0, x5 = 19890219, x10 = 20110417;
        public const UInt16 usFileID = 1;            //第一个文件，Code,ST50密码。

        /// <summary>
        /// Grid of slot layouts; only column 0 is ever read, and the row is chosen by iDogNumber,
        /// which must therefore be 0–9.
        /// </summary>
        public ADog[,] STDogs = new ADog[10, 10];
        /// <summary>
        /// Status of the last GDog call; every check in this class treats 0 as success.
        /// </summary>
        public UInt32 RetCode;
        /// <summary>
        /// Filled by OpenDog through a pinned pointer and passed to every later GDog call.
        /// </summary>
        public UInt32 ulDogHandle;
        bool bResult;
        /// <summary>
        /// Today's date packed as Year*10000 + Month*100 + Day, written by GetCurrentData.
        /// </summary>
        public UInt32 CurrentData;
        public int iDogNumber = 1;

        /// <summary>
        /// Reg[0] holds the registered level (0 none, 4, 5 or 10, or -1 after a failed open or
        /// check), Reg[1] the remaining trial days, and Reg[4], Reg[5] and Reg[10] flag each level
        /// found.
        /// </summary>
        public int[] Reg = new int[15];


        public GrandDog GDog = new GrandDog();

        public Dog(int DogNumber)
        {
            // 设置学生加密锁
            iDogNumber = DogNumber;
            // Must run before any RWDog call, since RWDog looks up slot addresses in STDogs.
            SetDogsCode();
            GetCurrentData();

            // TestPasword draws from Randoms, so it depends on this assignment.
            Randoms = GetRandom();
        }

        public void Regist(string code)
        {
            string strs;
            // When the code contains a colon, only the trimmed text after the first colon is used,
            // so "Key: 123" becomes "123".
            string temp = code.Trim() ;
            if (code.Contains(":"))
            {
                string[] strs1;
                strs1 = code.Split(':');
                temp = strs1[1].Trim();
            }

            // A -1 left by an earlier failed open or check blocks registration.
            if (Reg[0] < 0) return;

            // Levels are tried from highest to lowest: slot 9 for 10x, slot 8 for 5x and slot 6
            // for 4x. A slot that already holds its level constant reports an earlier
            // registration. A slot whose stored text equals the entered code is overwritten with
            // the constant.
            strs = RWDog("", 9);
            if (strs == x10.ToString())
            {
                Reg[10] = 10;
                 MessageBox.Show("前期已永久注册ST10x,同时兼容ST5x、ST4x.");
                return;
            }
            if (strs == temp)
            {
                // The slot is read back after the write, and success is reported only if the
                // readback matches; otherwise control falls through to the next lower level.
                RWDog(x10.ToString(), 9);
                strs = RWDog("", 9);
                if (strs == x10.ToString())
                {
                    Reg[10] = 10;
                    MessageBox.Show("祝贺您成功注册ST10x! 成为ST的永久用户, 同时兼容ST5x、ST4x.");
                    return;
                }
            }

            strs = RWDog("", 8);
            if (strs == x5.ToString())
            {
                Reg[5] = 5;
                MessageBox.Show("前期已永久注册ST5x,同时兼容ST4x.");
                return;
            }
            if (strs == temp)
            {
                RWDog(x5.ToString(), 8);
                strs = RWDog("", 8);
                if (strs == x5.ToString())
                {
                    Reg[5] = 5;
                    MessageBox.Show("祝贺您成功注册ST5x! 成为ST的永久用户,  同时兼容ST4x.");
                    return;
                }
            }

            strs = RWDog("", 6);
            if (strs == x4.ToString())
            {
                Reg[4] = 4;
                MessageBox.Show("前期已永久注册ST4x.");
                return;
            }
            if (strs == temp)
            {
                RWDog(x4.ToString(), 6);
                strs = RWDog("", 6);
                if (strs == x4.ToString())
                {
                    Reg[4] = 4;
                    MessageBox.Show("祝贺您成功注册ST4x! 成为ST的永久用户. ");
                    return;
                }
            }
            // Reached when no slot matched the code or no write was confirmed by readback.
            MessageBox.Show("注册码错误!");
        }

        /// <summary>
        /// 检测授权情况，并计算试用期。
        /// </summary>
        public int TestReg(bool bShowMessage)
        {
            int i=0;
            // All 15 entries are cleared so that no level from an earlier call carries over.
            for (i=0;i<15;i++) Reg[i] = 0;
            i = -1;

            // If either the open or the password check fails, Reg[0] becomes -1 and the slots are
            // not read.
            if (OpenDog(bShowMessage)) if (VerifyPassword(bShowMessage))
            {
                // The levels are checked in ascending order, so Reg[0] ends at the highest level
                // found.
                if (RWDog("",6) == x4.ToString()){ Reg[4] = 4; Reg[0] = Reg[4]; };          //  ST4.x

                if (RWDog("", 8) == x5.ToString()){ Reg[5] = 5; Reg[0] = Reg[5]; }          //  ST5.x

                if (RWDog("", 9) == x10.ToString()) { Reg[10] = 10; Reg[0] = Reg[10]; }     //  ST10.x
                
                //  ST测算系统（4.x、5.x、10.x)试用期。
                try { Reg[1] = Convert.ToInt32(RWDog("", 5)); }
                catch (Exception) { Reg[1] = 0; }
                // Trial days are counted down only when no level is registered and days remain.
                if (Reg[0] == 0) {if (Reg[1] != 0) SetUsingData(Reg[1],bShowMessage);}        
            }
            else
            {
                Reg[0] = -1;
            }

            // 检测加密锁非法访问,Password错误
            if (TestPasword() != 0) Reg[0] = -1;

            i = Reg[0];
            // Examples: Reg[0]=0 with Reg[1]=12 returns 5; Reg[0]=10 returns 10; Reg[0]=-1 returns
            // -1 even with trial days left.
            if (Reg[1] != 0) if (i == 4 || i==0) i = 5;  // 试用期尚有剩余
            return i;
        }

        /// <summary>
        /// 计算试用期。
        /// </summary>
        public void SetUsingData(int iUsing,bool bShowMessage)
        {
            // Slot 4 stores the last date that was counted, so a day is used only once per
            // distinct date. For example, iUsing=12 with a different stored date writes today and
            // stores 11. Results outside 0–90 become 0.
            GetCurrentData();
            if (RWDog("", 4) != CurrentData.ToString())
            {
                RWDog(CurrentData.ToString(), 4);
                iUsing--; 
                if (iUsing < 0 || iUsing > 90) iUsing = 0;     
                Reg[1] = iUsing;
                RWDog(iUsing.ToString(), 5);
                if (bShowMessage)
                    if (Reg[1] > 0) MessageBox.Show("试用期: " + iUsing.ToString() + " 天。");
            }
        }
        /// <summary>
        /// 计算ST52试用期。
        /// </summary>
        public void SetUsingData(int iUsing,uint iCurrentData, bool bShowMessage)
        {
            // Same once-per-date countdown, but it uses the caller's date and keeps the result
            // within 0–3.
            if (RWDog("", 4) != iCurrentData.ToString())
            {
                RWDog(iCurrentData.ToString(), 4);
                iUsing--;
                if (iUsing < 0 || iUsing > 3) iUsing = 0;
                Reg[1] = iUsing;
                RWDog(iUsing.ToString(), 5);
                if (bShowMessage)
                    if (Reg[1] > 0) MessageBox.Show("试用期: " + iUsing.ToString() + " 天。");
            }
        }

        /// <summary>
        /// 检测加密锁合法性。
        /// </summary>
        public unsafe UInt32 TestPasword()
        {
            RetCode = 0;

            string str;
            // Each draw is non-negative roughly half the time, which decides whether slot 1 is
            // compared with Code1 and slot 3 with Code2. A match returns 0 at once.
            int Ran1 = Randoms.Next(-100, 100);
            int Ran2 = Randoms.Next(-100, 100);
            if (Ran1 >= 0)
            {
                str = RWDog("", 1);
                if (str == FromBytesToString(STDogs[iDogNumber,0].Code1)) return RetCode ;
            }
            if (Ran2 >= 0)
            {
                str = RWDog("", 3);
                if (str == FromBytesToString(STDogs[iDogNumber,0].Code2)) return RetCode ;
            }

            byte[] buffDog = new byte[256];

            // 用随机方法检验加密锁。
            fixed (byte* p_RecBuf = &buffDog[0])
            {
                // Fallback check: a read of 1–9 bytes at an offset of 0–999. Its nonzero status
                // makes TestReg set Reg[0] to -1.
                int p1 = Randoms.Next(0, 1000);
                int p2 = Randoms.Next(1, 10);
                RetCode = GDog.ReadFile(ulDogHandle, usDirID, (byte)1, (uint)p1, (uint)p2, p_RecBuf);
            }

            return RetCode;
        }

        System.Random Randoms;
        /// <summary>
        /// 获取随机实例
        /// </summary>
        public Random GetRandom()
        {
           // The seed is the millisecond part of the current time, a value from 0 to 999.
           return  new Random(DateTime.Now.Millisecond);
		}
        /// <summary>
        /// 读写第1密码
        /// </summary>
        public void RWCode1(int iKey)
        {
            // On a write, RWDog returns the text just written, or "" when the lock reports an
            // error.
            if (RWDog(FromBytesToString(STDogs[iDogNumber, 0].Code1), iKey) == "")
                MessageBox.Show("写密码1出错!");
        }
        /// <summary>
        /// 读写第2密码
        /// </summary>
        public void RWCode2(int iKey)
        {
            if (RWDog(FromBytesToString(STDogs[iDogNumber, 0].Code2), iKey) == "")
                MessageBox.Show("写密码2出错!");
        }
        /// <summary>
        /// 获取当前日期
        /// </summary>
        public uint GetCurrentData()
        {
            DateTime cD = DateTime.Now;
            // Each part is multiplied by its place value, so Year fills the digits above 10000 and
            // Month the hundreds.
            CurrentData = (uint)(cD.Year*10000 +cD.Month*100 + cD.Day);
            return CurrentData;
        }

        /// <summary>
        /// 读写功能函数
        /// </summary>
        public unsafe string RWDog(string WtiteString, int iKey)
        {
            // An empty WtiteString means read; any other text is encoded with the system default
            // encoding and written. The slot's address and length come from iAddress[iKey] and
            // iBytes[iKey].
            byte[] buffDog = new byte[256];

            if(WtiteString=="")
            {
                // 读写加密锁第一个文件指定区域的数据。
                fixed (byte* p_RecBuf = &buffDog[0])
                {
                    RetCode = GDog.ReadFile(ulDogHandle, usDirID, usFileID, STDogs[iDogNumber, 0].iAddress[iKey], STDogs[iDogNumber, 0].iBytes[iKey], p_RecBuf);
                }
            }
            else
            {
                buffDog = FromStringToBytes(WtiteString);

                fixed (byte* p_RecBuf = &buffDog[0])
                {
                    RetCode = GDog.WriteFile(ulDogHandle, usDirID, usFileID, STDogs[iDogNumber, 0].iAddress[iKey], STDogs[iDogNumber, 0].iBytes[iKey], p_RecBuf);
                }
            }

            // A nonzero status gives "", the value callers treat as failure; a read of a blank
            // slot also yields "" after trimming.
            if (RetCode != 0) return "";
            else return FromBytesToString(buffDog);
        }
        /// <summary>
        /// 校验用户密码
        /// </summary>
        public unsafe bool VerifyPassword(bool bShowMessage)
        {
            byte bPassType;
            bPassType = bPasswordType;

            bResult = false;
            // The password is sent as the decimal text of the Password constant.
            RetCode = GDog.VerifyPassword(ulDogHandle, bPasswordType, Password.ToString(), &bPassType);
            if (RetCode == 0) bResult = true;
            else if (bShowMessage) MessageBox.Show("用户密码校验错误!");
            return bResult;
        }

        /// <summary>
        /// 打开加密锁
        /// </summary>
        public unsafe bool OpenDog(bool bShowMessage)
        {
            // The product name is copied byte by byte into a 16-byte zero-terminated buffer, so it
            // must stay under 16 characters. ulDogHandle is pinned so that GDog.OpenDog can write
            // the handle.
            char[] ch1 = new char[16];

            fixed (UInt32* p_Handle = &ulDogHandle)
            {
                ch1 = ProductNameText.ToCharArray(0, ProductNameText.Length);
                fixed (byte* p_Pass = new byte[16])
                {
                    for (int i = 0; i < ProductNameText.Length; i++)
                    {
                        p_Pass[i] = (byte)ch1[i];
                    }
                    p_Pass[ProductNameText.Length] = 0;
                    RetCode = GDog.OpenDog(OpenDogFlag, p_Pass, p_Handle);
                }
            }

            if (RetCode == 0) bResult = true;
            else
            {
                // Marks the failure in Reg[0] so that TestReg and Regist can see it.
                Reg[0] = -1;
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// 获取程序的当前流水号。
        /// </summary>
        public unsafe UInt32 GetProductSerialNumber()
        {
            UInt32 To;
            To = 0;

            RetCode = GDog.GetProductCurrentNo(ulDogHandle, &To);
            // A failure returns 0, which cannot be told apart from a serial number of 0.
            if (RetCode != 0) To = 0;
            return To;
        }
        /// <summary>
        /// 获取加密锁硬件编号
        /// </summary>
        public unsafe UInt32 GetHardSerialNumber()
        {
            UInt32 To;
            To = 0;
            byte[] HardInfo = new byte[13];
            UInt32 Len = 13;

            fixed (byte* p_Total = &HardInfo[0])
            {
                RetCode = GDog.GetDogInfo(ulDogHandle, p_Total, &Len);
            }
            // Bytes 0–3 are combined low byte first; for example, bytes 1, 2, 0, 0 give 1 + 2*256
            // = 513.
            if (RetCode == 0) To = HardInfo[0]
                + HardInfo[1] * 256u
                + HardInfo[2] * 256u * 256u
                + HardInfo[3] * 256u * 256u * 256u;
            return To;
        }

        /// <summary>
        /// 加密锁的时钟流水号。
        /// </summary>
        public unsafe UInt32 GetHardLiuShuiNumber()
        {
            UInt32 To = 0;
            byte[] HardInfo = new byte[13];
            UInt32 Len = 13;

            fixed (byte* p_Total = &HardInfo[0])
            {
                RetCode = GDog.GetDogInfo(ulDogHandle, p_Total, &Len);
            }
            // Combines bytes 4–7 of the same info block in the same low-byte-first order.
            if (RetCode == 0) To = HardInfo[4]
                + HardInfo[5] * 256u
                + HardInfo[6] * 256u * 256u
                + HardInfo[7] * 256u * 256u * 256u;
            return To;
        }

        public void CopyStringToBytes(String sFrom, byte[] cTo)
        {
            byte[] cFrom;
            cFrom = System.Text.Encoding.Default.GetBytes(sFrom); // 不包括最后的 "\0"

            CopyBytesToBytes(cFrom, cTo);
        }

        public byte[] FromStringToBytes(String sFrom)
        {
            byte[] cFrom;
            cFrom = System.Text.Encoding.Default.GetBytes(sFrom); // 不包括最后的 "\0"
            return cFrom;
        }

        public void CopyBytesToBytes(byte[] cFrom, byte[] cTo)
        {
            int i;

            // Copies up to the shorter length, then adds a zero terminator. For example, 5 bytes
            // into 128 set cTo[5]=0, 200 bytes into 128 overwrite cTo[127] with 0, and an empty
            // source sets cTo[0]=0.
            int ii = (cFrom.Length > cTo.Length) ? cTo.Length : cFrom.Length;
            for (i = 0; i < ii; i++) cTo[i] = cFrom[i];
            if (ii == 0) cTo[0] = 0;
            else if (ii >= cTo.Length) cTo[ii-1] = 0;
            else cTo[ii] = 0;
        }

        public String FromBytesToString(byte[] by)
        {
            // Changes the caller's array in place: from the first zero byte onward every byte
            // becomes a space. The result is then decoded and trimmed, so {65,66,0,67} gives "AB".
            bool bb = false;
            for (int i = 0; i < by.Length; i++)
            {
                if (bb) by[i] = 32;
                else
                    if (by[i] == 0)
                    {
                        by[i] = 32;
                        bb = true;
                    }
            }
            String s = System.Text.Encoding.Default.GetString(by);

            return s.Trim();
        }


        /// <summary>
        /// Every ADog gets the same ten-slot layout; for example, slot 4 starts at 141 and is 8
        /// bytes long. Only column 0 of each row receives Code1 and Code2.
        /// </summary>
        public void SetDogsCode()
        {
            int i, j;
            for (i = 0; i < 10; i++)
                for (j = 0; j < 10; j++)
                {
                    STDogs[i, j] = new ADog();

                    // 第0组，用于ST4.0、5.0，和ST6.0.
                    STDogs[i, j].iAddress[0] = 0;      // 最大可写128（0-127）
                    STDogs[i, j].iBytes[0] = 50;

                    STDogs[i, j].iAddress[1] = 51;     // 最大可写128（50-178）
                    STDogs[i, j].iBytes[1] = 39;

                    STDogs[i, j].iAddress[2] = 91;      // 最大可写128（90-218）
                    STDogs[i, j].iBytes[2] = 29;

                    STDogs[i, j].iAddress[3] = 121;     // 最大可写128（120-248）
                    STDogs[i, j].iBytes[3] = 18;

                    STDogs[i, j].iAddress[4] = 141;     // 最大可写128（140-268）
                    STDogs[i, j].iBytes[4] = 8;

                    STDogs[i, j].iAddress[5] = 151;     // 最大可写128（150-278）
                    STDogs[i, j].iBytes[5] = 8;

                    STDogs[i, j].iAddress[6] = 161;     // 最大可写128（160-288）
                    STDogs[i, j].iBytes[6] = 18;

                    STDogs[i, j].iAddress[7] = 181;     // 最大可写128（180-308）
                    STDogs[i, j].iBytes[7] = 18;

                    STDogs[i, j].iAddress[8] = 201;     // 最大可写128（200-328）
                    STDogs[i, j].iBytes[8] = 18;

                    STDogs[i, j].iAddress[9] = 221;     // 最大可写128（220-348）
                    STDogs[i, j].iBytes[9] = 18;

                    STDogs[i, j].Code1.Initialize();
                    STDogs[i, j].Code2.Initialize();
                }
            

            UInt64 c0 = 29900921;
            UInt64 c1 = 40603566;

            // Code1 is the decimal text of c0 and c1 repeated twice, 32 characters in all; Code2
            // is the text of c1 alone.
            string str = c0.ToString() + c1.ToString() + c0.ToString() + c1.ToString();
            for (i = 0; i < 10; i++)
            {
                CopyStringToBytes(str, STDogs[i, 0].Code1);
                CopyStringToBytes(c1.ToString(), STDogs[i, 0].Code2);
            }
        }
    }


    // 密码存储基本结构。
    public class ADog
    {
        /// <summary>
        /// Both arrays are indexed by the same slot key that RWDog receives.
        /// </summary>
        public uint[] iAddress = new uint[10];     // 字符串在加密锁中的存储启始地址。
        public uint[] iBytes = new uint[10];       // 字符串在加密锁中的存储字节数。

        /// <summary>
        /// The expected slot contents compared by TestPasword, stored zero-terminated by
        /// CopyStringToBytes.
        /// </summary>
        public byte[] Code1 = new byte[128];
        public byte[] Code2 = new byte[128];
    }
}

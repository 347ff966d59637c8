/*
 * Rebuilds a project's object graph from binary project data in the layout chosen by VersionMark:
 * 0 and 1 share an older compact layout (case 1 is marked 4.1), 2 is 4.2 and 3 is 5.0. A header
 * loader, LoadPjs42 or LoadPjs50, fills ThisPJ and the shared m_cST38Instrument buffer.
 * LoadAProject then walks BuildingsNumber building records; for each one, LoadABuilding reads
 * settlement points, error pairs and outline points, LoadASettlementPoint and LoadAPointsData read
 * the nested measurement records, and LoadALayersBuilding reads sub-layer buildings. Every read
 * advances one shared BinaryReader, so the calls must run in this order and each record must
 * consume exactly its stored size, or every later field shifts. Counts read earlier
 * (BuildingsNumber, PointsNumber, MeasureNumber, CXNum, NextLayersNum) decide how many records are
 * read next, and each list is built as a singly linked chain hung off its parent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace Settlement10x
{
    //*********************************************************************************************
    //   读入旧的工程文件
    //    version 1.3
    //*********************************************************************************************
    partial class TFunctions
    {
        //*********************************************************************************************
        //   读入4.2版的工程文件
        //*********************************************************************************************
        private Boolean LoadPjs42(BinaryReader br, TSTProject cProject)
        {
            // Bytes	Field Type	Label	                               Description
            //	128        String          FileName          Name of original file associated with this database (if applicable).
            //	128        String          Setname           Name of the Setname (if applicable).
            //	128        String          BuildUnit         BuildUnit(if applicable).
            //	128        String          DesignUnit        DesignUnit(if applicable).
            //	128        String          MeasureDate       MeasureDate(if applicable).
            //	32         String          Workers           Workers names(if applicable).
            //	4          Long            LockedTableID     Table level record locking information.
            //	4          Long            CheckedRecordID   Time stamp (if applicable).
            //	1          Byte            Status            Status.
            //	63         big             cPID              ProjectID
            //	128        string          ST38Instrument    Name of Instrument.   62，63存放备份工程文件类型,0或1 cST38Instrument[62] = lType;
            //	128        string          LoginPassword     LoginPassword.
            //	128        string          cPrjDxfBackGroundMapName cPrjDxfBackGroundMapName.
            //	128        string          EditPassword      EditPassword.
            //	32         string          PointRank         基准点等级.
            //	32         string          BasePointRank     工作基点等级.
            //	8          double          dMeasureLine      测量水准路线长度.
            //	1          boolean         bHaveLoginPassword
            //	1          boolean         bHaveEditPassword
            //	1          boolean         bCanLogin
            //	1          boolean         bCanEdit
            //	4          long            iBuildingsNumber  
            //	1          boolean         bPrjMap
            //	4          long            iSpotBx
            //	4          long            iSpotBy
            //	4          long            iSpotEx
            //	8792       string          cExtraData
            //	3          string
            //	128        string          cReserved
            //	4          long            iMagic1
            //	4          long            iMagic2
            try
            {
                // The fixed-width text fields are copied in file order into the project's existing
                // byte buffers. A 4.2 header is 10304 bytes in all: 705 bytes up to and including
                // the status byte, then 768 after ProjectID, then passwords, ranks, flags, 8792
                // bytes of extra data and the trailing reserve and magic words. Near the end of
                // the stream, ReadBytes returns a short array instead of throwing. The later
                // ReadByte, ReadDouble, ReadBoolean and ReadInt32 calls do throw
                // EndOfStreamException, which the catch below reports.
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.ProjectName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.SetName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.BuildUnit);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.DesignUnit);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.MeasureDate);
                // Workers is only 32 bytes, unlike the 128-byte fields before it; together with
                // the 32 skipped bytes and the status byte it brings the offset to 705.
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.Workers);

                // These 32 bytes sit between Workers and the status byte and are consumed without
                // being stored anywhere.
                br.ReadBytes(32);

                // The stored status byte is read only to advance the reader; the next line resets
                // it, so a project loaded from a 4.2 header always starts with Status 0.
                cProject.ThisPJ.Status = br.ReadByte();
                cProject.ThisPJ.Status = 0;

                //*******************************************************************************
                // 备份文件类型定义：
                //
                //  在新的备份文件中，ProjectID定义为： QX1GR080519，Q表示备份文件，X表示备份用的
                //    文件结构号码,为数字,按顺序接上。备份类型： 1表示 PJS， $DRB\$PJS，$YCB；2表示 MDB。
                //    G表示变形。后面接备份是第几级别备份，R表示备份时工程被锁定的标志；后面八位
                //    为备份时间，前六位为年月日，后二位为时，分暂时不备份  (pastime在以后的版本
                //    暂定为63位)。
                //
                //    备份文件可能是处理过的，也可能是没有处理的。
                //
                CopyBytesToBytes(br.ReadBytes(63), cProject.ThisPJ.ProjectID);
                //*******************************************************************************

                CopyBytesToBytes(br.ReadBytes(128), m_cST38Instrument);
                // The two password fields are copied as stored; the flags saying whether they
                // apply come later, after the ranks and the measuring-line length.
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.LoginPassword);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.DxfBackGroundMapName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.EditPassword);
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.PointRank);
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.BasePointRank);

                // LongOfMeasurementLine is an 8-byte double at offset 1344 of the header, directly
                // after the two 32-byte rank fields.
                cProject.ThisPJ.LongOfMeasurementLine = br.ReadDouble();

                // Four one-byte booleans follow with no padding, so BuildingsNumber is read at
                // offset 1356.
                cProject.ThisPJ.HaveLoginPassword = br.ReadBoolean();
                cProject.ThisPJ.HaveEditPassword = br.ReadBoolean();
                cProject.ThisPJ.CanLogin = br.ReadBoolean();
                cProject.ThisPJ.CanEdit = br.ReadBoolean();

                // BuildingsNumber drives the loop in LoadAProject; a value of zero or less makes
                // it read no building records at all.
                cProject.ThisPJ.BuildingsNumber = br.ReadInt32();

                cProject.ThisPJ.DrawingPrjBackGroundMap = br.ReadBoolean();

                // Skips the three 4-byte spot coordinates, the 8792-byte extra-data block and 3
                // bytes of padding. Together with the two 4-byte magic words below, this leaves
                // the reader on the first building record, even though none of these bytes is
                // stored.
                br.ReadBytes(4);
                br.ReadBytes(4);
                br.ReadBytes(4);
                br.ReadBytes(8792);
                br.ReadBytes(3);
                // cReserved takes the array returned by ReadBytes directly rather than copying
                // into an existing buffer, so at end of stream it can be shorter than 128 bytes.
                cProject.ThisPJ.cReserved = br.ReadBytes(128);
                br.ReadBytes(4);
                br.ReadBytes(4);
            }
            catch (Exception Oe)
            {
                // Any exception from the reads, such as EndOfStreamException on a truncated
                // stream, is shown to the user and turned into a false result. The reader stays at
                // whatever position the failing read reached.
                MessageBox.Show("工程文件操作错误。" + Oe.Message);
                return false;
            }
            return true;
        }


        //**********************************************************************************************
        //   读入 4.2 版的系统文件数据
        //   只保留偶数最小级数数据，不再使用阈值，也不使用已经被改正的关系矫正
        //***********************************************************************************************
        private Boolean LoadSysConfig42(BinaryReader br, TSTProject cProject)
        {
            //  Bytes	Field Type	Label	                        Description
            //	128        string          FilesPath         This system will be this path.
            //	4          long            sizeForm          sizeForm
            //	1          boolean         isMaximized       isMaximized
            //	1          boolean         ExactPoint
            //	4          long            GraphicsPointR    GraphicsPointR
            //	4          long            ThisMarkPointR    ThisMarkPointR
            //	128        string          NamesFont         NamesFont
            //	128        string          NumbersFont       NumbersFont
            //	128        string          BuildingsNameFont BuildingsNameFont
            //	128        string          BuildingsFont     BuildingsFont
            //	128        string          BuildingsDataFont BuildingsDataFont
            //	128        string          TitlesFont        TitlesFont
            //	128        string          ForceReading      ForceReading
            //	32         string          FDefPointRank     Default points rank in finding.
            //	6356       string          NewPBackMap
            //	1          boolean         support_GSI       support_GSI
            //	1          boolean         support_SOKKIA    support_SOKKIA
            //	1          boolean         SUPPORT_NOUS       support_NOUS
            //	1          boolean         SUPPORT_WILD       SUPPORT_WILD
            //	1          boolean         SUPPORT_TOPCON     SUPPORT_TOPCON
            //	128        string           cReserved           cReserved
            //	4          long             iMagic1             iMagic1
            //	4          long             iMagic2             iMagic2;

            return true;
        }

        //*********************************************************************************************
        //
        //    读入 5.0 的工程文件
        //
        //**********************************************************************************************
        private Boolean LoadPjs50(BinaryReader br, TSTProject cProject)
        {
            //    128        String          FileName          Name of original file associated with this database (if applicable).
            //    128        String          Setname           Name of the Setname (if applicable).
            //    128        String          BuildUnit         BuildUnit(if applicable).
            //    128        String          DesignUnit        DesignUnit(if applicable).
            //    128        String          MeasureDate       MeasureDate(if applicable).
            //    32         String          Workers           Workers names(if applicable).
            //    4          Long            LockedTableID     Table level record locking information.
            //    4          Long            CheckedRecordID   Time stamp (if applicable).
            //    1          Byte            Status            Status.
            //    63         big             cPID              ProjectID
            //    128        string          ST38Instrument    Name of Instrument.   62，63存放备份工程文件类型,0或1 cST38Instrument[62] = lType;
            //    128        string          LoginPassword     LoginPassword.
            //    128        string          cPrjDxfBackGroundMapName cPrjDxfBackGroundMapName.
            //    128        string          EditPassword      EditPassword.
            //    32         string          PointRank         基准点等级.
            //    32         string          BasePointRank     工作基点等级.
            //    8          double          dMeasureLine      测量水准路线长度.
            //    1          boolean         bHaveLoginPassword
            //    1          boolean         bHaveEditPassword
            //    1          boolean         bCanLogin
            //    1          boolean         bCanEdit
            //    4          long            iBuildingsNumber  
            //    1          boolean         bPrjMap
            //    4          long            iSpotBx
            //    4          long            iSpotBy
            //    4          long            iSpotEx
            //    191728     string          cExtraData
            //    3          string
            //    128        string          cReserved
            //    4          long            iMagic1
            //    4          long            iMagic2

            try
            {
                // Uses the same field order and offsets as LoadPjs42. Only the extra-data block
                // differs, 191728 bytes instead of 8792, so a 5.0 header is 10304 − 8792 + 191728
                // = 193240 bytes.
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.ProjectName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.SetName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.BuildUnit);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.DesignUnit);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.MeasureDate);
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.Workers);

                // As in the 4.2 header, these 32 bytes are consumed and discarded.
                br.ReadBytes(32);

                // Status is consumed and then forced to 0, exactly as in LoadPjs42.
                cProject.ThisPJ.Status = br.ReadByte();
                cProject.ThisPJ.Status = 0;

                //*******************************************************************************
                // 备份文件类型定义：
                //
                //  在新的备份文件中，ProjectID定义为： QX1GR080519，Q表示备份文件，X表示备份用的
                //    文件结构号码,为数字,按顺序接上。备份类型： 1表示 PJS， $DRB\$PJS，$YCB；2表示 MDB。
                //    G表示变形。后面接备份是第几级别备份，R表示备份时工程被锁定的标志；后面八位
                //    为备份时间，前六位为年月日，后二位为时，分暂时不备份  (pastime在以后的版本
                //    暂定为63位)。
                //
                //    备份文件可能是处理过的，也可能是没有处理的。
                //
                CopyBytesToBytes(br.ReadBytes(63), cProject.ThisPJ.ProjectID);
                //*******************************************************************************


                CopyBytesToBytes(br.ReadBytes(128), m_cST38Instrument);
                // Password, background-map and rank fields follow the instrument name at the same
                // offsets as in the 4.2 header.
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.LoginPassword);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.DxfBackGroundMapName);
                CopyBytesToBytes(br.ReadBytes(128), cProject.ThisPJ.EditPassword);
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.PointRank);
                CopyBytesToBytes(br.ReadBytes(32), cProject.ThisPJ.BasePointRank);

                cProject.ThisPJ.LongOfMeasurementLine = br.ReadDouble();

                cProject.ThisPJ.HaveLoginPassword = br.ReadBoolean();
                cProject.ThisPJ.HaveEditPassword = br.ReadBoolean();
                cProject.ThisPJ.CanLogin = br.ReadBoolean();
                cProject.ThisPJ.CanEdit = br.ReadBoolean();

                // BuildingsNumber sets how many building records LoadAProject reads after this
                // header.
                cProject.ThisPJ.BuildingsNumber = br.ReadInt32();

                cProject.ThisPJ.DrawingPrjBackGroundMap = br.ReadBoolean();

                br.ReadBytes(4);
                br.ReadBytes(4);
                br.ReadBytes(4);
                // The large extra-data block is read into a discarded array; this is the only size
                // difference from the 4.2 header.
                br.ReadBytes(191728);
                br.ReadBytes(3);
                // As in LoadPjs42, cReserved is whatever array ReadBytes returned, possibly short
                // at end of stream.
                cProject.ThisPJ.cReserved = br.ReadBytes(128);
                br.ReadBytes(4);
                br.ReadBytes(4);
            }
            catch (Exception Oe)
            {
                // Failures are reported the same way as in LoadPjs42: a message box and a false
                // result, with the reader left where the failing read stopped.
                MessageBox.Show("工程文件操作错误。" + Oe.Message);
                return false;
            }
            return true;
        }

        //*********************************************************************************************
        //     接着读入计算参数
        //    same for 4.1, Update Etc.
        //*********************************************************************************************
        private Boolean LoadBuildingsThisData(BinaryReader br, Building cBuilding)
        {
            // Bytes Field Type     Label
            //  128     String          BuildingName    建筑物工程名字1   Building Works Name.
            //	128     String          StructType      结构划型1   Structural Types:Column,Wall 
            //	128     String          BaseType1       地基上部划分及基础类型1   Groud Top Type:The first level.
            //	116     String          BaseType2       地基上部划分及基础类型2   Groud Top Type:The second level.
            //	12      String          JDDate          起始计算时间   Start data. 
            //	128     String          UseFor          Used for.  基础形式及附加信息 
            //	4       Long            BuildingID      Table level record locking information
            //	4       Long            Checked         Time stamp (if applicable).
            //	4       Long            Layers          分层  Parts.
            //	4       Long            PointsNumber       Number of points in this table.
            //	4       Long            OutLinePointsNumber   Number of points in this table.
            //	4       Long            ErrorPairsNumber   Number of points in this table.
            //	128     String          PartLineNotes   分层界限描述
            //	1       boolean         HaveRotationAngleAndX0Y0    是否有旋转矩阵 flag of Have RotationAngleAndX0Y0 
            //	1       boolean         WarningSettlement            警报开关flag of Warning WarningSettlement 
            //	1       boolean         WarningErrors       警报开关flag of Warning WarningErrors 
            //	1       boolean         WarningTitle     警报开关flag of Warning WarningTitle 
            //	1       boolean         WarningSpeed        警报开关  flag of Warning WarningSpeed         
            //	1       boolean         DrawingBackGroundMap       绘图背景图打开开关     
            //	8       Double          RotationAngle        旋转角  Rotation Angle
            //	8       Double          RotationX0        X0      Rotation X0         
            //	8       Double          RotationY0        Y0      Rotation Y0            
            //	8       Double          MaxErrorTitle       MaxErrorTitle
            //	8       Double          MaxSettlementSpeed       MaxSettlementSpeed
            //	4       Long            DaysOfPerTime       计算倍数   DaysOfPerTime
            //	4       Long            MeasureTimes        实测次数   MeasureTimes
            //	8       Double          MaxSettlement       允许最大沉降  MaxSettlement
            //	8       Double          MaxErrorSettlement  允许最大平均闭合差  MaxErrorSettlement
            //	4       Long            WarningFrom         WarningFrom 警报开关
            //	1       boolean          AutoWarning         自动警报
            //	1       boolean         bWarning        自动警报
            //	1       boolean         WarningAllErrorPairs   All点之间的警报开关
            //	1       boolean
            //	4       Long            cWarnPointType            警报类型0、Error1、Speed2、Title3  
            //	1       byte            BuildingID  
            //  1       byte            cUnitDaysOfPerTime

            //	4       Long          f1     
            //	4       Long          f2  
            //	4       Long          f3     
            //	4       Long          f4     
            //	4       Boolean       f5  
            //	4       Boolean       f6     
            //	32      string        Checker
            //	1       byte          BStatus
            //	1       byte          NextLayersNum
            //	30      string        Instrument
            //	28      string        Workers
            //	2       string
            //	4       long          iWarnFrom
            //	4       long          iSNum
            //	4       long          iErrorSettlement 
            //	4       long          iErrorPairsNumber
            //	4       long          iData8     
            //	4       long          iData9     
            //	4       long          iData10    
            //	4       long          iData11    
            //	4       long          iData12    
            //	4       long          iData13    
            //	4       long          iData14
            CopyBytesToBytes(br.ReadBytes(128), cBuilding.ThisData.BuildingName);
            // Reads one 1032-byte 5.0 building record. The fields follow the order of these reads,
            // not the table above: after the four name and type fields and JDDate come
            // PartLineNotes, Layers and UseFor. There is no try/catch, so a truncated stream makes
            // the first numeric read throw EndOfStreamException out to LoadAProject or
            // LoadALayersBuilding. The method always returns true.
            CopyBytesToBytes(br.ReadBytes(128), cBuilding.ThisData.StructType);
            CopyBytesToBytes(br.ReadBytes(128), cBuilding.ThisData.BaseType1);
            CopyBytesToBytes(br.ReadBytes(116), cBuilding.ThisData.BaseType2);
            // JDDate ends at offset 512. PartLineNotes, the 4-byte Layers and UseFor follow, which
            // places the rotation flag at offset 772.
            CopyBytesToBytes(br.ReadBytes(12), cBuilding.ThisData.JDDate);
            CopyBytesToBytes(br.ReadBytes(128), cBuilding.ThisData.PartLineNotes);
            cBuilding.ThisData.Layers = br.ReadInt32();
            CopyBytesToBytes(br.ReadBytes(128), cBuilding.ThisData.UseFor);


            cBuilding.ThisData.HaveRotationAngleAndX0Y0 = br.ReadBoolean();
            br.ReadBytes(2);
            // This 1-byte skip together with the 2 bytes above it pads after the rotation flag,
            // as in the 4.2 header, so the 8-byte rotation doubles start 4 bytes after the UseFor
            // field ends.
            br.ReadByte();
            // The three rotation values are 8-byte doubles at offsets 776, 784 and 792.
            cBuilding.ThisData.RotationAngle = br.ReadDouble();
            cBuilding.ThisData.RotationX0 = br.ReadDouble();
            cBuilding.ThisData.RotationY0 = br.ReadDouble();

            // Skips 4 bytes at offset 800, so DegPointsNumber is read at 804.
            br.ReadBytes(4);

            cBuilding.ThisData.DegPointsNumber = br.ReadInt32(); //only need fist vaule.//

            // MaxErrorTitle is a double here, unlike the 4-byte single in the version 0/1 layout
            // in LoadAProject.
            cBuilding.ThisData.MaxErrorTitle = br.ReadDouble();
            // These five flags are read as stored. LoadAProject and LoadALayersBuilding set all
            // four Warning flags back to true after LoadABuilding returns, so only
            // DrawingBackGroundMap keeps its stored value.
            cBuilding.ThisData.WarningSettlement = br.ReadBoolean();
            cBuilding.ThisData.WarningErrors = br.ReadBoolean();
            cBuilding.ThisData.WarningSpeed = br.ReadBoolean();
            cBuilding.ThisData.WarningTitle = br.ReadBoolean();
            cBuilding.ThisData.DrawingBackGroundMap = br.ReadBoolean();
            // BuildingID is taken from the file in 5.0. The 4.2 reader in LoadAProject skips this
            // byte and derives the ID from the building name instead.
            cBuilding.ThisData.BuildingID = br.ReadByte();
            cBuilding.ThisData.bWarning = br.ReadBoolean();
            br.ReadByte();
            // f1 to f6 are six 4-byte singles covering offsets 824 to 847.
            cBuilding.ThisData.f1 = br.ReadSingle();
            cBuilding.ThisData.f2 = br.ReadSingle();
            cBuilding.ThisData.f3 = br.ReadSingle();
            cBuilding.ThisData.f4 = br.ReadSingle();
            cBuilding.ThisData.f5 = br.ReadSingle();
            cBuilding.ThisData.f6 = br.ReadSingle();

            // Checker starts at offset 848. The 4 bytes after it are skipped before the single
            // NextLayersNum byte.
            CopyBytesToBytes(br.ReadBytes(32), cBuilding.ThisData.Checker);
            br.ReadBytes(4);
            // NextLayersNum sets how many sub-layer records LoadALayersBuilding reads after this
            // building's points, so every later read depends on this count.
            cBuilding.ThisData.NextLayersNum = br.ReadByte();
            CopyBytesToBytes(br.ReadBytes(32), cBuilding.ThisData.Instrument);
            cBuilding.ThisData.BStatus = br.ReadByte();
            // Workers gets 30 bytes here. The 4.2 reader takes 28 bytes plus 2 skipped, so both
            // layouts reach the same offset, 948.
            CopyBytesToBytes(br.ReadBytes(30), cBuilding.ThisData.Workers);
            // The skipped byte sits where the table places cUnitDaysOfPerTime; that field is
            // forced to 0 instead of being read.
            br.ReadBytes(1);
            cBuilding.ThisData.cUnitDaysOfPerTime = 0;

            // cWarnPointType and WarningAllErrorPairs take one byte each, followed by one padding
            // byte, which brings the offset to 952.
            cBuilding.ThisData.cWarnPointType = br.ReadByte();
            cBuilding.ThisData.WarningAllErrorPairs = br.ReadBoolean();
            br.ReadBytes(1);

            // Checked is a 4-byte int at 952; the two 2-byte gaps after it put MaxSettlementSpeed
            // at 960.
            cBuilding.ThisData.Checked = br.ReadInt32();
            br.ReadBytes(2);
            br.ReadBytes(2);
            cBuilding.ThisData.MaxSettlementSpeed = br.ReadDouble();
            cBuilding.ThisData.DaysOfPerTime = br.ReadInt32();
            cBuilding.ThisData.MeasureTimes = br.ReadInt32();
            cBuilding.ThisData.MaxSettlement = br.ReadDouble();
            cBuilding.ThisData.MaxErrorSettlement = br.ReadDouble();
            // WarningFrom and AutoWarning close the thresholds block; the 3 bytes skipped after
            // AutoWarning bring the offset to 1000.
            cBuilding.ThisData.WarningFrom = br.ReadInt32();
            cBuilding.ThisData.AutoWarning = br.ReadBoolean();
            br.ReadBytes(3);
            br.ReadBytes(4); //not use ,no have point//
            // The three counts read here, each next to an unused 4-byte word, decide how many
            // outline, error-pair and settlement-point records LoadABuilding reads next.
            cBuilding.ThisData.OutLinePointsNumber = br.ReadInt32();
            br.ReadBytes(4); //not use ,no have ErrorPairs
            cBuilding.ThisData.ErrorPairsNumber = br.ReadInt32();
            cBuilding.ThisData.PointsNumber = br.ReadInt32();
            // These final 12 skipped bytes end the record at 1032 bytes.
            br.ReadBytes(4 * 3);
            return true;
        } //end Sub 

        //****************************************************************************
        //    读建筑物数据
        //    same for 4.2
        //****************************************************************************
        private Boolean LoadAProject(BinaryReader br, TSTProject cProject, Int32 VersionMark)
        {
            // Builds the project's building chain: the first Building becomes cProject.BNext, and
            // each later one is linked through the previous node's BNext. For each building, its
            // own record is read in the layout chosen by VersionMark, then its points, then its
            // time data, then its sub-layers. This order is fixed because the data sits
            // consecutively in the stream.
            Building pBuilding = null;
            for (int iBNum = 0; iBNum < cProject.ThisPJ.BuildingsNumber; iBNum++)
            {
                if (iBNum == 0)
                {
                    // Every Building is constructed with the project's Cfg and 0. When
                    // BuildingsNumber is zero or less, the loop body never runs and cProject.BNext
                    // is not assigned.
                    pBuilding = new Building(cProject.Cfg, 0);
                    cProject.BNext = pBuilding;
                }
                else
                {
                    pBuilding.BNext = new Building(cProject.Cfg, 0);
                    pBuilding = pBuilding.BNext;
                }

                switch (VersionMark)
                {
                    // Versions 0 and 1 share a compact 548-byte building record with 100-byte
                    // names, 4-byte single thresholds and an integer-encoded rotation.
                    case 0:
                    case 1:
                        //***************************************************************
                        CopyBytesToBytes(br.ReadBytes(100), pBuilding.ThisData.BuildingName);
                        CopyBytesToBytes(br.ReadBytes(100), pBuilding.ThisData.StructType);
                        CopyBytesToBytes(br.ReadBytes(100), pBuilding.ThisData.BaseType1);
                        CopyBytesToBytes(br.ReadBytes(30), pBuilding.ThisData.BaseType2);
                        CopyBytesToBytes(br.ReadBytes(70), pBuilding.ThisData.PartLineNotes);
                        // Unless the first byte of the 70-byte PartLineNotes is 91, that first
                        // byte is cleared to 0.
                        if (pBuilding.ThisData.PartLineNotes[0] != 91) pBuilding.ThisData.PartLineNotes[0] = 0;  //备份。

                        pBuilding.ThisData.Layers = br.ReadInt32();
                        CopyBytesToBytes(br.ReadBytes(36), pBuilding.ThisData.UseFor);
                        // The rotation flag is stored as an integer. Only the exact value 1000
                        // turns it on; 0, 1 or any other value leaves it false.
                        Int32 iB = br.ReadInt32();
                        pBuilding.ThisData.HaveRotationAngleAndX0Y0 = false;
                        if (iB == 1000) pBuilding.ThisData.HaveRotationAngleAndX0Y0 = true;
                        iB = br.ReadInt32();
                        // The angle is stored as an integer scaled by 100000, so a stored 157080
                        // becomes 1.5708. The float divisor is widened to double for the division.
                        // X0 and Y0 are whole numbers with no scaling.
                        pBuilding.ThisData.RotationAngle = (Double)iB / 100000.0f;
                        iB = br.ReadInt32();
                        pBuilding.ThisData.RotationX0 = (Double)iB;
                        iB = br.ReadInt32();
                        pBuilding.ThisData.RotationY0 = (Double)iB;
                        // Skips 4 bytes before DegPointsNumber, as the later layouts do.
                        br.ReadBytes(4);
                        pBuilding.ThisData.DegPointsNumber = br.ReadInt32();

                        // Thresholds in this layout are read as 4-byte singles, not as the doubles
                        // used in 4.2 and 5.0.
                        pBuilding.ThisData.MaxErrorTitle = br.ReadSingle();
                        pBuilding.ThisData.WarningSettlement = br.ReadBoolean();
                        pBuilding.ThisData.WarningErrors = br.ReadBoolean();
                        pBuilding.ThisData.WarningSpeed = br.ReadBoolean();
                        pBuilding.ThisData.WarningTitle = br.ReadBoolean();
                        pBuilding.ThisData.DrawingBackGroundMap = br.ReadBoolean();

                        // Skips 20 bytes that have no field in this layout.
                        br.ReadBytes(20);

                        pBuilding.ThisData.WarningAllErrorPairs = br.ReadBoolean();
                        // Checked is only 2 bytes in this layout, and WarningFrom below is a
                        // 16-bit value as well.
                        pBuilding.ThisData.Checked = br.ReadInt16();
                        pBuilding.ThisData.MaxSettlementSpeed = br.ReadSingle();
                        pBuilding.ThisData.DaysOfPerTime = br.ReadInt32();
                        pBuilding.ThisData.MeasureTimes = br.ReadInt32();
                        pBuilding.ThisData.MaxSettlement = br.ReadSingle();
                        pBuilding.ThisData.MaxErrorSettlement = br.ReadSingle();
                        pBuilding.ThisData.WarningFrom = br.ReadInt16();
                        pBuilding.ThisData.AutoWarning = br.ReadBoolean();
                        // After AutoWarning, one padding byte and an unused 4-byte word come
                        // before OutLinePointsNumber.
                        br.ReadBytes(1);
                        br.ReadBytes(4);
                        pBuilding.ThisData.OutLinePointsNumber = br.ReadInt32();
                        br.ReadBytes(4); //not use ,no have ErrorPairs

                        // ErrorPairsNumber and PointsNumber size the lists that LoadABuilding
                        // reads next; the 8 skipped bytes after them end the 548-byte record.
                        pBuilding.ThisData.ErrorPairsNumber = br.ReadInt32();
                        pBuilding.ThisData.PointsNumber = br.ReadInt32();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        // ***********************************
                        m_cST38Instrument[62] = 0;
                        // This layout has no per-building instrument field, so every building
                        // takes the header's instrument name from the shared m_cST38Instrument
                        // buffer. Byte 62 of that buffer, which the header layout lists as holding
                        // the backup file type, is cleared first. This depends on LoadPjs42 or
                        // LoadPjs50 having filled the buffer earlier.
                        String cIn = FromBytesToString(m_cST38Instrument);
                        CopyStringToBytes(cIn, pBuilding.ThisData.Instrument);
                        // A building whose name equals one of the two fixed labels gets BuildingID
                        // 3 or 4; any other name leaves BuildingID unchanged.
                        if (CompareBytes(pBuilding.ThisData.BuildingName, "工作基点") == 0)
                            pBuilding.ThisData.BuildingID = 3;
                        else if (CompareBytes(pBuilding.ThisData.BuildingName, "基点高差") == 0)
                            pBuilding.ThisData.BuildingID = 4;

                        //***************************************************************
                        break;
                    // The 4.2 building record has the same 1032-byte size and offsets as the 5.0
                    // record read by LoadBuildingsThisData. Here, several of the fields that 5.0
                    // keeps are skipped or given defaults.
                    case 2: //4.2

                        CopyBytesToBytes(br.ReadBytes(128), pBuilding.ThisData.BuildingName);
                        CopyBytesToBytes(br.ReadBytes(128), pBuilding.ThisData.StructType);
                        CopyBytesToBytes(br.ReadBytes(128), pBuilding.ThisData.BaseType1);
                        CopyBytesToBytes(br.ReadBytes(116), pBuilding.ThisData.BaseType2);
                        CopyBytesToBytes(br.ReadBytes(12), pBuilding.ThisData.JDDate);
                        CopyBytesToBytes(br.ReadBytes(128), pBuilding.ThisData.PartLineNotes);
                        pBuilding.ThisData.Layers = br.ReadInt32();
                        CopyBytesToBytes(br.ReadBytes(128), pBuilding.ThisData.UseFor);

                        // One flag byte plus 3 padding bytes put the rotation doubles at offset
                        // 776, as in 5.0.
                        pBuilding.ThisData.HaveRotationAngleAndX0Y0 = br.ReadBoolean();
                        br.ReadBytes(3);
                        pBuilding.ThisData.RotationAngle = br.ReadDouble();
                        pBuilding.ThisData.RotationX0 = br.ReadDouble();
                        pBuilding.ThisData.RotationY0 = br.ReadDouble();
                        br.ReadBytes(4);
                        pBuilding.ThisData.DegPointsNumber = br.ReadInt32();

                        pBuilding.ThisData.MaxErrorTitle = br.ReadDouble();
                        pBuilding.ThisData.WarningSettlement = br.ReadBoolean();
                        pBuilding.ThisData.WarningErrors = br.ReadBoolean();
                        pBuilding.ThisData.WarningSpeed = br.ReadBoolean();
                        pBuilding.ThisData.WarningTitle = br.ReadBoolean();
                        pBuilding.ThisData.DrawingBackGroundMap = br.ReadBoolean();
                        // The skipped byte is where 5.0 keeps BuildingID. For 4.2, the ID is
                        // decided from the building name further down.
                        br.ReadByte();
                        pBuilding.ThisData.BuildingID = 0;
                        // bWarning is read here but set to true again after the record ends, and
                        // f1 to f6 are likewise read and then set back to 0.
                        pBuilding.ThisData.bWarning = br.ReadBoolean();
                        br.ReadByte();
                        pBuilding.ThisData.f1 = br.ReadSingle();
                        pBuilding.ThisData.f2 = br.ReadSingle();
                        pBuilding.ThisData.f3 = br.ReadSingle();
                        pBuilding.ThisData.f4 = br.ReadSingle();
                        pBuilding.ThisData.f5 = br.ReadSingle();
                        pBuilding.ThisData.f6 = br.ReadSingle();

                        CopyBytesToBytes(br.ReadBytes(32), pBuilding.ThisData.Checker);
                        // Skips 4 bytes and the NextLayersNum byte. With NextLayersNum forced to
                        // 0, LoadALayersBuilding reads no sub-layers for a 4.2 building.
                        br.ReadBytes(4);
                        br.ReadByte();
                        pBuilding.ThisData.NextLayersNum = 0;
                        CopyBytesToBytes(br.ReadBytes(32), pBuilding.ThisData.Instrument);
                        // The skipped byte is the 5.0 BStatus slot, so BStatus is set to 0
                        // instead.
                        br.ReadByte();
                        pBuilding.ThisData.BStatus = 0;
                        // Workers is 28 bytes plus 2 skipped, covering the same 30 bytes the 5.0
                        // reader takes.
                        CopyBytesToBytes(br.ReadBytes(28), pBuilding.ThisData.Workers);
                        br.ReadBytes(2);
                        // The next two skipped bytes are the cUnitDaysOfPerTime and cWarnPointType
                        // slots, and both fields default to 0.
                        br.ReadByte();
                        pBuilding.ThisData.cUnitDaysOfPerTime = 0;
                        br.ReadByte();
                        pBuilding.ThisData.cWarnPointType = 0;
                        pBuilding.ThisData.WarningAllErrorPairs = br.ReadBoolean();
                        br.ReadBytes(1);

                        // Checked is a 4-byte int followed by 4 skipped bytes, so
                        // MaxSettlementSpeed starts at offset 960.
                        pBuilding.ThisData.Checked = br.ReadInt32();
                        br.ReadBytes(4);
                        pBuilding.ThisData.MaxSettlementSpeed = br.ReadDouble();
                        pBuilding.ThisData.DaysOfPerTime = br.ReadInt32();
                        pBuilding.ThisData.MeasureTimes = br.ReadInt32();
                        pBuilding.ThisData.MaxSettlement = br.ReadDouble();
                        pBuilding.ThisData.MaxErrorSettlement = br.ReadDouble();
                        pBuilding.ThisData.WarningFrom = br.ReadInt32();
                        pBuilding.ThisData.AutoWarning = br.ReadBoolean();
                        br.ReadBytes(3);
                        br.ReadBytes(4);
                        // As in 5.0, the outline, error-pair and point counts read here size the
                        // lists that LoadABuilding reads for this building.
                        pBuilding.ThisData.OutLinePointsNumber = br.ReadInt32();
                        br.ReadBytes(4); //not use ,no have ErrorPairs
                        pBuilding.ThisData.ErrorPairsNumber = br.ReadInt32();
                        pBuilding.ThisData.PointsNumber = br.ReadInt32();
                        // These final 12 skipped bytes end the record at offset 1032.
                        br.ReadBytes(4 * 3);

                        // From here on, the fields below are reset regardless of what was read
                        // above: Checker and Workers have their first byte cleared, and
                        // BuildingID, bWarning, f1 to f6 and the one-byte settings get fixed
                        // values.
                        pBuilding.ThisData.Checker[0] = 0;
                        pBuilding.ThisData.Workers[0] = 0;

                        pBuilding.ThisData.BuildingID = 0;
                        pBuilding.ThisData.bWarning = true;
                        pBuilding.ThisData.f1 = 0.0f;
                        pBuilding.ThisData.f2 = 0.0f;
                        pBuilding.ThisData.f3 = 0.0f;
                        pBuilding.ThisData.f4 = 0.0f;
                        pBuilding.ThisData.f5 = 0.0f;
                        pBuilding.ThisData.f6 = 0.0f;
                        pBuilding.ThisData.cWarnPointType = 0;
                        pBuilding.ThisData.cUnitDaysOfPerTime = 0;
                        pBuilding.ThisData.BStatus = 0;
                        pBuilding.ThisData.NextLayersNum = 0;


                        // As in the version 0/1 branch, the instrument name comes from the shared
                        // header buffer. It is copied into the same Instrument buffer that this
                        // record's 32 bytes filled. BuildingID then becomes 3 or 4 only for the
                        // two fixed names and otherwise stays 0.
                        m_cST38Instrument[62] = 0;
                        String cIn1 = FromBytesToString(m_cST38Instrument);
                        CopyStringToBytes(cIn1, pBuilding.ThisData.Instrument);
                        if (CompareBytes(pBuilding.ThisData.BuildingName, "工作基点") == 0)
                            pBuilding.ThisData.BuildingID = 3;
                        else if (CompareBytes(pBuilding.ThisData.BuildingName, "基点高差") == 0)
                            pBuilding.ThisData.BuildingID = 4;
                        //*************
                        break;
                    // 5.0 records are read by LoadBuildingsThisData, which already forces the unit
                    // byte to 0; it is set to 0 again here.
                    case 3: //5.0
                        LoadBuildingsThisData(br, pBuilding);
                        pBuilding.ThisData.cUnitDaysOfPerTime = 0;
                        break;
                    // An unknown VersionMark reads no building record, and none of the nested
                    // readers has a branch that consumes bytes for it, so the building keeps its
                    // constructed contents.
                    default:
                        break;
                }

                // Points, error pairs and outline points follow the building record directly in
                // the stream, so this call must come before anything else reads from br.
                LoadABuilding(br, pBuilding, VersionMark);
                // All four warning flags are turned on after loading, whatever the stream held.
                pBuilding.ThisData.WarningSettlement = true;
                pBuilding.ThisData.WarningErrors = true;
                pBuilding.ThisData.WarningSpeed = true;
                pBuilding.ThisData.WarningTitle = true;
                //BuildingsTimeDate	
                GetBuildingsTimeDate(pBuilding);
                //NextLayers
                LoadALayersBuilding(br, pBuilding, cProject, VersionMark);
            }//  iBNum `
            // Always returns true; read failures surface as exceptions, not as a false result.
            return true;
        }//     end 

        //*****************************************************************************************
        //    读一个测量数据
        //      same for 4.2 and 5.0
        //*****************************************************************************************
        private Boolean LoadAPointsData(BinaryReader br, PointsData cPData, Int32 VersionMark)
        {
            // Builds the CX chain under one measurement, CXNum nodes in all: the first TCXData
            // goes to cPData.CXNext and later ones link through Next.
            TCXData pCXData = null;
            for (int iPt1 = 0; iPt1 < cPData.ThisData.CXNum; iPt1++)
            {
                if (iPt1 == 0)
                {
                    pCXData = new TCXData();
                    cPData.CXNext = pCXData;
                }
                else
                {
                    pCXData.Next = new TCXData();
                    pCXData = pCXData.Next;
                }

                //***********************************************
                switch (VersionMark)
                {
                    // Only the 5.0 layout stores CX records; for versions 0 to 2, nodes are
                    // created but no bytes are consumed. On the 4.2 path, LoadASettlementPoint
                    // sets CXNum to 0, so no nodes are created there at all.
                    case 0:
                    case 1:
                    case 2:
                        break;
                    case 3:
                        // A 5.0 CX record is 208 bytes: four doubles, 16 skipped bytes, two more
                        // doubles, two day counts, the 112-byte ch and 16-byte UnitNum buffers,
                        // and 8 trailing bytes.
                        pCXData.ThisData.SD = br.ReadDouble();
                        pCXData.ThisData.WY = br.ReadDouble();
                        pCXData.ThisData.ThisWY = br.ReadDouble();
                        pCXData.ThisData.TotalWY = br.ReadDouble();
                        br.ReadBytes(16);
                        pCXData.ThisData.D5 = br.ReadDouble();
                        pCXData.ThisData.D6 = br.ReadDouble();
                        pCXData.ThisData.ThisDays = br.ReadInt32();
                        pCXData.ThisData.TotalDays = br.ReadInt32();
                        CopyBytesToBytes(br.ReadBytes(112), pCXData.ThisData.ch);
                        CopyBytesToBytes(br.ReadBytes(16), pCXData.ThisData.UnitNum);
                        // The int read here is discarded, along with the 4 bytes after it.
                        br.ReadInt32();
                        br.ReadBytes(4);
                        break;
                    default:
                        break;
                }

            }//iPt1
            return true;
        }// end Private 

        //************************************************************************************
        //    读沉降点数据
        //   Layer have no outline no difpoints no ErrorPair
        //***********************************************************************************
        private Boolean LoadASettlementPoint(BinaryReader br, SettlementPoints cSPts, Int32 VersionMark)
        {
            // Builds the measurement chain of one settlement point: MeasureNumber PointsData
            // nodes, the first hung on cSPts.PNext. Each measurement's CX records are read right
            // after it by LoadAPointsData, so measurements and their CX data interleave in the
            // stream.
            PointsData pPData = null;
            for (int iNPt1 = 0; iNPt1 < cSPts.ThisData.MeasureNumber; iNPt1++)
            {
                if (iNPt1 == 0)
                {
                    pPData = new PointsData();
                    cSPts.PNext = pPData;
                }
                else
                {
                    pPData.Next = new PointsData();
                    pPData = pPData.Next;
                }
                //***********************************************

                switch (VersionMark)
                {
                    // Version 0 uses 24 bytes per measurement, with a 4-byte single height and
                    // load.
                    case 0:
                        pPData.ThisData.Year = br.ReadInt32();
                        pPData.ThisData.Month = br.ReadInt32();
                        pPData.ThisData.Day = br.ReadInt32();
                        pPData.ThisData.Height = br.ReadSingle();
                        pPData.ThisData.Loads = br.ReadSingle();
                        br.ReadBytes(4);
                        break;

                    // Version 1 uses 40 bytes per measurement. The 4 bytes skipped after the date
                    // put Height at offset 16, and 8 trailing bytes end the record.
                    case 1://            4.1 ver
                        pPData.ThisData.Year = br.ReadInt32();
                        pPData.ThisData.Month = br.ReadInt32();
                        pPData.ThisData.Day = br.ReadInt32();
                        br.ReadBytes(4);
                        pPData.ThisData.Height = br.ReadDouble();
                        pPData.ThisData.Loads = br.ReadDouble();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        break;
                    // The 4.2 measurement record is 232 bytes, the same size as in 5.0, with
                    // identical offsets up to cState.
                    case 2://            4.2
                        pPData.ThisData.Year = br.ReadInt32();
                        pPData.ThisData.Month = br.ReadInt32();
                        pPData.ThisData.Day = br.ReadInt32();
                        br.ReadBytes(4);
                        pPData.ThisData.Height = br.ReadDouble();

                        pPData.ThisData.x = br.ReadDouble();
                        pPData.ThisData.y = br.ReadDouble();
                        pPData.ThisData.z = br.ReadDouble();

                        pPData.ThisData.Loads = br.ReadDouble();

                        // bThisS is followed by 7 padding bytes, but the bdx, bdy and bdz flags
                        // each sit directly before their double with no padding.
                        pPData.ThisData.bThisS = br.ReadBoolean();
                        br.ReadBytes(7);
                        pPData.ThisData.ThisS = br.ReadDouble();

                        pPData.ThisData.bdx = br.ReadBoolean();
                        pPData.ThisData.dx = br.ReadDouble();

                        pPData.ThisData.bdy = br.ReadBoolean();
                        pPData.ThisData.ThisDy = br.ReadDouble();

                        pPData.ThisData.bdz = br.ReadBoolean();
                        pPData.ThisData.dz = br.ReadDouble();

                        // cState covers offsets 99 to 150.
                        CopyBytesToBytes(br.ReadBytes(52), pPData.ThisData.cState);


                        // In 4.2, the day counts, TimesN and the CXNum slot are skipped and set to
                        // 0. A CXNum of 0 means LoadAPointsData builds no CX chain for this
                        // measurement.
                        br.ReadBytes(3);
                        br.ReadBytes(4);
                        pPData.ThisData.iThisDays = 0;
                        br.ReadBytes(4);
                        pPData.ThisData.iTotalDays = 0;
                        br.ReadBytes(4);
                        pPData.ThisData.TimesN = 0;
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        pPData.ThisData.CXNum = 0;
                        // cre3 is 30 bytes; the 1 + 1 + 4 + 22 bytes after it finish the 232-byte
                        // record.
                        CopyBytesToBytes(br.ReadBytes(30), pPData.ThisData.cre3);

                        br.ReadByte();
                        br.ReadByte();
                        br.ReadBytes(4);
                        br.ReadBytes(22);
                        break;
                    // 5.0 keeps the 4.2 offsets up to cState, then skips 21 bytes and reads the
                    // day counts, TimesN and CXNum starting at offset 172.
                    case 3://            5.0
                        pPData.ThisData.Year = br.ReadInt32();
                        pPData.ThisData.Month = br.ReadInt32();
                        pPData.ThisData.Day = br.ReadInt32();
                        br.ReadBytes(4);
                        pPData.ThisData.Height = br.ReadDouble();
                        pPData.ThisData.x = br.ReadDouble();
                        pPData.ThisData.y = br.ReadDouble();
                        pPData.ThisData.z = br.ReadDouble();
                        pPData.ThisData.Loads = br.ReadDouble();

                        pPData.ThisData.bThisS = br.ReadBoolean();
                        br.ReadBytes(7);
                        pPData.ThisData.ThisS = br.ReadDouble();

                        pPData.ThisData.bdx = br.ReadBoolean();
                        pPData.ThisData.dx = br.ReadDouble();

                        pPData.ThisData.bdy = br.ReadBoolean();
                        pPData.ThisData.ThisDy = br.ReadDouble();

                        pPData.ThisData.bdz = br.ReadBoolean();
                        pPData.ThisData.dz = br.ReadDouble();
                        CopyBytesToBytes(br.ReadBytes(52), pPData.ThisData.cState);
                        br.ReadBytes(21);

                        pPData.ThisData.iThisDays = br.ReadInt32();
                        pPData.ThisData.iTotalDays = br.ReadInt32();
                        pPData.ThisData.TimesN = br.ReadInt32();
                        br.ReadBytes(4);
                        // CXNum sets how many 208-byte CX records LoadAPointsData reads right
                        // after this record.
                        pPData.ThisData.CXNum = br.ReadInt32();
                        CopyBytesToBytes(br.ReadBytes(30), pPData.ThisData.cre3);
                        br.ReadByte();
                        br.ReadByte();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        break;
                    default:
                        break;
                }

                // Runs for every version but consumes bytes only for the 5.0 layout.
                LoadAPointsData(br, pPData, VersionMark);
            } // NPt1
            return true;
        }// sub

        //*********************************************************************************
        //     读NextLayers结构
        //      same ver4.2 and 5.0
        //**********************************************************************************
        private Boolean LoadALayersBuilding(BinaryReader br, Building cBuilding, TSTProject cProject, Int32 VersionMark)
        {
            // Reads NextLayersNum sub-layer buildings, chained from cBuilding.NextLayers through
            // BNext, each followed in the stream by its own points. LoadALayersBuilding is not
            // called for the sub-layers, so no deeper nesting is read.
            Building pBuilding = null;
            //for NextLayers
            for (int iB0 = 0; iB0 < cBuilding.ThisData.NextLayersNum; iB0++)
            {
                if (iB0 == 0)
                {
                    pBuilding = new Building(cProject.Cfg, 0);
                    cBuilding.NextLayers = pBuilding;
                }
                else
                {
                    pBuilding.BNext = new Building(cProject.Cfg, 0);
                    pBuilding = pBuilding.BNext;
                }

                //***********************************
                switch (VersionMark)
                {
                    // Only 5.0 stores a record for each sub-layer. For versions 0 to 2, the new
                    // Building keeps its constructed values, and LoadABuilding reads using
                    // whatever counts those hold.
                    case 0:
                    case 1:
                    case 2:
                        break;
                    case 3:
                        // A sub-layer record has the same 1032-byte layout as a top-level 5.0
                        // building.
                        LoadBuildingsThisData(br, pBuilding);
                        cBuilding.ThisData.cUnitDaysOfPerTime = 0;
                        break;
                    default:
                        break;
                }
                // The sub-layer's points, error pairs and outline points follow its record
                // directly.
                LoadABuilding(br, pBuilding, VersionMark);
                //BuildingsTimeDate
                pBuilding.BuildingTimesDate = null;

                // As for top-level buildings, all four warning flags are forced on regardless of
                // the stored values.
                pBuilding.ThisData.WarningSettlement = true;
                pBuilding.ThisData.WarningErrors = true;
                pBuilding.ThisData.WarningSpeed = true;
                pBuilding.ThisData.WarningTitle = true;

                // Runs after LoadABuilding, so the sub-layer's point lists already exist when it
                // is called.
                GetBuildingsTimeDate(pBuilding);
            } //  iB0
            return true;
        }// Sub 

        //********************************************************************************
        //    读建筑物数据
        //	Layers						NextLayers
        //  OutLine Points	              ErrorPairs	                 Difference Points	
        //	Settlement Points	          Settlement Points	             Settlement Points	
        //    Measure Data                  Measure Data                    Measure Data
        //********************************************************************************
        private Boolean LoadABuilding(BinaryReader br, Building cBuilding, Int32 VersionMark)
        {
            // Reads, in this fixed order, a building's settlement points (each followed by its
            // measurements), then its error pairs, then its outline points, using counts from the
            // building record read just before. Each list starts at SNext, ENext or ONext and
            // continues through Next; a count of zero or less leaves that head unassigned.
            SettlementPoints pSPts = null;
            TErrorPairs pErrorPairs = null;
            TOutLines pOutLines = null;
                  
            //SettlementPoints
            for (int iNPt = 0; iNPt < cBuilding.ThisData.PointsNumber; iNPt++)
            {
                if (iNPt == 0)
                {
                    pSPts = new SettlementPoints(13, 0);
                    cBuilding.SNext = pSPts;
                }
                else
                {
                    pSPts.Next = new SettlementPoints(13, 0);
                    pSPts = pSPts.Next;
                }
                //**************************************************************
                switch (VersionMark)
                {
                    // Version 0 uses a 220-byte point record with two 100-byte names and
                    // single-precision x and y.
                    case 0:
                        CopyBytesToBytes(br.ReadBytes(100), pSPts.ThisData.PointsName1);
                        CopyBytesToBytes(br.ReadBytes(100), pSPts.ThisData.PointsName2);
                        pSPts.ThisData.x = br.ReadSingle();
                        pSPts.ThisData.y = br.ReadSingle();
                        pSPts.ThisData.MeasureNumber = br.ReadInt32();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        // In versions 0 to 2, PointsID comes from the building's name: 3 or 4 for
                        // the two fixed labels. In versions 0 and 1, any other name leaves it
                        // unchanged.
                        if (CompareBytes(cBuilding.ThisData.BuildingName, "工作基点") == 0)
                            pSPts.ThisData.PointsID = 3;
                        else if (CompareBytes(cBuilding.ThisData.BuildingName, "基点高差") == 0)
                            pSPts.ThisData.PointsID = 4;
                        break;
                    // Version 1 uses a 232-byte point record. PointsName2 is 98 bytes so the
                    // 2-byte Checked fits before the doubles.
                    case 1://            4.1 ver
                        CopyBytesToBytes(br.ReadBytes(100), pSPts.ThisData.PointsName1);
                        CopyBytesToBytes(br.ReadBytes(98), pSPts.ThisData.PointsName2);
                        pSPts.ThisData.Checked = br.ReadInt16();
                        pSPts.ThisData.x = br.ReadDouble();
                        pSPts.ThisData.y = br.ReadDouble();
                        pSPts.ThisData.MeasureNumber = br.ReadInt32();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        if (CompareBytes(cBuilding.ThisData.BuildingName, "工作基点") == 0)
                            pSPts.ThisData.PointsID = 3;
                        else if (CompareBytes(cBuilding.ThisData.BuildingName, "基点高差") == 0)
                            pSPts.ThisData.PointsID = 4;  
                        break;
                    // 4.2 and 5.0 point records are both 432 bytes with the same offsets; 4.2
                    // discards several of the fields that 5.0 keeps.
                    case 2://            4.2
                        CopyBytesToBytes(br.ReadBytes(24), pSPts.ThisData.PointsName1);
                        CopyBytesToBytes(br.ReadBytes(104), pSPts.ThisData.NoteText);
                        CopyBytesToBytes(br.ReadBytes(128), pSPts.ThisData.PointsName2);

                        // Six 4-byte singles and 90 bytes are skipped here, as they are in 5.0.
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadBytes(90);
                        // The PointsType and PointsID bytes are skipped. PointsType becomes 0, and
                        // PointsID becomes 13 unless the name check below makes it 3 or 4.
                        br.ReadByte();
                        pSPts.ThisData.PointsType = 0;
                        br.ReadByte();
                        pSPts.ThisData.PointsID = 13;
                        // OffsetX, OffsetY and fData are read only to advance the reader and are
                        // then zeroed.
                        pSPts.ThisData.OffsetX = br.ReadInt16();
                        pSPts.ThisData.OffsetX = 0;
                        pSPts.ThisData.OffsetY = br.ReadInt16();
                        pSPts.ThisData.OffsetY = 0;
                        pSPts.ThisData.fData = br.ReadDouble();
                        pSPts.ThisData.fData = 0.0f;
                        // Checked is followed by 4 skipped bytes, so x, y and z start at offset
                        // 392.
                        pSPts.ThisData.Checked = br.ReadInt32();
                        br.ReadBytes(4);
                        pSPts.ThisData.x = br.ReadDouble();
                        pSPts.ThisData.y = br.ReadDouble();
                        pSPts.ThisData.z = br.ReadDouble();
                        // MeasureNumber sets how many measurement records LoadASettlementPoint
                        // reads right after this point; the 12 bytes after it end the record.
                        pSPts.ThisData.MeasureNumber = br.ReadInt32();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        if (CompareBytes(cBuilding.ThisData.BuildingName, "工作基点") == 0)
                            pSPts.ThisData.PointsID = 3;
                        else if (CompareBytes(cBuilding.ThisData.BuildingName, "基点高差") == 0)
                            pSPts.ThisData.PointsID = 4;
                        break;
                    // 5.0 keeps PointsType, PointsID, the offsets and fData from the stream and
                    // does not apply the building-name rule.
                    case 3://            5.0
                        CopyBytesToBytes(br.ReadBytes(24), pSPts.ThisData.PointsName1);
                        CopyBytesToBytes(br.ReadBytes(104), pSPts.ThisData.NoteText);
                        CopyBytesToBytes(br.ReadBytes(128), pSPts.ThisData.PointsName2);

                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadSingle();
                        br.ReadBytes(90);
                        pSPts.ThisData.PointsType = br.ReadByte();
                        pSPts.ThisData.PointsID = br.ReadByte();
                        pSPts.ThisData.OffsetX = br.ReadInt16();
                        pSPts.ThisData.OffsetY = br.ReadInt16();
                        pSPts.ThisData.fData = br.ReadDouble();
                        pSPts.ThisData.Checked = br.ReadInt32();
                        br.ReadBytes(4);
                        pSPts.ThisData.x = br.ReadDouble();
                        pSPts.ThisData.y = br.ReadDouble();
                        pSPts.ThisData.z = br.ReadDouble();
                        pSPts.ThisData.MeasureNumber = br.ReadInt32();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        break;
                    default:
                        break;
                } // end Select
                // Each point's measurements follow it immediately in the stream, so this call must
                // stay inside the loop, before the next point is read.
                LoadASettlementPoint(br, pSPts, VersionMark);
            }//end for NPt
            
            //*****************************************************************************
            //ErrorPairs
            for (int iNPt = 0; iNPt < cBuilding.ThisData.ErrorPairsNumber; iNPt++)
            {
                if (iNPt == 0)
                {
                    pErrorPairs = new TErrorPairs();
                    cBuilding.ENext = pErrorPairs;
                }
                else
                {
                    pErrorPairs.Next = new TErrorPairs();
                    pErrorPairs = pErrorPairs.Next;
                }
                //***************************************
                switch (VersionMark)
                {
                    // An error pair is two fixed-width point names plus 4 skipped bytes: 104 bytes
                    // in versions 0 and 1, and 132 bytes in 4.2 and 5.0.
                    case 0:
                    case 1:
                        CopyBytesToBytes(br.ReadBytes(50), pErrorPairs.ThisPair.Point1);
                        CopyBytesToBytes(br.ReadBytes(50), pErrorPairs.ThisPair.Point2);
                        br.ReadBytes(4);
                        break;
                    case 2:
                    case 3:
                        CopyBytesToBytes(br.ReadBytes(64), pErrorPairs.ThisPair.Point1);
                        CopyBytesToBytes(br.ReadBytes(64), pErrorPairs.ThisPair.Point2);
                        br.ReadBytes(4);
                        break;
                    default:
                        break;
                }
            } //iNPt
            
            //OutLinePoints
            for (int iNPt = 0; iNPt < cBuilding.ThisData.OutLinePointsNumber; iNPt++)
            {
                if (iNPt == 0)
                {
                    pOutLines = new TOutLines();
                    cBuilding.ONext = pOutLines;
                }
                else
                {
                    pOutLines.Next = new TOutLines();
                    pOutLines = pOutLines.Next;
                }
                //***************************************
                switch (VersionMark)
                {
                    
                    // Outline points take 12 bytes in version 0 (single x and y), 24 bytes in
                    // version 1 (double x and y) and 32 bytes in 4.2 and 5.0, which add z.
                    case 0:
                        pOutLines.ThisData.x = br.ReadSingle();
                        pOutLines.ThisData.y = br.ReadSingle();
                        br.ReadBytes(4);
                        break;
                    case 1:
                        pOutLines.ThisData.x = br.ReadDouble();
                        pOutLines.ThisData.y = br.ReadDouble();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        break;
                    case 2:
                    case 3:
                        pOutLines.ThisData.x = br.ReadDouble();
                        pOutLines.ThisData.y = br.ReadDouble();
                        pOutLines.ThisData.z = br.ReadDouble();
                        br.ReadBytes(4);
                        br.ReadBytes(4);
                        break;
                     default:
                        break;
                }
            } //iNPt
            return true;
        }// sub

    } 


}

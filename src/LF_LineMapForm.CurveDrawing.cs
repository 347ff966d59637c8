/*
 * Evaluates fitted regression curves for a line map, inverts their rates, draws the rate curves to
 * the screen canvas or to DXF polylines, and builds the map title. The 15 model forms are switch
 * cases keyed by FunctionsN, and each reads its coefficients from row FunctionsN of
 * m_fFunctionsParamaters; index 19 stands for a weighted blend of the selected curves.
 * DrawRegressCurveLines picks which curves to draw. DrawingRegressFunctionsSpeedCurve then sets
 * the pen through SetCurveColorAndType, samples points day by day, labels the rate at both ends
 * and extends a red forecast segment. Drawing changes the shared pen in m_pFun and rebuilds the
 * m_Dxf point list for each DXF polyline, so each polyline is written before the list is rebuilt
 * for the next.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Settlement10x
{
    public partial class LF_LineMapForm : Form
    {
        #region methods
        /// <summary>
        /// Finds, for model FunctionsN, the model x at which the curve's rate has fallen to Speed,
        /// and returns it shifted back by RegressX0[FunctionsN]. Closed-form models solve f'(x) =
        /// -Speed directly. The others step x by 1 from RegressX0[FunctionsN] until the rate's
        /// magnitude is at or below Speed. Every failure path ends with V0 at 0, so the caller
        /// receives -RegressX0[FunctionsN], the same value a near-zero Speed gives.
        /// </summary>
        private double GetFunctionsSpeedDate(double Speed, int FunctionsN)
        {
            double GetFunctionsSpeedDate,V0,temp,temp1,temp2,var,ReturnValue ;
            // GetFunctionsY adds RegressX0 to the scaled day before evaluating, so subtracting it
            // here turns the solved model x back into days times m_fRegDays; it is also the
            // fallback result.
            ReturnValue = -RegressX0[FunctionsN];
            // A Speed below 1E-06, zero and negative values included, is never reached by the
            // stepping loops and would divide by zero in cases 5 and 8 to 10, so the fallback is
            // returned at once.
            if (Speed < 1E-06){
                GetFunctionsSpeedDate = ReturnValue; 
                return GetFunctionsSpeedDate;
            }
            V0 = 0;
            switch (FunctionsN){
                  case 0:
                       //"y=a1*x+a2";//直线
                       V0 = 0;
                       break;
                  case 1:
                      //"y=a1*pow(x,a2);//幂函数
                      if (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2] < 0){
                          // For y = a1*x^a2 the rate is a1*a2*x^(a2-1); setting it to -Speed gives
                          // x = exp(ln(-Speed/(a1*a2))/(a2-1)), which needs a1*a2 < 0. Example: a1
                          // = -2, a2 = 0.5 and Speed = 0.25 give ln(0.25) = -1.386, which divided
                          // by -0.5 is 2.773, and exp gives x = 16, where the rate is -1*16^-0.5 =
                          // -0.25.
                          temp1 = (Math.Log(-Speed / (m_fFunctionsParamaters[1, 1] * m_fFunctionsParamaters[1, 2])));
                          // When a2 is 1 the curve is a line with a constant rate and the division
                          // by a2-1 would blow up, so V0 falls back to 0.
                          if (Math.Abs(m_fFunctionsParamaters[1, 2] - 1) > 1E-06){
                              V0 = temp1 / (m_fFunctionsParamaters[1, 2] - 1);
                              V0 = Math.Exp(V0);
                          }
                          else{
                              V0 = 0;
                          }
                      }
                      else{
                          V0 = 0;
                      }
                      break;
                case 2:
                    //变形速度曲线没表达式，只能数值解；
                    temp2 = RegressX0[FunctionsN];
                    // Starting temp1 above Speed guarantees that the loop body runs at least once.
                    temp1 = Speed + 1;
                    // var holds the previous rate magnitude, and the large starting value lets the
                    // first comparison pass.
                    var = 200000;
                    // Each pass evaluates the rate a1*a2*a3*x^(a3-1)/(1+a2*x^a3)^2 at temp2 and
                    // then adds 1. On exit, temp2 is therefore one step past the first sampled x
                    // whose rate is at or below Speed.
                    while (Math.Abs(temp1) > Speed){
                        temp1 = 1 + m_fFunctionsParamaters[2, 2] * Math.Pow(temp2, m_fFunctionsParamaters[2, 3]);
                        temp1 = temp1 * temp1;
                        // A squared denominator near zero would make the rate unbounded, so the
                        // search gives up with the fallback.
                        if (temp1 > 1E-06){
                            temp1 = m_fFunctionsParamaters[2, 1] * m_fFunctionsParamaters[2, 2] * m_fFunctionsParamaters[2, 3] * Math.Pow(temp2, m_fFunctionsParamaters[2, 3] - 1)
                                / temp1;
                        }
                        else{
                            V0 = 0;
                            return GetFunctionsSpeedDate=ReturnValue;
                        }
                        // The search can only end if the rate keeps shrinking. A rate that grows,
                        // or stays within 1E-07 of the last one, means Speed may never be reached,
                        // so the loop stops with the fallback instead of running on.
                        if (Math.Abs(temp1) + 1E-07 > Math.Abs(var)){//'有可能导致死循环；
                            V0 = 0;
                            return GetFunctionsSpeedDate = ReturnValue;
                        }
                        var = temp1;
                        temp2 = temp2 + 1;//'步进长度是1天；
                    }
                    V0 = temp2;
                    break;
                case 3:
                    //"y=a1*exp(x*a2)";//指数函数；
                    temp1 = m_fFunctionsParamaters[3, 1] * m_fFunctionsParamaters[3, 2];
                    // For y = a1*exp(a2*x) the rate is a1*a2*exp(a2*x); setting it equal to -Speed
                    // gives x = ln(-Speed/(a1*a2))/a2. Example: a1 = 10, a2 = -0.1 and Speed = 0.1
                    // give ln(0.1) = -2.303 and x = 23.03.
                    if (Math.Abs(temp1) > 1E-06){
                        // The log argument is positive only when a1*a2 is negative; otherwise V0
                        // stays 0.
                        if (-Speed / temp1 > 1E-06){//'保证数值的合理性；；
                            temp2 = Math.Log(-Speed / temp1);
                            if ((Math.Abs(m_fFunctionsParamaters[3, 2])) > 1E-06){
                                V0 = temp2 / m_fFunctionsParamaters[3, 2];
                            }else{
                                V0 = 0;
                            }                        
                        }else{
                            V0 = 0;
                        }
                    }else{
                        V0 = 0;
                    }
                    break;

                case 4://变形速度曲线没表达式，只能数值解；
                    temp2 = RegressX0[FunctionsN];
                    temp1 = Speed + 1;
                    var = 200000;
                    while (Math.Abs(temp1) > Speed){
                        // For y = a1*exp(a2/x) the rate magnitude is a1*a2*exp(a2/x)/x^2. An x
                        // near 0 is stepped over without touching temp1 or var, so the loop simply
                        // moves on to the next x.
                        if (Math.Abs(temp2) > 1E-06){
                            temp1 = m_fFunctionsParamaters[4, 1] * m_fFunctionsParamaters[4, 2] * Math.Exp(m_fFunctionsParamaters[4, 2] / temp2) / (temp2 * temp2);
                            if (Math.Abs(temp1) + 1E-07 > Math.Abs(var))//'有可能导致死循环；
                            {
                                V0 = 0;
                                return GetFunctionsSpeedDate = ReturnValue;
                            }
                            var = temp1;
                        }
                        temp2 = temp2 + 1;//'步进长度是1天；
                    }
                    V0 = temp2;
                    break;
                case 5:
                    //y=a1/(1+a2*exp(x*a3));//负指数函数
                    if (Math.Abs(m_fFunctionsParamaters[5, 3]) < 1E-06){
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate;
                    }
                    // With a2 near 0 the curve is the constant a1, and the quadratic below would
                    // have a zero leading coefficient, so the fallback is returned.
                    if (Math.Abs(m_fFunctionsParamaters[5, 2]) < 1E-06){
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate;
                    }
                    // With u = exp(a3*x), the rate -a1*a2*a3*u/(1+a2*u)^2 equals -Speed when
                    // Speed*a2^2*u^2 + (2*Speed*a2 - a1*a2*a3)*u + Speed = 0. Here temp2 holds
                    // a1*a2*a3, V0 holds a2^2, and temp1 holds the negated middle coefficient.
                    temp2 = m_fFunctionsParamaters[5, 1] * m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 3];
                    V0 = m_fFunctionsParamaters[5, 2] * m_fFunctionsParamaters[5, 2];
                    temp1 = temp2 - 2 * Speed * m_fFunctionsParamaters[5, 2];//'这部分是关于指数的解方程…
                    var = temp1 * temp1 - 4 * Speed * V0 * Speed;
                    // A discriminant below 1E-06, meaning no real root or a double root, returns
                    // the fallback.
                    if (var < 1E-06){
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate;
                    }
                    var = Math.Sqrt(var);
                    temp2 = (temp1 - var) / (2 * V0 * Speed);
                    V0 = (temp1 + var) / (2 * V0 * Speed);
                    // The larger root u is kept, and it must be positive for its logarithm to
                    // exist.
                    if (V0 > temp2){
                        temp2 = V0;
                    }
                    if (temp2 < 1E-06){
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate; 
                    }
                    // x = ln(u)/a3. Example: a1 = 6, a2 = 1, a3 = 1 and Speed = 1 give temp1 = 4,
                    // a discriminant of 12, roots 0.268 and 3.732, and x = ln 3.732 = 1.317, where
                    // 6*u/(1+u)^2 is 1.
                    V0 = Math.Log(temp2) / m_fFunctionsParamaters[5, 3];
                    break;
                case 6://变形速度曲线没表达式，只能数值解；
                    temp2 = RegressX0[FunctionsN];
                    temp1 = Speed + 1;
                    var = 200000;
                    while (Math.Abs(temp1) > Speed){
                        // The search is bounded: once |x| passes 713 it returns the fallback
                        // rather than evaluate Math.Exp(-x) there.
                        if (Math.Abs(temp2) > 713){
                            GetFunctionsSpeedDate = ReturnValue;
                            return GetFunctionsSpeedDate; 
                        }else{
                            temp1 = m_fFunctionsParamaters[6, 1] + m_fFunctionsParamaters[6, 2] * Math.Exp(-temp2);
                            temp1 = temp1 * temp1;
                        }
                        // For y = 1/(a1 + a2*exp(-x)) the rate is a2*exp(-x)/(a1 + a2*exp(-x))^2.
                        // A squared denominator at or below 1E-05 ends the search with the
                        // fallback.
                        if (temp1 > 1E-05){
                            temp1 = -m_fFunctionsParamaters[6, 2] * Math.Exp(-temp2)/temp1;
                        }else{
                            GetFunctionsSpeedDate = ReturnValue;
                            return GetFunctionsSpeedDate; 
                        }
                        if (Math.Abs(temp1) + 1E-07 > Math.Abs(var)){//'有可能导致死循环；
                            V0 = 0;
                            GetFunctionsSpeedDate = ReturnValue;
                            return GetFunctionsSpeedDate;
                        }
                        var = temp1;
                        temp2 = temp2 + 1;//'步进长度是1天
                    }
                    V0 = temp2;
                    break;
                case 7:
                    //y=a1+a2/ln(x);//教科书固体变形
                    temp2 = RegressX0[FunctionsN];
                    temp1 = Speed + 1;
                    var = 200000;
                    while (Math.Abs(temp1) > Speed){
                        // At x = 1, ln x is 0 and the rate would be infinite, so x = 1 is
                        // stepped past.
                        if (temp2 > 1E-06 && Math.Abs(temp2 - 1) > 1E-06){//'防止整数溢出；
                            temp1 = Math.Log(temp2);
                            // For y = a1 + a2/ln(x) the rate magnitude is a2/(x*ln(x)^2), so only
                            // a2 enters the search.
                            temp1 = m_fFunctionsParamaters[7, 2] / (temp2 * temp1 * temp1);
                            if (Math.Abs(temp1) + 1E-07 > Math.Abs(var))//'有可能导致死循环；
                            {
                                V0 = 0;
                                GetFunctionsSpeedDate = ReturnValue;
                                return GetFunctionsSpeedDate; 
                            }
                            var = temp1;
                        }
                        temp2 = temp2 + 1;//'步进长度是1天
                    }
                    V0 = temp2;
                    break;

                case 8:
                    // For y = a1 + a2*ln(x) the rate a2/x equals -Speed at x = -a2/Speed, which is
                    // positive only for a negative a2. Example: a2 = -5 and Speed = 0.5 give x =
                    // 10. This case has no guard, so a positive a2 yields a negative x.
                    V0 = -m_fFunctionsParamaters[8, 2] / Speed;
                    break;
                case 9:
                    //y=x/(a2+a1*x);//教科书
                    if (Math.Abs(m_fFunctionsParamaters[9, 1]) < 1E-06){
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate;
                    }
                    // For y = x/(a2 + a1*x) the rate is a2/(a2 + a1*x)^2; setting it to -Speed
                    // gives a2 + a1*x = sqrt(-a2/Speed). Example: a1 = 1, a2 = -4 and Speed = 1
                    // give temp1 = 4 and x = (2 + 4)/1 = 6, where the rate is -4/2^2 = -1.
                    temp1 = -m_fFunctionsParamaters[9, 2] / Speed;
                    // A radicand below 1E-06, as when a2 is not negative, has no usable root and
                    // leaves V0 at 0.
                    if (temp1 < 1E-06){
                        V0 = 0;
                    }else{
                        V0 = (Math.Sqrt(temp1) - m_fFunctionsParamaters[9, 2]) / m_fFunctionsParamaters[9, 1];
                    }
                    break;
                case 10:
                    //y=a1*x/(a2+x);//measure with time
                    temp1 = -m_fFunctionsParamaters[10, 1] * m_fFunctionsParamaters[10, 2] / Speed;
                    // For y = a1*x/(a2 + x) the rate a1*a2/(a2 + x)^2 equals -Speed when (a2 +
                    // x)^2 = -a1*a2/Speed, which is temp1. Example: a1 = -9, a2 = 1 and Speed = 1
                    // give temp1 = 9 and x = 3 - 1 = 2, where the rate is -9/3^2 = -1.
                    if (temp1 < 1E-06)
                    {
                        V0 = 0;
                    }
                    else
                    {
                        V0 = Math.Sqrt(temp1) - m_fFunctionsParamaters[10, 2];
                    }
                    break;

                case 11:
                    //目前速度曲线是一个数值解
                    temp2 = RegressX0[FunctionsN];
                    temp1 = Speed + 1;
                    var = 200000;
                    while (Math.Abs(temp1) > Speed)
                    {
                        if ((Math.Abs(m_fFunctionsParamaters[11, 2] * temp2)) > 713)//'防止整数溢出
                        {
                            V0 = 0;
                            GetFunctionsSpeedDate = ReturnValue;
                            return GetFunctionsSpeedDate;
                        }
                        else
                        {
                            // For y = a1*x*exp(a2*x) the rate is a1*exp(a2*x)*(1 + a2*x). The 713
                            // bound on |a2*x| is checked before this exponent is taken.
                            temp1 = m_fFunctionsParamaters[11, 1] * Math.Exp(m_fFunctionsParamaters[11, 2] * temp2);
                            temp1 = -temp1 * (1 + temp2 * m_fFunctionsParamaters[11, 2]);

                            if (Math.Abs(temp1) + 1E-07 > Math.Abs(var))//'有可能导致死循环；
                            {
                                V0 = 0;
                                GetFunctionsSpeedDate = ReturnValue;
                                return GetFunctionsSpeedDate;
                            }
                        }
                        var = temp1;
                        temp2 = temp2 + 1;//'步进长度是1天
                    }
                    V0 = temp2;
                    break;

                case 12:
                    //y=a1*(1-exp(x*a2));
                    if ((Math.Abs(m_fFunctionsParamaters[12, 2])) < 1E-07)
                    {
                        V0 = 0;
                        GetFunctionsSpeedDate = ReturnValue;
                        return GetFunctionsSpeedDate;
                    }
                    // For y = a1*(1 - exp(a2*x)) the rate -a1*a2*exp(a2*x) equals -Speed at x =
                    // ln(Speed/(a1*a2))/a2. Example: a1 = -10, a2 = -0.1 and Speed = 0.5 give
                    // temp1 = 0.5, a log of -0.693 and x = 6.93.
                    temp1 = Speed / (m_fFunctionsParamaters[12, 1] * m_fFunctionsParamaters[12, 2]);
                    // A ratio at or below 1E-05 has no usable log and leaves V0 at 0. This
                    // includes every case where a1*a2 is negative.
                    if (temp1 > 1E-05)
                    {
                        V0 = Math.Log(temp1) / m_fFunctionsParamaters[12, 2] ;
                    }
                    else
                    {
                        V0 = 0;
                    }
                    break;

                case 13:
                    temp2 = RegressX0[FunctionsN];
                    temp1 = Speed + 1;
                    var = 200000;
                    while (Math.Abs(temp1) > Speed)
                    {
                        temp1 = 0;//速度场是每次相加的；
                        // Sums the polynomial's derivative, i*m_fPoly[i]*x^(i-1) for i from 1 to
                        // m_iPolyEcof. This matches the value series GetFunctionsY uses for case
                        // 13.
                        for (int i = 1; i < m_iPolyEcof + 1; i++)
                        {
                            temp=Math.Pow(temp2,i-1);//为保持程序的统一性；
                            temp1 = temp1+i * m_fPoly[i]*temp;
                        }
                        temp1 = -temp1;
                        if (Math.Abs(temp1) + 1E-07 > Math.Abs(var))//'有可能导致死循环；
                        {
                            V0 = 0;
                            GetFunctionsSpeedDate = ReturnValue;
                            return GetFunctionsSpeedDate;
                        }
                        var = temp1;
                        temp2 = temp2 + 1;//'步进长度是1天
                    }
                    V0 = temp2;
                    break;
                case 14:
                    // The Fourier curve is not inverted, so it reports the fallback through V0 =
                    // 0.
                    V0 = 0;
                    break;
              }
               // The solved model x minus RegressX0[FunctionsN]. For FunctionsN values with no
               // case, V0 stays 0 and only the shift is returned.
               GetFunctionsSpeedDate = V0 + ReturnValue;
               return GetFunctionsSpeedDate;
        }

        #endregion

        #region drawing

        /// <summary>
        /// Builds m_cMapName from the project, building and layer names, the point names and a
        /// title cStr. m_iMapType picks the title and the point names: type 0 uses m_cPointName,
        /// type 1 uses m_cErrorPointName1 and m_cErrorPointName2, and type 2 uses neither.
        /// m_iMapNameType picks the layout: styles 0-1 include the project name, 2-3 drop it, 4-5
        /// keep only the points, and odd styles wrap the parts in brackets.
        /// </summary>
        private void GetSettlementMapName()
        {

            int FirstDate,SecondDate;
            string cStr=" ";
            // Combo indexes are 0-based, so adding 1 gives the period numbers shown in the title.
            // Indexes 0 and 4 give "(1-5期)", and no selection (-1) shows as 0.
            FirstDate = comboBox3.SelectedIndex + 1;//一序
            SecondDate = comboBox4.SelectedIndex + 1;//二序
            string lstring;
            // The flag only chooses which of the two line labels goes into the title.
            if (m_MapParameters.LineMapCfg.ThisCfg.m_bDegsinMap)
                lstring = "监测线";
            else
                lstring = "线";
            // The building part is the building name, a hyphen and the layer name, both converted
            // from byte arrays by m_pFun.
            string BuildingName = m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuilding.ThisData.BuildingName) + "-"
                        + m_pFun.FromBytesToString(m_pCommonMessage.CurrentBuildingLayer.ThisData.BuildingName);
            // An m_iMapType outside 0 to 2 leaves cStr as a single space and skips all three
            // naming blocks below, so m_cMapName keeps its previous value.
            switch (m_iMapType)
            {
                case 0:
                    cStr = "裂缝变化过程" + lstring + "(" + FirstDate.ToString() + "-" + SecondDate.ToString() + "期)";
                    break;
                case 1:
                    cStr = "裂缝差变化过程" + lstring + "(" + FirstDate.ToString() + "-" + SecondDate.ToString() + "期)";
                    break;
                case 2:
                    cStr = "平均裂缝变化过程" + lstring + "(" + FirstDate.ToString() + "-" + SecondDate.ToString() + "期)";
                    break;
            }
            
            if (m_iMapType == 0)//'单点时才改变
            {
                // A naming style outside 0 to 5 matches no case and leaves m_cMapName unchanged.
                // Example: style 3 gives "[Building-Layer]-[Point]-" followed by the title.
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + BuildingName
                            + "-" + m_cPointName + "-" + cStr;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + BuildingName
                            + "]-[" + m_cPointName + "]-" + cStr;
                        break;
                    case 2:
                        m_cMapName = BuildingName + "-" + m_cPointName + "-" + cStr;
                        break;
                     case 3:
                        m_cMapName = "[" + BuildingName + "]-[" + m_cPointName + "]-" + cStr;
                        break;
                    case 4:
                        m_cMapName = m_cPointName + "-" + cStr;
                        break;
                    case 5:
                        m_cMapName = "[" + m_cPointName + "]-" + cStr;
                        break;
                  }  
            }
            if (m_iMapType == 1)//'裂缝差变化过程
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + BuildingName
                            + "-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cStr;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + BuildingName
                            + "]-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cStr;
                        break;
                    case 2:
                        m_cMapName = BuildingName + "-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cStr;
                        break;
                     case 3:
                        m_cMapName = "[" + BuildingName + "]-(" + m_cErrorPointName1 + "-" + m_cErrorPointName2 + ")-" + cStr;
                        break;
                    case 4:
                        m_cMapName = m_cErrorPointName1 + "-" + m_cErrorPointName2 + "-" + cStr;
                        break;
                    case 5:
                        m_cMapName = "[" + m_cErrorPointName1 + "]-[" + m_cErrorPointName2 + "]-" + cStr;
                        break;
                  }  
            }
            // Averages name no point, so styles 4 and 5 repeat the building-only forms of styles 2
            // and 3.
            if (m_iMapType == 2)//'平均裂缝变化过程
            {
                switch (m_MapParameters.LineMapCfg.ThisCfg.m_iMapNameType)
                {
                    case 0:
                        m_cMapName = m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "-" + BuildingName
                            + "-" + cStr;
                        break;
                    case 1:
                        m_cMapName = "[" + m_pFun.FromBytesToString(m_cCurrentProject.ThisPJ.ProjectName) + "]-[" + BuildingName
                            + "]-"  + cStr;
                        break;
                    case 2:
                        m_cMapName = BuildingName  + "-" + cStr;
                        break;
                     case 3:
                        m_cMapName = "[" + BuildingName + "]-" +  cStr;
                        break;
                    case 4:
                        m_cMapName = BuildingName  + "-" + cStr;
                        break;
                    case 5:
                        m_cMapName = "[" + BuildingName + "]-"  + cStr;
                        break;
                  }  
            }
           
        }//往下GetSettlementMapName结束;
        // Draws either the current regression curve or all selected regression curves
        private void DrawRegressCurveLines(Boolean ToCanvas)
        {
            // The single-curve path needs a non-negative current index. With the box checked but a
            // negative index, it falls through to drawing every selected curve.
            if (OnlyDrawingCurrentRegress.Checked && (this.m_iCurrentRegressCurve >= 0))
            {
                this.DrawingRegressFunctionsCurve(ToCanvas, this.m_iCurrentRegressCurve);
                if(m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve )
                    this.DrawingRegressFunctionsSpeedCurve(ToCanvas, this.m_iCurrentRegressCurve);
            }
            else
            {
                // The loop reads 20 slots of m_iRegressDrawingList, and a negative entry marks an
                // unused slot. The speed curve is added after each used slot only when the
                // speed-curve option is on.
                for (int i = 0; i < 20; i++)
                {
                    if (this.m_iRegressDrawingList[i] >= 0)
                    {
                        this.DrawingRegressFunctionsCurve(ToCanvas, this.m_iRegressDrawingList[i]);
                        if (m_MapParameters.LineMapCfg.ThisCfg.m_bRegressSettlementSpeedCurve)
                            this.DrawingRegressFunctionsSpeedCurve(ToCanvas, this.m_iRegressDrawingList[i]);
                    }
                }
            }
        }

        /// <summary>
        ///  This function draws the regression speed curve of FunctionsN.
        ///  if ToCanvas is set, draws it to the canvas of the currently displayed graph.
        ///  else writes it to the DXF output via the m_Dxf list 
        /// </summary>
        /// <param name="ToCanvas"></param>
        /// <param name="FunctionsN"></param>
        private void DrawingRegressFunctionsSpeedCurve(Boolean ToCanvas,int FunctionsN)
        {
            // x2 and y2 hold the anchor of the current dash or gap, and x_Start and y_Start hold
            // the latest point while a dash is being drawn.
            double x22,y22,x2,y2;
            double x_Start = 0;
            double y_Start=0;
            double x, y, y3;
            int LineType;
            Boolean OneMark;
            String mystr;
            // One-element arrays act as out parameters for the DXF colour and the computed pixel
            // coordinates.
            int[] iExWidth=new int[1];
            double[] dx=new double[1];
            double[] dy = new double[1];

            LineType = this.SetCurveColorAndType(this.m_MapParameters.LineMapCfg.ThisCfg.m_iRegressSettlementSpeedCurveType, this.m_MapParameters.LineMapCfg.ThisCfg.m_cRegressSettlementSpeedCurveColor, FunctionsN, iExWidth);
            // Dashes are drawn only on the canvas, so DXF output takes the solid path, which is
            // also the only path that fills the polyline list.
            if (ToCanvas == false) LineType = 0;

            // The current curve draws with the configured current-rate colour, on the pen and in
            // DXF output.
            if (this.m_iCurrentRegressCurve == FunctionsN)
            {
                // This overrides the colour chosen by SetCurveColorAndType, so it must come after
                // that call.
                this.m_pFun.m_pen.Color = this.m_pSysconfig.ThisData.iCurrentSpeedRegressColor;
                iExWidth[0] = this.m_pFun.GetDXFColor(this.m_pSysconfig.ThisData.iCurrentSpeedRegressColor);
            }

            this.FromDaysGetSpeedCurveXY(FunctionsN, this.m_iStartDrawingDays, dx, dy);
            if (this.m_iCurrentRegressCurve == FunctionsN)
            {
                // The start rate is recovered from the plotted pixel y rather than from a model
                // evaluation. The code subtracts the inner top and two note-font heights, divides
                // by m_fSpeedScaleH and adds m_fMinSpeedH.
                y3 = (dy[0] - this.m_MapParameters.iInnerTop-2.0*this.m_MapParameters.iNoteFontHeight) / this.m_fSpeedScaleH+this.m_fMinSpeedH;
                // The rate is scaled by m_fRegDays and fSpeedEcof, divided by 1000, then formatted
                // with the configured unit factor and m_iSpeedDot decimals.
                mystr = m_pFun.MyFloatToStr00(y3 * this.m_fRegDays * this.m_MapParameters.fSpeedEcof/1000,
                    m_pFun.fUnitParameter[this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],
                     this.m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);
                if (ToCanvas == true)
                {
                    // On the canvas the value sits one font height above the point and the unit
                    // sits at the point, both 4 pixels to the right.
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, dx[0] + 4.0, dy[0]-this.m_MapParameters.iNoteFontHeight, mystr);
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, dx[0] + 4.0, dy[0], this.m_MapParameters.cSpeedUnit);
                }
                else
                    //if perform Dxf output, textout 
                {
                    // DXF y grows upward, so every y is written as iHeight minus the screen y. DXF
                    // labels use a 2-unit offset instead of 4.
                    this.m_DXFR14Form.TextToDxf(dx[0] + 2.0, this.m_MapParameters.iHeight - (dy[0] - this.m_MapParameters.iNoteFontHeight), 8, mystr);
                    this.m_DXFR14Form.TextToDxf(dx[0] + 2.0, this.m_MapParameters.iHeight - (dy[0]), 8, this.m_MapParameters.cSpeedUnit);
                }
            }
            
            if (ToCanvas == true)
                this.m_pFun.MoveTo(dx[0], dy[0]);
            else
            {
                // Starts a fresh point list in which m_Dxf is an empty head node and the first
                // real point follows it. m_Dxf stays the head handed to PolyLineToDxf, while
                // m_DxfN tracks the last node so each append is direct.
                this.m_Dxf = new TOutLines();
                this.m_DxfN = this.m_Dxf;
                this.m_DxfN.Next = null;
                this.m_DxfN.Next = new TOutLines();
                this.m_DxfN = this.m_DxfN.Next;
                this.m_DxfN.ThisData.x = dx[0];
                this.m_DxfN.ThisData.y = this.m_MapParameters.iHeight - (dy[0]);
                this.m_DxfN.Next = null;
            }

            // The start point becomes the first anchor for the dashed pattern.
            x2 = dx[0];
            y2 = dy[0];

            switch (LineType)
            {
                case 0:
                    // Samples from the start day up to the end day plus 1 in steps of
                    // m_fDrawingStep; the step must be positive for the loop to end.
                    for (x = this.m_iStartDrawingDays; x < this.m_iEndDrawingDays + 1; x = x + this.m_fDrawingStep)//'去掉int型强制转换；
                    {
                        this.FromDaysGetSpeedCurveXY(FunctionsN, x, dx, dy);
                        if (ToCanvas == true)
                            this.m_pFun.LineTo(this.m_MapParameters.Canvas, dx[0], dy[0]);
                        else
                        {
                            this.m_DxfN.Next = new TOutLines();
                            this.m_DxfN = this.m_DxfN.Next;
                            this.m_DxfN.ThisData.x = dx[0];
                            this.m_DxfN.ThisData.y = this.m_MapParameters.iHeight - dy[0];
                            this.m_DxfN.Next = null;
                        }
                    }
                
                    // The whole polyline is emitted once, after every point has been appended.
                    if (ToCanvas == false)
                        this.m_DXFR14Form.PolyLineToDxf(this.m_Dxf, iExWidth[0]);
                    break;
                 case 1:
                    // Dashed pattern on the canvas. While OneMark is true, each sample is joined
                    // to the previous one until the path moves more than 10 pixels in a straight
                    // line from the anchor. OneMark then turns false and samples are skipped until
                    // the path moves 5 pixels, where MoveTo starts the next dash.
                    OneMark = true;
                    for (x = this.m_iStartDrawingDays; x < this.m_iEndDrawingDays + 1; x = x + this.m_fDrawingStep)//'去掉int型强制转换；
                    {
                        this.FromDaysGetSpeedCurveXY(FunctionsN, x, dx, dy);
                        y22 = 5.0;
                        if (OneMark == true)
                        {
                            x_Start = dx[0];
                            y_Start = dy[0];
                            // x_Start and y_Start equal the current sample, so the LineTo below
                            // extends the dash to it.
                            y22 = 10.0;
                        }

                        // Distance from the anchor to this sample in pixels. Example: anchor (100,
                        // 50) and sample (106, 58) give 10, which does not exceed the 10-pixel
                        // dash limit, so the dash is still extended.
                        x22 = Math.Sqrt((x2 - dx[0]) * (x2 - dx[0]) + (y2 - dy[0]) * (y2 - dy[0]));
                        if (x22 > y22)
                        {
                            if (OneMark == true)
                                OneMark = false;
                            else
                            {
                                this.m_pFun.MoveTo(dx[0], dy[0]);
                                OneMark = true;
                            }
                            x2 = dx[0];
                            y2 = dy[0];
                        }
                        else
                        {
                            if (OneMark == true)
                                this.m_pFun.LineTo(this.m_MapParameters.Canvas, x_Start, y_Start);
                        }
                    }
                    // Always draws to the final sample, which also bridges a trailing gap.
                    this.m_pFun.LineTo(this.m_MapParameters.Canvas, dx[0], dy[0]);
                    break;
            }
            if (this.m_iCurrentRegressCurve == FunctionsN)
            {
                // The end label evaluates the model at the end day, unlike the start label, which
                // comes from the pixel position; index 19 uses the weighted blend.
                if (FunctionsN == 19) //' '总拟合曲线
                    y=this.GetALLFunctionsSpeedY(this.m_iEndDrawingDays);
                else
                    y=this.GetFunctionsSpeedY(this.m_iEndDrawingDays, FunctionsN);

                mystr = m_pFun.MyFloatToStr00(y * this.m_fRegDays*this.m_MapParameters.fSpeedEcof/1000,
                    m_pFun.fUnitParameter[this.m_MapParameters.LineMapCfg.ThisCfg.m_iMapNoteHUnit],
                     this.m_MapParameters.LineMapCfg.ThisCfg.m_iSpeedDot);

                if (ToCanvas == true)
                {
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, dx[0] + 4.0, dy[0] - this.m_MapParameters.iNoteFontHeight, mystr);
                    this.m_pFun.TextOutA(this.m_MapParameters.Canvas, dx[0] + 4.0, dy[0], this.m_MapParameters.cSpeedUnit);
                }
                else
                    //if perform Dxf output, textout 
                {
                    this.m_DXFR14Form.TextToDxf(dx[0] + 2.0, this.m_MapParameters.iHeight - (dy[0] - this.m_MapParameters.iNoteFontHeight), 8, mystr);
                    this.m_DXFR14Form.TextToDxf(dx[0] + 2.0, this.m_MapParameters.iHeight - (dy[0]), 8, this.m_MapParameters.cSpeedUnit);
                }
                // Casting dx to int means a point within one pixel of the inner right edge also
                // skips the forecast.
                if ((int)dx[0] < (this.m_MapParameters.iInnerRight - 1))//'说明绘制的曲线在坐标系内没有进入界外

                {
                    // Red applies to the canvas pen only; the DXF forecast polyline still uses the
                    // colour in iExWidth[0].
                    this.m_pFun.m_pen.Color = Color.Red;
                    if (ToCanvas == true)
                        this.m_pFun.MoveTo(dx[0], dy[0]);
                    else
                    // ' If we are here, it means that we need to draw Dxf, and the value of Dxf has been changed
                    //' So initialize the value again and move the position to the end of the second line
                    {
                        this.m_Dxf = new TOutLines();
                        this.m_DxfN = this.m_Dxf;
                        this.m_DxfN.Next = null;
                        this.m_DxfN.Next = new TOutLines();
                        this.m_DxfN = this.m_DxfN.Next;
                        this.m_DxfN.ThisData.x = dx[0];
                        this.m_DxfN.ThisData.y = this.m_MapParameters.iHeight - dy[0];
                        this.m_DxfN.Next = null;
                    }
                    OneMark = true;
                    // The forecast runs from the regression end point's day for m_fPrefictH days.
                    // Its canvas path or DXF list starts at the last drawn point.
                    for (x = this.m_pRegressEndPoint.ThisData.Days; x < (this.m_pRegressEndPoint.ThisData.Days + this.m_MapParameters.LineMapCfg.ThisCfg.m_fPrefictH); x = x + this.m_fDrawingStep)//'去掉int型强制转换；
                    {
                        this.FromDaysGetSpeedCurveXY(FunctionsN, x, dx, dy);
                        if (ToCanvas == false)
                        {
                            this.m_DxfN.Next = new TOutLines();
                            this.m_DxfN = this.m_DxfN.Next;
                            this.m_DxfN.ThisData.x = dx[0];
                            this.m_DxfN.ThisData.y = this.m_MapParameters.iHeight - dy[0];
                            this.m_DxfN.Next = null;
                        }
                        else
                        {
                            // Same dash logic as above, but with a 2-pixel gap. The anchor x2, y2
                            // carries over from the main curve, and for solid lines it is still
                            // the start point. When it is more than 10 pixels away, the first
                            // sample only resets the anchor and the forecast opens with a short
                            // gap.
                            y22 = 2.0;
                            if (OneMark == true)
                            {
                                x_Start = dx[0];
                                y_Start = dy[0];
                                y22 = 10.0;
                            }
                            x22 = Math.Sqrt((x2 - dx[0]) * (x2 - dx[0]) + (y2 - dy[0]) * (y2 - dy[0]));
                            if (x22 > y22)
                            {
                                if (OneMark == true)
                                    OneMark = false;
                                else
                                {
                                    this.m_pFun.MoveTo(dx[0], dy[0]);
                                    OneMark = true;
                                }
                                x2 = dx[0];
                                y2 = dy[0];
                            }
                            else
                            {
                                if (OneMark == true)
                                    this.m_pFun.LineTo(this.m_MapParameters.Canvas, x_Start, y_Start);
                            }
                        }

                    }
                    if (ToCanvas == true)
                        this.m_pFun.LineTo(this.m_MapParameters.Canvas, dx[0], dy[0]);
                    else
                    {
                        // The forecast is written as its own polyline from the rebuilt list.
                        this.m_DXFR14Form.PolyLineToDxf(this.m_Dxf, iExWidth[0]);
                    }
                }
            }
        }
        /// <summary>
        /// Sets the pen and the DXF colour from the configured curve colour, then returns Ltype
        /// unchanged. When several curves are shown, each takes the palette colour
        /// m_fColors[FunctionsN] instead, so the colour follows the function index.
        /// </summary>
        private int SetCurveColorAndType(int Ltype, System.Drawing.Color cColor, int FunctionsN, int[] dxfColor)
        {
            int  LineType = Ltype;
            this.m_pFun.m_pen.Color = cColor;
            dxfColor[0] = m_pFun.GetDXFColor(cColor);
            if (this.OnlyDrawingCurrentRegress.Checked == false)
            {
                this.m_pFun.m_pen.Color = this.m_pFun.m_fColors[FunctionsN];
                dxfColor[0] = m_pFun.GetDXFColor(this.m_pFun.m_pen.Color);
            }
            return (LineType);
        }
        /// <summary>
        /// Maps a day to pixel coordinates on the value axis: y = (value - iMinH)*fDrawingScaleH +
        /// iInnerTop and x = (days - iDay0)*fDrawingScaleD + iInnerLeft, with index 19 using the
        /// weighted blend. Example: iDay0 = 0, fDrawingScaleD = 2, iInnerLeft = 50 and 30 days give
        /// x = 110.
        /// </summary>
        private void FromDaysGetCurveXY(int FunctionsN, double fDays, double[] xx, double[] yy)
        {
            double fx, fy;

            if (FunctionsN == 19)//' '总拟合曲线
                fy = this.GetALLFunctionsY(fDays);
            else
                fy = this.GetFunctionsY(fDays, FunctionsN);
            fy = (fy - this.m_MapParameters.iMinH) * this.m_MapParameters.fDrawingScaleH + this.m_MapParameters.iInnerTop;
            fx = (fDays - this.m_MapParameters.iDay0) * this.m_MapParameters.fDrawingScaleD + this.m_MapParameters.iInnerLeft;
            // Both coordinates are clamped to the inner plot rectangle, so values beyond the axis
            // range are drawn along its border instead of outside it.
            if (fx < this.m_MapParameters.iInnerLeft) 
                fx = this.m_MapParameters.iInnerLeft;
            if (fx > this.m_MapParameters.iInnerRight)
                fx = this.m_MapParameters.iInnerRight;

            if (fy < this.m_MapParameters.iInnerTop)
                fy = this.m_MapParameters.iInnerTop;
            if (fy > this.m_MapParameters.iInnerBottom) 
                fy = this.m_MapParameters.iInnerBottom;
            xx[0] = fx;
            yy[0] = fy;
        }
        //*'计算总拟合函数高程值；
        private double GetALLFunctionsY(double x)
        {
            double GetALLFunctionsY,sum,sum1;
            sum = 0;
            // Weights each selected curve by 1/m_fFunctionsParamaters[k, 6], normalised so the
            // weights sum to 1. Example: column-6 values of 1 and 3 give 1 + 1/3 = 4/3, so sum =
            // 0.75 and the weights are 0.75 and 0.25. Only the first 19 slots are read.
            for (int i = 0; i < 19; i++)
            {
                if (this.m_iRegressDrawingList[i] >= 0)
                    sum += 1 / m_fFunctionsParamaters[this.m_iRegressDrawingList[i], 6];
            }
            // With no slot selected the sum is 0 and becomes infinity here; nothing is added
            // below, so the result is 0.
            sum = 1 / sum;
            sum1 = 0;
            for (int i = 0; i < 19; i++)
            {
                if (this.m_iRegressDrawingList[i] >= 0)
                    sum1 = sum1 + sum / m_fFunctionsParamaters[this.m_iRegressDrawingList[i], 6] * this.GetFunctionsY(x, m_iRegressDrawingList[i]);
            }
            GetALLFunctionsY = sum1;
            return (GetALLFunctionsY);
        }
        //'根据指定点得到相应的函数拟合值；这里针对函数来设计；'不同的函数得到不同的高程值需要不同的处理公式；
        //' '不同的指定类型点得到 不同的数值结果；
        private double GetFunctionsY( double x, int FunctionsN)
        {
            // Evaluates model FunctionsN at a day and turns the result into the plotted value.
            double RetntValue=0;
            x = x * this.m_fRegDays;//x是天数，因此每间隔一个点 x都要乘以m_fRegDays；
            // RegressX0 shifts the scaled day into the coordinate the coefficients were fitted in.
            // Example: 10 days with m_fRegDays = 0.5 and RegressX0 = 2 evaluate the model at x =
            // 7.
            x += this.RegressX0[FunctionsN];
            double temp;
            switch (FunctionsN)
            {
                case 0:
                    RetntValue = this.m_fFunctionsParamaters[0, 1] * x + this.m_fFunctionsParamaters[0, 2];
                    break;
                case 1:
                    RetntValue = this.m_fFunctionsParamaters[1, 1] * Math.Pow(x, this.m_fFunctionsParamaters[1, 2]);
                    break;
                case 2:
                    RetntValue = this.m_fFunctionsParamaters[2, 1] / (1 + this.m_fFunctionsParamaters[2, 2] * Math.Pow(x, this.m_fFunctionsParamaters[2, 3]));
                    break;
                case 3:
                    RetntValue = this.m_fFunctionsParamaters[3, 1] * Math.Exp(x * this.m_fFunctionsParamaters[3, 2]);
                    break;
                case 4:
                    RetntValue = this.m_fFunctionsParamaters[4, 1] * Math.Exp(this.m_fFunctionsParamaters[4, 2] / x);
                    break;
                case 5:
                    RetntValue = this.m_fFunctionsParamaters[5, 1] / (1 + this.m_fFunctionsParamaters[5, 2] * Math.Exp(x * this.m_fFunctionsParamaters[5, 3]));
                    break;
                case 6:
                    RetntValue = 1 / (this.m_fFunctionsParamaters[6, 1] + this.m_fFunctionsParamaters[6, 2] * Math.Exp(-x));
                    break;
                case 7:
                    RetntValue = this.m_fFunctionsParamaters[7, 1] + this.m_fFunctionsParamaters[7, 2] / Math.Log(x);
                    break;
                case 8:
                    RetntValue = this.m_fFunctionsParamaters[8, 1] + this.m_fFunctionsParamaters[8, 2] * Math.Log(x);
                    break;
                case 9:
                    //x/(a2+a1*x);
                    temp = this.m_fFunctionsParamaters[9, 2] + this.m_fFunctionsParamaters[9, 1] * x;
                    if (Math.Abs(temp) < 1E-05)
                    {
                        // A near-zero denominator gives a fixed raw value of 1000 instead of
                        // dividing, and that value still passes through the final transform.
                        RetntValue = 1000;
                    }
                    else
                    {
                        RetntValue = x / temp;
                    }
                    
                    break;
                case 10:
                    temp = this.m_fFunctionsParamaters[10, 2] + x;
                    if (Math.Abs(temp) < 1E-05)
                    {
                        RetntValue = 1000;
                    }
                    else
                    {
                        RetntValue = this.m_fFunctionsParamaters[10, 1] * x / temp;
                    }
                    break;
                case 11:
                    temp = x * Math.Exp(this.m_fFunctionsParamaters[11, 2] * x);
                    RetntValue = this.m_fFunctionsParamaters[11, 1] * temp;
                    break;
                case 12:
                    RetntValue = this.m_fFunctionsParamaters[12, 1] * (1 - Math.Exp(x * this.m_fFunctionsParamaters[12, 2]));
                    break;
                case 13:
                    RetntValue = 0;
                    // Polynomial of degree m_iPolyEcof with m_fPoly[0] as the constant term; the
                    // rate search in GetFunctionsSpeedDate differentiates this same series.
                    for (int i = 0; i < m_iPolyEcof + 1; i++)
                    {
                        RetntValue =RetntValue+ this.m_fPoly[i] * Math.Pow(x,i);
                    }
                    break;
                case 14://'24参数傅立叶级数曲线
                    // m_fFourier[0] is the constant, followed by cosine and sine pairs at 2i+1 and
                    // 2i+2 for harmonic i+1, over m_iFourierEcof harmonics.
                    RetntValue=this.m_fFourier[0];
                    for (int i = 0; i < m_iFourierEcof; i++)
                    {
                        RetntValue = RetntValue + m_fFourier[2 * i + 1]*Math.Cos((i + 1) * x) + m_fFourier[2 * i + 2] * Math.Sin((i + 1) * x);
                    }
                    break;
                   
             }
            // The fitted value is subtracted from RegressY0[FunctionsN] and fh0 is removed, so the
            // plotted slope is -f'(x), matching the f'(x) = -Speed solved in
            // GetFunctionsSpeedDate. Indexes with no case contribute 0 here.
            RetntValue = RegressY0[FunctionsN] - RetntValue - m_MapParameters.fh0;
            return RetntValue ;
        }
        //*'计算总的速度拟合值；
        private double GetALLFunctionsSpeedY(double x)
        {
            // Applies the same inverse column-6 weighting as GetALLFunctionsY to
            // GetFunctionsSpeedY over the same first 19 slots, with the same result of 0 when no
            // slot is selected.
            double GetALLFunctionsSpeedY, sum, sum1;
            sum = 0;
            for (int i = 0; i < 19; i++)
            {
                if (this.m_iRegressDrawingList[i] >= 0)
                    sum += 1 / m_fFunctionsParamaters[this.m_iRegressDrawingList[i], 6];
            }
            sum = 1 / sum;
            sum1 = 0;
            for (int i = 0; i < 19; i++)
            {
                if (this.m_iRegressDrawingList[i] >= 0)
                    sum1 = sum1 + sum / m_fFunctionsParamaters[this.m_iRegressDrawingList[i], 6] * this.GetFunctionsSpeedY(x, m_iRegressDrawingList[i]);
            }
            GetALLFunctionsSpeedY = sum1;
            return (GetALLFunctionsSpeedY);
        }
        #endregion
    }
}
